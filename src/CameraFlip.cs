/*
 * When a player touches the pickup, it hides itself and turns the main camera about its view axis
 * faster on each call until the angle reaches 355 degrees or more, then snaps the camera back to
 * zero and destroys itself.
 */
using UnityEngine;

public class CameraFlip : MonoBehaviour
{
    public float velocity;
    public float startingAngle;

    // Start is called before the first frame update
    void Start()
    { 
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            // Turning off the trigger keeps a second touch from starting another spin while this
            // one runs.
            GetComponent<BoxCollider2D>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);

            startingAngle = Camera.main.transform.rotation.eulerAngles.z + 360;

            Camera.main.transform.Rotate(Vector3.forward * 1f);
            InvokeRepeating("RotateCamera", 0f, 0.005f);
        }
    }

    void RotateCamera()
    {
        if (Camera.main.transform.rotation.eulerAngles.z < 355f)
        {
            Camera.main.transform.Rotate(Vector3.forward * velocity);
            // Each call turns further than the last, so with velocity 1 the steps are 1, 1.005,
            // 1.01 degrees and so on.
            velocity += 0.005f;
        }
        else
        {
            CancelInvoke("RotateCamera");
            Camera.main.transform.rotation = Quaternion.Euler(0, 0, 0);
            Destroy(this.gameObject);
        }
    }
}
