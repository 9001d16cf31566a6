using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RoundCountTests
{
    /// <summary>
    /// Job 4: "-" and "+" change the rounds through RoundsChanger, kept within 3..9 and shown in
    /// the text tagged desiredRounds.
    /// </summary>
    [Fact]
    public void RoundsChangeWithinThreeToNine()
    {
        Text shown = null;
        RoundsChanger changer = null;
        SceneManager.buildList.Clear();
        SceneManager.buildList.Add(("Options Screen", () =>
        {
            new GameObject("Game Manager").AddComponent<GameManager>();
            shown = new GameObject("Rounds") { tag = "desiredRounds" }.AddComponent<Text>();
            changer = shown.gameObject.AddComponent<RoundsChanger>();
        }));
        Engine.Boot(0);
        Engine.Step(1 / 60f);

        changer.changeRounds(1);
        Assert.Equal("4", shown.text);
        Enumerable.Range(0, 7).ToList().ForEach(_ => changer.changeRounds(1));
        Assert.Equal("9", shown.text);
        Enumerable.Range(0, 7).ToList().ForEach(_ => changer.changeRounds(-1));
        Assert.Equal("3", shown.text);
        Assert.Equal(3, GameManager.myGameManager.rounds);
    }
}
