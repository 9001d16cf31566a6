using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Scene-button handlers that load scenes by name, so the names must match the scenes in the
    /// build.
    /// </summary>
    public void LoadOptions()
    {
        SceneManager.LoadScene("Options Screen");
    }

    public void LoadCredits()
    {
        SceneManager.LoadScene("Credits Screen");
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu Screen");
    }

    public void ExitGame()
    {
        Application.Quit();
    }

}
