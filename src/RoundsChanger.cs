/*
 * Passes a UI button's step on to the persistent GameManager's round count.
 */
using UnityEngine;

public class RoundsChanger : MonoBehaviour
{
    public void changeRounds(int value)
    {
        GameManager.myGameManager.ChangeRounds(value);
    }
}
