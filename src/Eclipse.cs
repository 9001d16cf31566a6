/*
 * When a player touches the pickup, it hides itself and turns on the spikeball's second child for
 * timer seconds, then turns that child off and destroys itself.
 */
using UnityEngine;

public class Eclipse : MonoBehaviour
{
    private GameObject spikeballRef;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        spikeballRef = GameObject.FindGameObjectWithTag("Spikeball");
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            spikeballRef.transform.GetChild(1).gameObject.SetActive(true);

            // The pickup is hidden but not destroyed, because destroying it would cancel this
            // pending Invoke.
            Invoke("DeactivateEclipse", timer);
        }
    }

    void DeactivateEclipse()
    {
        spikeballRef.transform.GetChild(1).gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
}
