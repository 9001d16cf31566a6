using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager myMusicMan;

    /// <summary>
    /// Keeps a single music object alive across scenes so playback doesn't restart when the menu
    /// reloads.
    /// </summary>
    void Awake()
    {
        if (myMusicMan == null)
        {
            myMusicMan = this;
        }
        else
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
