// A stand-in for the game engine: the UI parts, which keep what they are given.
namespace UnityEngine.UI;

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
