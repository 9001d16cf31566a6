// A stand-in for the game engine: the parts the scripts use. Sound, animation and drawing are not
// rebuilt; each part keeps what it is given, for a reader to see.
using System;
using System.Collections.Generic;

namespace UnityEngine;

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
