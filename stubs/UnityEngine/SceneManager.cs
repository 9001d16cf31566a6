// A stand-in for the game engine: scene loads from the host's build list.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
    public int buildIndex;
}

public static class SceneManager
{
    /// <summary>The host's build list: each scene's name and the method that builds it.</summary>
    public static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
    public static event Action<Scene, Scene> activeSceneChanged;
    static Scene active;
    static int next = -1;

    public static Scene GetActiveScene() => active;

    /// <summary>
    /// Loads act at the end of the frame, so handlers added right after the call see them.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;

    public static void LoadScene(string sceneName) => next = buildList.FindIndex(scene => scene.name == sceneName);

    public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);

    /// <summary>
    /// Destroys the old scene's objects but the kept ones, builds the new scene, then tells the
    /// handlers.
    /// </summary>
    internal static bool LoadPending()
    {
        if (next < 0)
        {
            return false;
        }
        Scene previous = active;
        active = new Scene { name = buildList[next].name, buildIndex = next };
        next = -1;
        foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null && !o.kept).ToList())
        {
            root.Destroyed();
        }
        buildList[active.buildIndex].build();
        activeSceneChanged?.Invoke(previous, active);
        return true;
    }

    internal static void Reset()
    {
        activeSceneChanged = null;
        next = -1;
    }
}
