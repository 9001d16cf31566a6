/*
 * Runs a splash fade. After 2 seconds it blends the BlackScreen image from start to end, holds for
 * a second, blends it back, and then loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InitialManager : MonoBehaviour
{
    public Color start;
    public Color end;
    public Image BlackScreen;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(FadeIn());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator FadeIn()
    {
        yield return new WaitForSeconds(2f);
        float i = 0.0f;
        while (i < 1.0f)
        {
            // At 0.2 per second the first blend takes about 5 seconds. The return blend, at 0.3
            // per second, takes about 3.3 seconds.
            i += Time.deltaTime * 0.2f;
            BlackScreen.color = Color.Lerp(start, end, i);
            yield return new WaitForEndOfFrame();
        }
        // The colour is set outright because the loop stops on the first step past 1, not exactly
        // at end.
        BlackScreen.color = end;
        yield return new WaitForSeconds(1f);

        float j = 0.0f;
        while (j < 1.0f)
        {
            j += Time.deltaTime * 0.3f;
            BlackScreen.color = Color.Lerp(end, start, j);
            yield return new WaitForEndOfFrame();
        }
        BlackScreen.color = start;
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Menu Screen");
    }
}
