/*
 * Plays four-colour runs to check double-colour goals, colour spreads, obstacle choice after a
 * fever and the coin-paid jump start. Each test saves its best and coins, then boots through
 * StartFourColours. Fixed random seeds make the hit loops reach a two-colour goal the same way on
 * every run.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class FourColourTests : GameTest
{
    public FourColourTests() : base(false) { }

    /// <summary>High quality (2) shows up to 7 spreads, low quality (1) one; the newest turns black at the merge.</summary>
    [Theory]
    [InlineData(2)]
    [InlineData(1)]
    public void ADoubleColourShotPassesAGoalOfThoseTwoColours(int resolutionMode)
    {
        // Seed 4 fixes which goals come up, so the loop below reaches a two-colour goal after the
        // same number of hits each time.
        UnityEngine.Random.InitState(4);
        PlayerPrefs.SetInt("ResolutionMode", resolutionMode);
        StartFourColours(500, 50);
        // A four-colour run starts its gauge at 8 and has all four colour buttons active.
        Assert.Equal(8f, Engine.timerGuage.timer);
        Assert.Equal(4, System.Array.FindAll(Buttons, b => Engine.Color_4.transform.Find(b).gameObject.activeSelf).Length);
        // Jumps to 250 first, then hits goals until the next one needs two colours, at most 200
        // times.
        Host.Click("GoTo250");
        for (int i = 0; i < 200 && NextColours().Length < 2; i++)
            Hit();
        string[] both = NextColours();
        Assert.Equal(2, both.Length);

        int score = GameEngine.Score;
        // Pressing the first colour alone starts the shot and a spread in that colour.
        Host.Press(both[0], true);
        Host.Wait(0.02f);
        Assert.True(Ball.bShoot);
        Assert.InRange(GameEngine.ColorSpread.Count, 1, Engine.ColorSpreadEA);
        SpriteRenderer spread = GameEngine.ColorSpread.Last().GetComponent<SpriteRenderer>();
        Assert.True(spread.gameObject.activeSelf);
        Assert.NotEqual(new Color(0, 0, 0), spread.color);
        // A second press while the first is held makes the queued shot double-coloured with
        // exactly those two colours and turns the newest spread black.
        Host.Press(both[1], true);
        Host.Press(both[0], false);
        NoExceptions();
        ObjectQueue shot = GameEngine.Obj_Queue[0];
        bool[] colours = { shot.bCyan, shot.bMagenta, shot.bYellow, shot.bBlack };
        Assert.True(shot.bDoubleColor);
        Assert.Equal(both, Buttons.Where((b, i) => colours[i]));
        Assert.Equal(new Color(0, 0, 0), spread.color);
        Host.Wait(0.3f);
        Assert.Equal(score + 1, GameEngine.Score);
    }

    [Fact]
    public void ASingleColourShotBouncesOffADoubleColourGoal()
    {
        UnityEngine.Random.InitState(4);
        StartFourColours(500, 50);
        Host.Click("GoTo250");
        for (int i = 0; i < 200 && NextColours().Length < 2; i++)
            Hit();
        ObstacleParents parents = GameEngine.Obs[GameEngine.QueueStack].GetComponent<Goal>().Obstacle_1.GetComponent<ObstacleParents>();
        int score = GameEngine.Score;
        // Firing only one of the goal's two colours gives no score and resets the combo to 0, and
        // the ball survives.
        Shoot(NextColours()[0]);
        Host.Wait(0.5f);
        Assert.Equal(score, GameEngine.Score);
        Assert.Equal(0, Player.Combo);
        Assert.False(Ball.bDead);

        // After a fever the next obstacle shown is a circle, even on a goal that had a double colour.
        parents.gameObject.SetActive(false);
        // Set while the obstacle is inactive so that re-enabling it picks the circle over the
        // double colour.
        Engine.bProtectFromFever = true;
        parents.gameObject.SetActive(true);
        Assert.True(parents.Obs.activeSelf);
        Assert.False(parents.DoubleColor.activeSelf);
    }

    [Fact]
    public void TheJumpStartTakesItsCoinsAndStartsTheScoreThere()
    {
        StartFourColours(1000, 120);
        Assert.True(Engine.Jump_Panel.activeSelf);
        Assert.True(Engine.Jump_500.activeSelf);
        Host.Click("GoTo500");
        // The 500 jump takes 100 of the 120 coins, leaving 20 both in memory and in prefs.
        Assert.Equal(20, PlayerData.Coin);
        Assert.Equal(20, PlayerPrefs.GetInt("Coin", 0));
        Assert.Equal(500, GameEngine.Score);
        Assert.Equal(160, Timer.playTime);
        Assert.False(Engine.Jump_Panel.activeSelf);
        Hit();
        Assert.Equal(501, GameEngine.Score);
    }

    [Fact]
    public void TheJumpIsOfferedByBestScoreAndCoins()
    {
        StartFourColours(0, 0);
        Assert.True(Engine.Tuto_Panel.activeSelf);
        Assert.False(Engine.Jump_Panel.activeSelf);
        // Each row is best, coins, jump panel shown, 500 option shown. The panel needs best 500
        // with 50 coins (49 fails), and the 500 option needs best 1000 with 100 coins. Otherwise
        // the tutorial shows, as with best 499 even with 500 coins.
        int[][] cases = { new[] { 500, 49, 0, 0 }, new[] { 500, 50, 1, 0 }, new[] { 1000, 99, 1, 0 }, new[] { 1000, 100, 1, 1 }, new[] { 499, 500, 0, 0 } };
        foreach (int[] c in cases)
        {
            Engine.Tuto_Panel.SetActive(false);
            Engine.Jump_Panel.SetActive(false);
            PlayerData.BestScore_4Color = c[0];
            PlayerData.Coin = c[1];
            Engine.SetElevate();
            Assert.Equal(c[2] == 1, Engine.Jump_Panel.activeSelf);
            Assert.Equal(c[2] == 0, Engine.Tuto_Panel.activeSelf);
            Assert.Equal(c[3] == 1, Engine.Jump_500.activeSelf && Engine.Jump_Panel.activeSelf);
        }
    }
}
