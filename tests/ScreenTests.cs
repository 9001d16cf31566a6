/*
 * Tests the flow between screens: the intro fade, the menu buttons, the music that lives on across
 * screens, the bounds on rounds, and the path from Start through the fade, a key wait and the
 * countdown. Screens.Boot picks the starting screen, Program.Click presses a named button, and
 * Program.Wait advances simulated time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void IntroFadesInAndOutIntoTheMenu()
    {
        Screens.Boot(0);
        Image black = Play.Get<Image>("BlackScreen");
        // Along the timeline, the screen is fully black at 1.9 seconds, clear at 7.1, partly faded
        // again at 9.1, still on the intro at 11.7, and on the menu at 12.5.
        Program.Wait(1.9f);
        Assert.Equal(1, black.color.a);
        Program.Wait(5.2f);
        Assert.Equal(0, black.color.a);
        Program.Wait(2f);
        Assert.InRange(black.color.a, 0.1f, 0.9f);
        Program.Wait(2.6f);
        Assert.Equal("Intro Screen", Play.Scene);
        Program.Wait(0.8f);
        Assert.Equal("Menu Screen", Play.Scene);
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndExitQuits()
    {
        Screens.Boot(3);
        Program.Click("Credits");
        Assert.Equal("Credits Screen", Play.Scene);
        // Back from Credits returns to the menu, so Options can be clicked next.
        Program.Click("Back");
        Program.Click("Options");
        Assert.Equal("Options Screen", Play.Scene);
        Program.Click("Back");
        Assert.Equal("Menu Screen", Play.Scene);
        Assert.False(Application.quitCalled);
        Program.Click("Exit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void OneMusicLivesOnUntilAGameStarts()
    {
        Screens.Boot(3);
        GameObject music = GameObject.FindGameObjectWithTag("MainMusic");
        Program.Click("Credits");
        Program.Click("Back");
        Program.Click("Options");
        Program.Click("Back");
        // After each visit, the tagged music is still the one same object, with no copy added.
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("MainMusic"));
        Program.Click("Options");
        Program.Click("Start");
        Program.Wait(1);
        Assert.Empty(GameObject.FindGameObjectsWithTag("MainMusic"));
    }

    [Fact]
    public void RoundsChangeWithinThreeToNine()
    {
        Screens.Boot(4);
        Text rounds = Play.Get<Text>("Rounds");
        // Rounds start at 3. Seven more presses of + after 4 would give 11 but stop at 9, and
        // seven presses of - would give 2 but stop at 3.
        Program.Click("+");
        Assert.Equal("4", rounds.text);
        Enumerable.Range(0, 7).ToList().ForEach(_ => Program.Click("+"));
        Assert.Equal("9", rounds.text);
        Enumerable.Range(0, 7).ToList().ForEach(_ => Program.Click("-"));
        Assert.Equal("3", rounds.text);
    }

    [Fact]
    public void StartFadesOutThenWaitsForAKeyAndCountsDown()
    {
        Screens.Boot(3);
        Program.Click("Options");
        Program.Click("4 Players");
        Program.Click("Start");
        // At 0.8 seconds the screen is black, child 4 is shown but child 5 is not, and the music
        // is gone.
        Program.Wait(0.8f);
        Transform black = Play.Get<Image>("BlackScreen").transform;
        Assert.Equal(1, black.GetComponent<Image>().color.a);
        Assert.True(black.GetChild(4).gameObject.activeSelf && !black.GetChild(5).gameObject.activeSelf);
        Assert.Null(GameObject.FindGameObjectWithTag("MainMusic"));
        // At 3.8 seconds the four-player arena is loaded with child 5 shown. A second later time
        // stands, waiting for a key.
        Program.Wait(3f);
        Assert.Equal("4P Game Screen", Play.Scene);
        Assert.True(black.GetChild(5).gameObject.activeSelf);
        Program.Wait(1f);
        Assert.Equal(0, Time.timeScale);

        // Space restarts time and shows the canvases and countdown. Players stay at speed 0 until
        // 3.1 seconds later, when they move at 25 and the ball is launched at 6.
        Play.Key(KeyCode.Space);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Get<Canvas>("Score Canvas").enabled && Play.Get<Canvas>("Countdown Canvas").enabled);
        Assert.Equal("Countdown", Play.Get<AudioSource>("Main Camera").oneShot.name);
        Assert.All(GameObject.FindGameObjectsWithTag("Player"), p => Assert.Equal(0, p.GetComponent<Players>().speed));
        Program.Wait(3.1f);
        Assert.All(GameObject.FindGameObjectsWithTag("Player"), p => Assert.Equal(25, p.GetComponent<Players>().speed));
        Assert.Equal(6, Play.Get<Rigidbody2D>("Spikeball").velocity.magnitude, 3);
    }

    [Fact]
    public void BackToTheMenuLetsTheNextGameStartAfresh()
    {
        Screens.Boot(4);
        // The + click raises rounds to 4. Going back removes both managers, so reopening Options
        // builds a new Game Manager, and a frame later rounds are 3 again.
        Program.Click("+");
        Program.Click("Back");
        Assert.Equal("Menu Screen", Play.Scene);
        Assert.Null(GameObject.Find("Scene Manager"));
        Assert.Null(GameObject.Find("Game Manager"));
        Program.Click("Options");
        Program.Wait(Play.Frame);
        Assert.Equal(3, GameManager.myGameManager.rounds);
    }
}
