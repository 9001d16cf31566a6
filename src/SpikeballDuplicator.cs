/*
 * When a player touches the pickup, it hides itself and clones the spikeball at that ball's
 * position and rotation. The clone is destroyed after timer seconds and the pickup just after.
 */
using UnityEngine;

public class SpikeballDuplicator : MonoBehaviour
{
    private GameObject SpikeBallClone;
    public float timer;

    void Start()
    {
        SpikeBallClone = GameObject.FindGameObjectWithTag("Spikeball");
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        if(obj.gameObject.tag == "Player")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            // The field first holds the ball found in Start and then holds the clone.
            SpikeBallClone = Instantiate(SpikeBallClone, SpikeBallClone.transform.position, SpikeBallClone.transform.rotation);

            Destroy(SpikeBallClone, timer);
            Destroy(this.gameObject, timer+0.01f);
        }
    }
}
