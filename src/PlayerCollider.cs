/*
 * Sits on a child collider that guards one side of a player. Any collision blocks the parent's
 * movement in that side's direction, and the end of the collision unblocks it.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
    public enum direction 
    { 
        left,
        right,
        up,
        down
    }
    /// <summary>
    /// Chosen for each child in the inspector. Each guarded side needs its own child with this
    /// component.
    /// </summary>
    public direction collision;

    /// <summary>
    /// What was hit is not checked, so any collider counts. These flags are also written by the
    /// path and wall triggers in Players, which can set them back.
    /// </summary>
    void OnCollisionEnter2D(Collision2D obj)
    {
        if (collision == direction.down)
        {
            GetComponentInParent<Players>().canMoveDown = false;
        }
        else if (collision == direction.left)
        {
            GetComponentInParent<Players>().canMoveLeft = false;
        }
        else if (collision == direction.right)
        {
            GetComponentInParent<Players>().canMoveRight = false;
        }
        else if (collision == direction.up)
        {
            GetComponentInParent<Players>().canMoveUp = false;
        }
    }

    void OnCollisionExit2D(Collision2D obj)
    {
        if (collision == direction.down)
        {
            GetComponentInParent<Players>().canMoveDown = true;
        }
        else if (collision == direction.left)
        {
            GetComponentInParent<Players>().canMoveLeft = true;
        }
        else if (collision == direction.right)
        {
            GetComponentInParent<Players>().canMoveRight = true;
        }
        else if (collision == direction.up)
        {
            GetComponentInParent<Players>().canMoveUp = true;
        }
    }
}
