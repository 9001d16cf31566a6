using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's screens as a player would: its clicks, keys and frames.
/// </summary>
static class Play
{
    public const float Frame = Program.Frame;

    public static string Scene => SceneManager.GetActiveScene().name;

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static GameObject Player(int number) => GameObject.FindGameObjectsWithTag("Player")[number - 1];

    public static void Key(KeyCode key) => Program.Hold(key, Frame);

    /// <summary>
    /// From the Options Screen through Start and a key to the end of the countdown.
    /// </summary>
    public static void Game(string players = "2 Players")
    {
        Screens.Boot(4);
        Program.Click(players);
        Program.Click("Start");
        Program.Wait(3.7f);
        Key(KeyCode.Space);
        Program.Wait(3.1f);
    }

    /// <summary>
    /// Lets the arena's spawner bring only items of that kind, then moves the one it brings onto the
    /// player, as the physics would find them.
    /// </summary>
    public static GameObject Item<T>(int player) where T : MonoBehaviour
    {
        ItemSpawnManager spawner = Get<ItemSpawnManager>("Item Spawn Manager");
        spawner.itemArray = spawner.itemArray.Where(item => item.GetComponent<T>() != null).ToArray();
        Program.Wait(Frame);
        GameObject taken = spawner.currentItem;
        taken.transform.position = Player(player).transform.position;
        Program.Wait(Frame);
        return taken;
    }
}
