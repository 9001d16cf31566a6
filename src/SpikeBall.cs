using UnityEngine;

/// <summary>
/// Spikes spin at a fixed 10° per physics step.
/// </summary>
public class SpikeBall : MonoBehaviour
{
    public float force;
    private GameObject Spikes;

    // Start is called before the first frame update
    void Start()
    {
        Spikes = transform.GetChild(0).GetChild(0).gameObject;    
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        Spikes.transform.Rotate(Vector3.forward * 10);
    }

    /// <summary>
    /// The ball is launched at a random angle. The child is counter-rotated by the same amount so
    /// the visual keeps its original orientation.
    /// </summary>
    public void BeginPlay()
    {
        float randomAngle = Random.Range(0f, 360f);
        transform.Rotate(Vector3.forward, randomAngle);

        transform.GetChild(0).Rotate(Vector3.forward, randomAngle*-1);

        GetComponent<Rigidbody2D>().AddForce(transform.right * force, ForceMode2D.Impulse);
    }
}
