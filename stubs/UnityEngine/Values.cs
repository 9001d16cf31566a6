// A stand-in for the game engine: vectors, rotation about z, colours, time, input and the rest.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Only the z angle turns the point here, unlike Unity, which rotates by all three Euler angles;
/// eulerAngles.x and y are ignored.
/// </summary>
public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

/// <summary>
/// A rotation about z alone; eulerAngles.z is kept within 0..360.
/// </summary>
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, (z % 360 + 360) % 360) };

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        float radians = rotation.eulerAngles.z * MathF.PI / 180;
        float cos = MathF.Cos(radians), sin = MathF.Sin(radians);
        return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color Lerp(Color a, Color b, float t)
    {
        t = Math.Clamp(t, 0f, 1f);
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}

/// <summary>
/// Game time: with timeScale 0 it stands and deltaTime is 0.
/// </summary>
public static class Time
{
    /// <summary>
    /// Unlike Unity, where these are read-only and deltaTime follows timeScale, they are plain
    /// writable fields here, so whatever sets them must keep that rule.
    /// </summary>
    public static float deltaTime;
    public static float timeScale = 1f;
    public static float time;
}

public static class Random
{
    static readonly System.Random source = new System.Random();

    /// <summary>
    /// The result is always below maxInclusive here, because NextDouble never returns 1, unlike
    /// Unity, whose float Range can return the maximum.
    /// </summary>
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);

    public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public static class Application
{
    /// <summary>
    /// For the host: whether a script asked the game to quit.
    /// </summary>
    public static bool quitCalled;

    public static void Quit() => quitCalled = true;
}

/// <summary>
/// The host holds and releases keys; a key is down on the frame it is first held.
/// </summary>
public static class Input
{
    internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

    public static bool anyKeyDown => down.Count > 0;

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static void Hold(KeyCode key)
    {
        if (held.Add(key))
        {
            down.Add(key);
        }
    }

    public static void Release(KeyCode key) => held.Remove(key);
}

public enum KeyCode
{
    None, Return, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
    A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class WaitForEndOfFrame
{
}
