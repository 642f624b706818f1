/*
 * Plays the two-colour mode through Begin, which seeds the best score and starts a run. The tests
 * then check scoring, wrong-colour bounces, the tutorial, fever, the time gauge and the press
 * queue. A best score of 0 leads into the tutorial, and 200 skips it. NextColourIndex turns the
 * first colour that NextColours reports into its index in Buttons.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TwoColourTests : GameTest
{
    public TwoColourTests() : base(false) { }

    static void Begin(int best)
    {
        PlayerPrefs.SetInt("BestScore_2Color", best);
        Start();
        Host.Click("btn_2Color");
        Host.Wait(1);
    }

    [Fact]
    public void AGoalOfTheRightColourScoresAndAWrongColourBounces()
    {
        Begin(0);
        int first = GameEngine.ColorMode_Color_1, second = GameEngine.ColorMode_Color_2;
        Assert.NotEqual(first, second);
        // The two colours are never the pair 0 and 3.
        Assert.False(first * second == 0 && first + second == 3);
        Assert.Equal(new[] { Buttons[first], Buttons[second] }.OrderBy(b => b),
            Buttons.Where(b => Engine.Color_2.transform.Find(b).gameObject.activeSelf).OrderBy(b => b));
        // Seven goals are laid out with one path point each, and the gauge starts at 4 seconds.
        Assert.Equal(7, GameEngine.Obs.Count);
        Assert.Equal(7, Engine.path.positionCount);
        Assert.Equal(4f, Engine.timerGuage.timer);
        Assert.Equal(new Vector3(0, -4, 0), Player.transform.position);

        Vector3 goal = GameEngine.Obs[0].transform.position;
        Hit();
        Assert.Equal(1, GameEngine.Score);
        Assert.Equal("1", Engine.txt_Score.text);
        Assert.Equal("Combo 1", Engine.txt_Combo.text);
        Assert.Equal(goal, Player.transform.position);
        Assert.Equal(6, GameEngine.Obs.Count);

        // Picks whichever of the two colours the next goal does not need, so the shot must bounce:
        // the ball stays on the last goal, the combo resets and nothing is queued.
        Shoot(Buttons[first == NextColourIndex() ? second : first]);
        Host.Wait(0.5f);
        Assert.Contains("sound: RubberStick", Log.Lines);
        Assert.Equal(goal, Player.transform.position);
        Assert.Equal(0, Player.Combo);
        Assert.Empty(GameEngine.Obj_Queue);
        Assert.Equal(1, GameEngine.Score);
    }

    static int NextColourIndex() { return System.Array.IndexOf(Buttons, NextColours()[0]); }

    [Fact]
    public void TheTutorialShowsColourOneThenColourTwoThenBothAndStopsTheClock()
    {
        Begin(0);
        Assert.True(Engine.bStartTutorial);
        ColorButtons one = Engine.Color_2.transform.Find(Buttons[GameEngine.ColorMode_Color_1]).GetComponent<ColorButtons>();
        Assert.Equal(1.25f, one.transform.localScale.x);
        Assert.True(one.Arrow.activeSelf);

        string a = Buttons[GameEngine.ColorMode_Color_1], b = Buttons[GameEngine.ColorMode_Color_2];
        string[][] expected = { new[] { a }, new[] { a }, new[] { a }, new[] { a }, new[] { b }, new[] { b }, new[] { b }, new[] { b } };
        foreach (string[] colours in expected)
        {
            Assert.Equal(colours, NextColours());
            Hit();
        }
        Assert.Equal(new[] { a, b }.OrderBy(c => c), NextColours().OrderBy(c => c));
        // The 12 seconds are the 4-second start plus 8, one for each tutorial goal, with nothing
        // drained in between.
        Assert.Equal(4f + 8, GameEngine.timer);
        Hit();
        Hit();
        Host.Wait(0.1f);
        Assert.False(Engine.bStartTutorial);
        // The eight tutorial goals plus the two extra hits give the score of 10.
        Assert.Equal(10, GameEngine.Score);
    }

    [Fact]
    public void FeverStartsAfterTwentyGoalsAndTheNextNeedsTenMore()
    {
        Begin(200);
        Assert.False(Engine.bStartTutorial);
        for (int i = 0; i < 20; i++)
            Hit();
        Assert.True(Engine.bFever);
        Assert.True(Engine.FeverColor.activeSelf);
        Assert.Equal("FEVER!", Engine.txt_Combo.text);
        for (int i = 0; i < 6; i++)
            Shoot(Buttons[GameEngine.ColorMode_Color_1]);
        Assert.Equal(4, GameEngine.Obj_Queue.Count);
        Host.Wait(3.5f);
        Assert.False(Engine.bFever);
        Assert.Contains(GameEngine.Obs, o => !o.GetComponent<Goal>().Obstacle_1.activeSelf);

        // After the first fever ends, 29 more goals leave fever off, and the 30th turns it on
        // again.
        for (int i = 0; i < 29 && !Engine.bFever; i++)
            Hit();
        Assert.False(Engine.bFever);
        Hit();
        Assert.True(Engine.bFever);
    }

    [Fact]
    public void WithoutShotsTheGaugeRunsOutAndTheRunEnds()
    {
        Begin(200);
        Hit();
        Host.Wait(2);
        // Two seconds after the goal, the gauge is low but not empty, and four more seconds end
        // the run by time.
        Assert.InRange(GameEngine.timer, 0.01f, 3.5f);
        Host.Wait(4);
        Assert.True(Ball.bDead);
        Assert.True(UI.DeadReason_Time.activeSelf);
        Assert.False(Player.gameObject.activeSelf);
    }

    [Fact]
    public void PressesBeyondTheGoalsOnScreenAddNothing()
    {
        Begin(200);
        // Nine presses against the seven goals on screen queue only seven.
        for (int i = 0; i < 9; i++)
            Shoot(Buttons[GameEngine.ColorMode_Color_1]);
        Assert.Equal(7, GameEngine.Obj_Queue.Count);
        Assert.Equal(7, GameEngine.QueueStack);
    }
}
