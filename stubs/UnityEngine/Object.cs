// A stand-in for the game engine: objects, their parts and the scripts' messages, plain.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    /// <summary>
    /// A destroyed object compares equal to null, as the scripts' singletons expect.
    /// </summary>
    public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);
    static bool Gone(Object obj) => (object)obj == null || obj.destroyed;

    /// <summary>
    /// Takes effect at the end of the frame in which t seconds of game time have passed.
    /// </summary>
    public static void Destroy(Object obj, float t = 0f)
    {
        if (obj is GameObject target)
        {
            Engine.destroys.Add((target, Time.time + t));
        }
    }

    public static void DontDestroyOnLoad(Object target)
    {
        if (target is GameObject kept)
        {
            kept.kept = true;
        }
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = original.Copy(null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    internal bool kept;
    internal readonly List<Component> components = new List<Component>();

    /// <summary>
    /// A new object is in the loaded scene, unless Engine.Prefab takes it out.
    /// </summary>
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A script gets Awake as soon as it is added.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T part = new T { gameObject = this };
        components.Add(part);
        (part as MonoBehaviour)?.Send("Awake");
        return part;
    }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

    /// <summary>
    /// Copies this object, its children and its parts' fields; the copies' scripts start anew.
    /// </summary>
    internal GameObject Copy(Transform parent)
    {
        GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
        copy.transform.parent = parent;
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localScale = transform.localScale;
        copy.transform.angle = transform.angle;
        foreach (Component part in components.Skip(1))
        {
            Component clone = part.Clone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        foreach (Transform child in transform.children)
        {
            child.gameObject.Copy(copy.transform);
        }
        foreach (MonoBehaviour script in copy.components.OfType<MonoBehaviour>())
        {
            script.started = false;
            script.Send("Awake");
        }
        return copy;
    }

    /// <summary>
    /// Takes this object and its children out of play, with their parts.
    /// </summary>
    internal void Destroyed()
    {
        foreach (Transform child in transform.children.ToList())
        {
            child.gameObject.Destroyed();
        }
        destroyed = true;
        activeSelf = false;
        components.ForEach(part => part.destroyed = true);
        transform.parent = null;
        Engine.objects.Remove(this);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public bool CompareTag(string tag) => gameObject.tag == tag;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);

    internal Component Clone() => (Component)MemberwiseClone();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, time = Time.time + time, rate = repeatRate });

    public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(call => call.owner == this && call.method == methodName);

    /// <summary>
    /// Runs the routine up to its first yield at once, as the engine does.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });

    /// <summary>
    /// Calls the script's method of that name, private ones included, if it has one.
    /// </summary>
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?
            .Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
}

/// <summary>
/// Position, angle about z and scale, each kept relative to the parent.
/// </summary>
public class Transform : Component
{
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    internal float angle;
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Transform root => parent == null ? this : parent.root;
    public int childCount => children.Count;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Quaternion rotation
    {
        get => Quaternion.Euler(0, 0, (parent == null ? 0 : parent.rotation.eulerAngles.z) + angle);
        set => angle = value.eulerAngles.z - (parent == null ? 0 : parent.rotation.eulerAngles.z);
    }

    public Vector3 right => rotation * Vector3.right;

    public Transform GetChild(int index) => children[index];

    public void Rotate(Vector3 eulers) => angle += eulers.z;

    public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);

    public void Translate(Vector3 translation) => position += rotation * translation;
}
