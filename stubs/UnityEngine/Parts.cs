// A stand-in for the game engine: the parts the scripts use. Sound, animation and drawing are not
// rebuilt; each part keeps what it is given, for a reader to see.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The last clip given to PlayOneShot.</summary>
        public AudioClip oneShot;

        public void PlayOneShot(AudioClip clip) => oneShot = clip;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// A collider is a box in the world: its size times its object's localScale.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector2 size2D { get; }

        internal Vector2 Extent => new Vector2(size2D.x * Math.Abs(transform.localScale.x), size2D.y * Math.Abs(transform.localScale.y)) * 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 size2D => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 size2D => new Vector2(radius * 2, radius * 2);
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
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
}
