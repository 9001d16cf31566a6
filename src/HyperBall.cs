using UnityEngine;

public class HyperBall : MonoBehaviour
{
    private GameObject spikeball;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The ball is shrunk to 0.1 scale and given an extra impulse of 1.4 times force along this
    /// item's right axis.
    /// </summary>
    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);

            spikeball = GameObject.FindGameObjectWithTag("Spikeball");
            spikeball.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            spikeball.GetComponent<Rigidbody2D>().AddForce(transform.right * (spikeball.GetComponent<SpikeBall>().force *1.4f), ForceMode2D.Impulse);

            Invoke("ChangeToNormal", timer);
        }
    }

    /// <summary>
    /// This sets the ball back to 0.2 scale and takes back the earlier impulse.
    /// </summary>
    void ChangeToNormal()
    {
        spikeball.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        spikeball.GetComponent<Rigidbody2D>().AddForce(transform.right * (spikeball.GetComponent<SpikeBall>().force * -1.4f), ForceMode2D.Impulse);
        Destroy(this.gameObject);
    }
}
