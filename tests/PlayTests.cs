/*
 * Tests play in the arena: moving along paths, the wave, the ball's launch, spin and bounce, hits
 * and scoring, and rounds through to the results. Some tests boot straight into the arena with no
 * game started. Others go through Play.Game, which passes the options and countdown. Private
 * scores are read through reflection.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Player 1 starts at the top left corner; Player 2 stands at the bottom right one. No items
    /// are brought, so none is taken on the way.
    /// </summary>
    [Fact]
    public void PlayersMoveAlongTheirPathsOnly()
    {
        Screens.Boot(2);
        GameObject.Find("Item Spawn Manager").SetActive(false);
        Transform player = Play.Player(1).transform;
        // Holding W at the corner leaves Player 1 at (-10, 5), so the path does not continue
        // upward from there.
        Program.Hold(KeyCode.W, 0.3f);
        Assert.Equal(new Vector2(-10, 5), (Vector2)player.position);

        // With S and D held together, only the move along the top path takes effect: y stays 5 and
        // the sprite faces right. S alone then still leaves y at 5, because there is no downward
        // path at that x.
        Input.Hold(KeyCode.S);
        Program.Hold(KeyCode.D, 0.2f);
        Input.Release(KeyCode.S);
        Assert.Equal(5, player.position.y);
        Assert.Equal("Player 1 right", player.GetComponent<SpriteRenderer>().sprite.name);
        Program.Hold(KeyCode.S, 0.2f);
        Assert.Equal(5, player.position.y);

        Program.Hold(KeyCode.D, 1f);
        // The ranges allow for the distance moved on the last frame, near the right edge and then
        // partway down.
        Assert.InRange(player.position.x, 9.5f, 10.1f);
        Program.Hold(KeyCode.S, 1f);
        Assert.InRange(player.position.y, -3.9f, -3.3f);
        Program.Hold(KeyCode.UpArrow, 0.2f);
        Assert.Equal(-5, Play.Player(2).transform.position.y);
    }

    [Fact]
    public void WaveTurnsTheBallAwayThenCoolsDown()
    {
        Screens.Boot(2);
        Players player = Play.Player(1).GetComponent<Players>();
        GameObject wave = player.transform.GetChild(0).gameObject;
        Rigidbody2D ball = Play.Get<Rigidbody2D>("Spikeball");
        // The ball starts 3 units right of Player 1 and moves left at 6 per second, so it would
        // reach the player in half a second. The wave must turn it before then.
        ball.transform.position = new Vector3(-7, 5, 0);
        ball.velocity = new Vector2(-6, 0);
        Play.Key(KeyCode.Q);
        Assert.True(wave.activeSelf);
        Program.Wait(0.4f);
        Assert.True(ball.velocity.x > 0 && player.isAlive);

        // About 0.6 seconds after the press the wave is over. Pressing Q during the cooldown does
        // nothing, and 3 seconds later Q works again.
        Program.Wait(0.2f);
        Assert.False(wave.activeSelf);
        Assert.Equal(player.cooldownSprite, player.GetComponent<SpriteRenderer>().sprite);
        Play.Key(KeyCode.Q);
        Assert.False(wave.activeSelf);
        Program.Wait(3f);
        Play.Key(KeyCode.Q);
        Assert.True(wave.activeSelf);
    }

    [Fact]
    public void BallIsLaunchedSpinsAndBounces()
    {
        Play.Game();
        Rigidbody2D ball = Play.Get<Rigidbody2D>("Spikeball");
        Assert.Equal(6, ball.velocity.magnitude, 3);
        // The launch speed is 6 along the ball's right, compared to three decimals.
        Assert.Equal(ball.transform.right.x * 6, ball.velocity.x, 3);
        Transform spikes = ball.transform.GetChild(0).GetChild(0);
        float angle = spikes.rotation.eulerAngles.z;
        Program.Wait(Play.Frame);
        // The spikes turn 10 degrees per frame. The modulo matches angles kept within 0..360.
        Assert.Equal((angle + 10) % 360, spikes.rotation.eulerAngles.z, 2);

        // At y 7.3 and moving up, one frame later the y velocity is flipped and x is kept, so the
        // ball has bounced off the top.
        ball.transform.position = new Vector3(0, 7.3f, 0);
        ball.velocity = new Vector2(1, 6);
        Program.Wait(Play.Frame);
        Assert.Equal(new Vector2(1, -6), ball.velocity);
    }

    [Fact]
    public void HitPlayerDiesAndEveryOtherLivingPlayerScores()
    {
        Play.Game("4 Players");
        Transform ball = Play.Get<SpikeBall>("Spikeball").transform;
        // Player 4 is hit first, so Players 1 to 3 score: [1, 1, 1, 0]. Then Player 3 is hit, and
        // only the living Players 1 and 2 score: [2, 2, 1, 0].
        ball.position = Play.Player(4).transform.position;
        Program.Wait(Play.Frame);
        ball.position = Play.Player(3).transform.position;
        Program.Wait(Play.Frame);

        GameObject dead = Play.Player(3);
        Assert.False(dead.GetComponent<Players>().isAlive);
        Assert.Equal(0, dead.GetComponent<Players>().speed);
        Assert.False(dead.GetComponent<CircleCollider2D>().enabled);
        Assert.True(dead.GetComponent<Animator>().bools["isDead"]);
        Assert.False(dead.GetComponent<Players>().myDisplay.gameObject.activeSelf);
        FieldInfo score = typeof(GameManager).GetField("score", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(new[] { 2, 2, 1, 0 }, (int[])score.GetValue(GameManager.myGameManager));
    }

    /// <summary>
    /// Player 2 is hit in each of three rounds.
    /// </summary>
    [Fact]
    public void RoundsFollowUntilTheResults()
    {
        Play.Game();
        for (int round = 1; round <= 3; round++)
        {
            if (round > 1)
            {
                // 4.2 seconds covers the time between a hit and the next launch.
                Program.Wait(4.2f);
            }
            Rigidbody2D ball = Play.Get<Rigidbody2D>("Spikeball");
            Assert.Equal(6, ball.velocity.magnitude, 3);
            ball.transform.position = Play.Player(2).transform.position;
            Program.Wait(Play.Frame);
        }
        // With Player 2 hit in all three rounds, only Player 1 scores, which gives the 3 and the 0
        // shown on the results canvas.
        Program.Wait(1.1f);
        Canvas results = Play.Get<Canvas>("Results Canvas");
        Assert.True(results.enabled);
        Assert.Equal("= 3", results.transform.GetChild(2).GetComponent<Text>().text);
        Assert.Equal("= 0", results.transform.GetChild(1).GetComponent<Text>().text);
        Program.Wait(2.1f);
        Assert.Equal("Options Screen", Play.Scene);
        // Back on the Options Screen there is still just one Scene Manager, so the returning flow
        // does not add a copy.
        Assert.Single(Engine.objects, o => o.name == "Scene Manager");
    }
}
