/*
 * Runs the menu to arena handoff. LoadGame fades the BlackScreen in, shows its children, removes
 * the menu music, and after 3 seconds loads the two-player or four-player arena. Before that load
 * it hooks StartGame and GameManager.getAllPlayers to the scene change. StartGame pauses time and
 * waits. On any key, Update restores time, starts the GameManager countdown and destroys this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneMananger : MonoBehaviour
{
    public Toggle Players2;
    public Toggle Players4;
    public Color start;
    public Color end;
    public Image BlackScreen;
    /// <summary>
    /// Set once the arena has loaded, so a key press starts play only after that.
    /// </summary>
    private bool enableUpdate;

    void Awake()
    {
        // The object survives the load so that the coroutine, StartGame and Update keep running in
        // the arena scene.
        DontDestroyOnLoad(this.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(enableUpdate)
        {
            if (Input.anyKeyDown)
            {
                // Time scale goes back to 1 first, because ShowScore schedules StartGameplay with
                // Invoke, which waits on scaled time. ShowScore does not use the scene arguments,
                // so defaults are passed.
                Time.timeScale = 1f;
                GameManager.myGameManager.ShowScore(default, default);
                Destroy(this.gameObject);
            }
        }
    }

    public void LoadGame()
    {
        BlackScreen.gameObject.SetActive(true);
        StartCoroutine(FadeOut());
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu Screen");
        Destroy(this.gameObject);
        // Destroys the persistent GameManager, and its handler, so that a new game starts with a
        // fresh score and round count.
        SceneManager.activeSceneChanged -= GameManager.myGameManager.getAllPlayers;
        Destroy(GameObject.Find("Game Manager"));
    }

    IEnumerator FadeOut()
    {
        float i = 0.0f;
        while (i < 1.0f)
        {
            // At 1.5 per second the fade takes about two thirds of a second.
            i += Time.deltaTime * 1.5f;
            BlackScreen.color = Color.Lerp(start, end, i);
            yield return new WaitForEndOfFrame();
        }
        BlackScreen.color = end;
        BlackScreen.transform.GetChild(0).gameObject.SetActive(true);
        BlackScreen.transform.GetChild(1).gameObject.SetActive(true);
        BlackScreen.transform.GetChild(2).gameObject.SetActive(true);
        BlackScreen.transform.GetChild(3).gameObject.SetActive(true);
        BlackScreen.transform.GetChild(4).gameObject.SetActive(true);
        BlackScreen.transform.GetChild(6).gameObject.SetActive(true);

        Destroy(GameObject.FindGameObjectWithTag("MainMusic"));

        yield return new WaitForSeconds(3f);
        // Any state other than Players2 being on loads the four-player arena.
        if(Players2.isOn)
        {
            SceneManager.LoadSceneAsync("2P Game Screen");
        }
        else
        {
            SceneManager.LoadSceneAsync("4P Game Screen");
        }
        // StartGame removes itself after it runs once, while getAllPlayers stays until LoadMenu.
        SceneManager.activeSceneChanged += StartGame;
        SceneManager.activeSceneChanged += GameManager.myGameManager.getAllPlayers;
    }

    public void StartGame(Scene previousScene, Scene newScene)
    {
        // Freezes physics and scaled timers until Update sees a key.
        Time.timeScale = 0;
        BlackScreen.transform.GetChild(4).gameObject.SetActive(false);
        BlackScreen.transform.GetChild(5).gameObject.SetActive(true);
        enableUpdate = true;
        SceneManager.activeSceneChanged -= StartGame;
    }
}
