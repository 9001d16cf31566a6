/*
 * Checks each item by the timing of its effect, starting from the arena with no game running.
 * Play.Item narrows the spawner's itemArray to one kind and moves the item it brings onto a
 * player. Program.Wait then advances simulated time. Most tests assert the effect still holds just
 * before its timer ends and is undone just after, bracketing the timer with a pair of waits. They
 * also check that the item object is gone once it has been used.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each item is taken by Player 1 in the arena, without a game running.
/// </summary>
public class ItemTests
{
    [Fact]
    public void OneItemAppearsAtATimeAndTheNextOnceItIsTaken()
    {
        Screens.Boot(2);
        // Half a second gives the spawner time to bring its first item before currentItem is read.
        Program.Wait(0.5f);
        ItemSpawnManager spawner = Play.Get<ItemSpawnManager>("Item Spawn Manager");
        // Item kinds are matched by name, so Assert.Single finds exactly one spawned item among
        // all live objects.
        string[] items = spawner.itemArray.Select(item => item.name).ToArray();
        GameObject first = spawner.currentItem;
        Assert.Single(Engine.objects, o => items.Contains(o.name));
        // Casting to Vector2 drops z, so only the spot's x and y must match.
        Assert.Contains((Vector2)first.transform.position, spawner.spawnSpotArray.Select(spot => (Vector2)spot.position));

        // Placing the item on Player 1 lets it be taken. The six seconds then cover the pickup and
        // the wait until the spawner brings the next item.
        first.transform.position = Play.Player(1).transform.position;
        Program.Wait(6f);
        Assert.True(first == null);
        Assert.Single(Engine.objects, o => items.Contains(o.name));
    }

    [Fact]
    public void CameraFlipSpinsFasterAndFasterThenResets()
    {
        Screens.Boot(2);
        GameObject item = Play.Item<CameraFlip>(1);
        Transform view = Camera.main.transform;
        float first = view.rotation.eulerAngles.z;
        // The step over one frame is measured at the start and again a second later. The later
        // step must be larger, so the spin speeds up.
        Program.Wait(Play.Frame);
        float firstStep = view.rotation.eulerAngles.z - first;
        Program.Wait(1f);
        float later = view.rotation.eulerAngles.z;
        Program.Wait(Play.Frame);
        Assert.True(firstStep > 0 && view.rotation.eulerAngles.z - later > firstStep);
        // About four seconds after the item was taken, the camera is back at 0 degrees.
        Program.Wait(3f);
        Assert.Equal(0, view.rotation.eulerAngles.z);
        Assert.True(item == null);
    }

    [Fact]
    public void EclipseShadesTheBallForItsTimer()
    {
        Screens.Boot(2);
        GameObject shade = Play.Get<SpikeBall>("Spikeball").transform.GetChild(1).gameObject;
        GameObject item = Play.Item<Eclipse>(1);
        Assert.True(shade.activeSelf);
        // The waits of 4.9 and 0.2 seconds bracket a five-second timer.
        Program.Wait(4.9f);
        Assert.True(shade.activeSelf);
        Program.Wait(0.2f);
        Assert.False(shade.activeSelf);
        Assert.True(item == null);
    }

    [Fact]
    public void FreezeStopsEveryOtherPlayerOnceForItsTimer()
    {
        Screens.Boot(1);
        GameObject item = Play.Item<Freeze>(1);
        // Players are in tag order, so players[0] is Player 1, who took the item and keeps speed
        // 25.
        Players[] players = GameObject.FindGameObjectsWithTag("Player").Select(p => p.GetComponent<Players>()).ToArray();
        Assert.Equal(25, players[0].speed);
        Assert.All(players.Skip(1), p => Assert.True(p.speed == 0 && p.transform.GetChild(5).gameObject.activeSelf));
        // Once taken, the item's collider and first child are turned off, but the object lives on
        // until its timer ends.
        Assert.False(item.GetComponent<BoxCollider2D>().enabled || item.transform.GetChild(0).gameObject.activeSelf);

        // Moving the used item onto Player 2 must not set it off again: Player 1's speed is still
        // 25 a frame later.
        item.transform.position = players[1].transform.position;
        Program.Wait(Play.Frame);
        Assert.Equal(25, players[0].speed);
        Program.Wait(3f);
        Assert.All(players, p => Assert.True(p.speed == 25 && !p.transform.GetChild(5).gameObject.activeSelf));
        Assert.True(item == null);
    }

    [Fact]
    public void HyperBallShrinksAndSpeedsTheBallForItsTimer()
    {
        Screens.Boot(2);
        Rigidbody2D ball = Play.Get<Rigidbody2D>("Spikeball");
        GameObject item = Play.Item<HyperBall>(1);
        // The expected impulse is 6 * 1.4 = 8.4 along the item's right, and the ball's velocity
        // must equal it right after the item is taken.
        Vector2 impulse = item.transform.right * (6 * 1.4f);
        Assert.Equal(0.1f, ball.transform.localScale.x);
        Assert.Equal(impulse, ball.velocity);

        Vector2 before = ball.velocity;
        // The loop stops at the first frame the scale is back at 0.2, or after 300 frames. before
        // holds the velocity from the frame before that one, so the last frame's change can be
        // compared with the impulse taken back, to three decimals.
        for (int frame = 0; frame < 300 && ball.transform.localScale.x < 0.2f; frame++)
        {
            before = ball.velocity;
            Program.Wait(Play.Frame);
        }
        Assert.Equal(0.2f, ball.transform.localScale.x);
        Assert.Equal(-impulse.x, ball.velocity.x - before.x, 3);
        Assert.Equal(-impulse.y, ball.velocity.y - before.y, 3);
    }

    [Fact]
    public void NonStopWaveLastsLongerThenCoolsDown()
    {
        Screens.Boot(2);
        Players player = Play.Player(1).GetComponent<Players>();
        GameObject wave = player.transform.GetChild(0).gameObject;
        Play.Item<NonStopExpansiveWave>(1);
        // The waits of 2.9 and 0.2 seconds bracket a three-second wave, after which the cooldown
        // sprite shows.
        Program.Wait(2.9f);
        Assert.True(wave.activeSelf);
        Program.Wait(0.2f);
        Assert.False(wave.activeSelf);
        Assert.Equal(player.cooldownSprite, player.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void DuplicatorKeepsACopyOfTheBallForItsTimer()
    {
        Screens.Boot(2);
        GameObject item = Play.Item<SpikeballDuplicator>(1);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Spikeball").Length);
        Program.Wait(4.9f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Spikeball").Length);
        Program.Wait(0.2f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Spikeball"));
        Assert.True(item == null);
    }
}
