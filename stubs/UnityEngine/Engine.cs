// A stand-in for the game engine: the host's side, its frame loop and plain box physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// <summary>
/// What the host drives: the objects in play, the build list's first load and the frames.
/// </summary>
public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Call> invokes = new List<Call>();
    internal static readonly List<Routine> routines = new List<Routine>();
    internal static readonly List<(GameObject target, float time)> destroys = new List<(GameObject, float)>();
    static List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();
    static int frame;

    internal class Call
    {
        public MonoBehaviour owner;
        public string method;
        public float time, rate;
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public float time;
        public int frame;
    }

    /// <summary>
    /// Clears everything in play and loads that scene of the build list.
    /// </summary>
    public static void Boot(int sceneBuildIndex)
    {
        objects.ToList().ForEach(o => o.Destroyed());
        invokes.Clear();
        routines.Clear();
        destroys.Clear();
        contacts.Clear();
        Input.held.Clear();
        Time.time = 0;
        Time.timeScale = 1;
        Application.quitCalled = false;
        SceneManager.Reset();
        SceneManager.LoadScene(sceneBuildIndex);
        SceneManager.LoadPending();
    }

    /// <summary>
    /// Takes a template out of play: a prefab gets no messages and outlives loads.
    /// </summary>
    public static GameObject Prefab(GameObject template)
    {
        objects.Remove(template);
        foreach (Transform child in template.transform.children)
        {
            Prefab(child.gameObject);
        }
        return template;
    }

    /// <summary>
    /// One frame: Start, then FixedUpdate and physics while game time runs, the host's input
    /// (a click), Update, Invokes, coroutines, and at the end the loads and destroys asked for.
    /// </summary>
    public static void Step(float seconds, Action input = null)
    {
        frame++;
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
        {
            script.started = true;
            script.Send("Start");
        }
        if (Time.deltaTime > 0)
        {
            SendAll("FixedUpdate");
            Physics();
        }
        input?.Invoke();
        SendAll("Update");
        invokes.RemoveAll(call => call.owner.destroyed);
        foreach (Call call in invokes.ToList())
        {
            if (call.time <= Time.time && invokes.Contains(call))
            {
                if (call.rate < 0)
                {
                    invokes.Remove(call);
                }
                call.time += call.rate;
                call.owner.Send(call.method);
            }
        }
        routines.RemoveAll(routine => routine.owner.destroyed);
        foreach (Routine routine in routines.Where(r => r.frame < frame && r.time <= Time.time).ToList())
        {
            Resume(routine);
        }
        do
        {
            foreach (var doomed in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(doomed);
                doomed.target.Destroyed();
            }
        }
        while (SceneManager.LoadPending() || destroys.Any(d => d.time <= Time.time));
        Input.down.Clear();
    }

    /// <summary>
    /// WaitForSeconds waits in game time; anything else yielded waits for the next frame.
    /// </summary>
    internal static void Resume(Routine routine)
    {
        routines.Remove(routine);
        if (routine.body.MoveNext())
        {
            routine.time = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routine.frame = frame;
            routines.Add(routine);
        }
    }

    static List<T> Parts<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();

    static List<MonoBehaviour> Scripts() => Parts<MonoBehaviour>().Where(s => s.enabled).ToList();

    static void SendAll(string message)
    {
        foreach (MonoBehaviour script in Scripts().Where(s => s.started))
        {
            script.Send(message);
        }
    }

    /// <summary>
    /// Moves the bodies, compares the enabled colliders as world boxes, bounces a body off
    /// solid colliders that have none, and tells both sides when a pair starts or stops touching.
    /// </summary>
    static void Physics()
    {
        foreach (Rigidbody2D body in Parts<Rigidbody2D>())
        {
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
        }
        List<Collider2D> colliders = Parts<Collider2D>().Where(c => c.enabled).ToList();
        var touching = new List<(Collider2D a, Collider2D b)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Vector2 gap = b.transform.position - a.transform.position;
                Vector2 depth = a.Extent + b.Extent - new Vector2(Math.Abs(gap.x), Math.Abs(gap.y));
                if (a.transform.root != b.transform.root && depth.x > 0 && depth.y > 0)
                {
                    touching.Add((a, b));
                    Bounce(a, b, gap, depth);
                    Bounce(b, a, gap * -1, depth);
                }
            }
        }
        foreach (var pair in contacts.Except(touching).ToList())
        {
            Meet(pair.a, pair.b, "Exit");
        }
        foreach (var pair in touching.Except(contacts).ToList())
        {
            Meet(pair.a, pair.b, "Enter");
        }
        contacts = touching;
    }

    /// <summary>
    /// The part of the body's velocity towards the other collider reverses, along the axis
    /// where the two overlap least.
    /// </summary>
    static void Bounce(Collider2D mover, Collider2D other, Vector2 gap, Vector2 depth)
    {
        Rigidbody2D body = mover.GetComponent<Rigidbody2D>();
        if (body == null || mover.isTrigger || other.isTrigger || other.GetComponent<Rigidbody2D>() != null)
        {
            return;
        }
        if (depth.x < depth.y && body.velocity.x * gap.x > 0)
        {
            body.velocity.x = -body.velocity.x;
        }
        else if (depth.x >= depth.y && body.velocity.y * gap.y > 0)
        {
            body.velocity.y = -body.velocity.y;
        }
    }

    static void Meet(Collider2D a, Collider2D b, string phase)
    {
        bool trigger = a.isTrigger || b.isTrigger;
        string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
        foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
        {
            object argument = trigger ? other : new Collision2D { collider = other };
            foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToList())
            {
                if (self.gameObject.activeInHierarchy)
                {
                    script.Send(message, argument);
                }
            }
        }
    }
}
