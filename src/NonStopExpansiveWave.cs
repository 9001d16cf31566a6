/*
 * Gives the touching player a wave lasting longExpansiveWaveDuration, which replaces any wave
 * still pending, and removes the pickup.
 */
using UnityEngine;

public class NonStopExpansiveWave : MonoBehaviour
{
    public float longExpansiveWaveDuration;

    void OnTriggerEnter2D(Collider2D obj)
    {
        if(obj.gameObject.tag == "Player")
        {
            obj.gameObject.GetComponent<Players>().ExpansiveWave(longExpansiveWaveDuration);
            Destroy(this.gameObject);
        }
    }
}
