/*
 * Drives four-colour runs to death and checks what follows: the revive offer, coin and ad revives,
 * the result screen, restart and interstitial counting. Each test passes false to the base so it
 * can save its best and coins before booting. ScoreAndDie hits each next goal, waits in 0.2-second
 * steps until Ball.bDead, then waits 1.2 seconds more, which leaves the revive or result popup on
 * top.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class DeathTests : GameTest
{
    public DeathTests() : base(false) { }

    /// <summary>Scores that many goals, then lets the gauge run out and the death animation end.</summary>
    static void ScoreAndDie(int goals)
    {
        for (int i = 0; i < goals; i++)
            Hit();
        if (goals == 0)
            Shoot(NextColours());
        // Capped at 100 steps so that a run which never ends fails the asserts instead of hanging.
        for (int i = 0; i < 100 && !Ball.bDead; i++)
            Host.Wait(0.2f);
        Host.Wait(1.2f);
    }

    [Fact]
    public void AfterATimeOutTheGameOverShowsAndTheNewBestIsSaved()
    {
        // A best of 2 lets three goals set a new best of 3, which is saved, shown and reported.
        StartFourColours(2, 0);
        ScoreAndDie(3);
        Assert.Contains("phone: vibrate", Log.Lines);
        Assert.Contains("sound: Dead", Log.Lines);
        Assert.Contains("Dead", Engine.CameraParent.Triggers);
        Assert.False(UI.InGame_UI.activeSelf);
        Assert.Equal("4 Colors", UI.GameOver_Panel_Mode_Text.text);
        Assert.Equal("3", UI.GameOVer_Score.text);
        Assert.Equal("3", UI.GameOver_BestScore.text);
        Assert.Equal("Revive", Top);
        Assert.Equal(3, PlayerPrefs.GetInt("BestScore_4Color", 0));
        Assert.Contains("leaderboard: report 3 to YOUR_LEADERBOARD_ID_2", Log.Lines);
        Host.Click("btn_NoThanks");
        Assert.Equal("Result", Top);
        Host.Wait(0.1f);
        Host.Click("btn_ResultShop");
        Assert.False(UI.GameoverPanel.activeSelf);
        Host.Wait(0.1f);
        Host.Click("btn_Back_Shop");
        Assert.True(UI.GameoverPanel.activeSelf);
        Assert.Equal("Result", Top);
    }

    [Fact]
    public void ACoinReviveTakesThirtyCoinsAndPlayGoesOn()
    {
        // 40 coins pay for the 30-coin revive and leave 10; the white label marks the revive as
        // affordable.
        StartFourColours(0, 40);
        ScoreAndDie(2);
        Vector3 start = Player.PrevDir;
        Assert.Equal(new Color(1, 1, 1), UI.Coin_Revive.color);
        Assert.False(Get<AudioSource>("GameEngine").isPlaying);
        Host.Click("btn_ReviveCoin");
        Assert.Equal(10, PlayerPrefs.GetInt("Coin", 0));
        Assert.False(Ball.bDead);
        Assert.True(Player.gameObject.activeSelf);
        Assert.Equal(start, Player.transform.position);
        Assert.Equal(Engine.timerGuage.timer, GameEngine.timer);
        Assert.True(UI.InGame_UI.activeSelf);
        Assert.True(Get<AudioSource>("GameEngine").isPlaying);
        // The score resumes at 2, so one hit makes 3.
        Hit();
        Assert.Equal(3, GameEngine.Score);
    }

    [Fact]
    public void RestartStartsTheSameModeAtOnce()
    {
        StartFourColours(10, 0);
        ScoreAndDie(1);
        Assert.Equal("Result", Top);
        Host.Click("btn_Restart");
        Host.Wait(1);
        Assert.Contains("scene: GameScene", Log.Lines);
        Assert.Equal(GameEngine.GameMode.Color_4, GameEngine.mode);
        Assert.True(GameEngine.bGameStart);
        Assert.False(UIManager.RestartGame);
        Assert.True(Engine.Color_4.activeSelf);
        Assert.Equal(7, GameEngine.Obs.Count);
        Assert.Equal(0, GameEngine.Score);
        Hit();
        Assert.Equal(1, GameEngine.Score);
    }

    [Fact]
    public void ReviveIsOfferedOncePerRunAndOnlyFromHalfTheBest()
    {
        PlayerPrefs.SetInt("ExtraCoinChance_Level", 97);
        // Half of the best of 10 is 5, so five goals get the revive offer, but the second death in
        // the same run goes straight to Result.
        StartFourColours(10, 100);
        ScoreAndDie(5);
        Assert.Equal("Revive", Top);
        Host.Click("btn_ReviveCoin");
        ScoreAndDie(1);
        Assert.Equal("Result", Top);
        // 100 at the start, +5 for the first goals, -30 for the revive, +1 for the goal after it.
        Assert.Equal(100 + 5 - 30 + 1, PlayerPrefs.GetInt("Coin", 0));

        Host.Click("btn_Home");
        Host.Wait(0.5f);
        Assert.Equal("MainUI", Top);
        Assert.Contains("Idle", UI.MainUI.GetComponent<Animator>().Triggers);
        Host.Click("btn_4Color");
        Host.Wait(1);
        // A fresh run with four goals is under half the best, so no revive is offered.
        ScoreAndDie(4);
        Assert.Equal("Result", Top);
    }

    [Fact]
    public void AnAdReviveShowsTheAdAtTheNextDeath()
    {
        StartFourColours(0, 0);
        ScoreAndDie(1);
        // Red means no coins: the coin revive is refused with a negative sound and the popup
        // stays.
        Assert.Equal(new Color(1, 0, 0), UI.Coin_Revive.color);
        Host.Click("btn_ReviveCoin");
        Assert.Contains("sound: Button_Negative", Log.Lines);
        Assert.Equal("Revive", Top);
        Host.Click("btn_ReviveAD");
        Assert.False(Ball.bDead);
        Assert.Equal("The ad plays when this run ends", Get<UILabel>("txt_Tutorial").text);
        Assert.DoesNotContain("ad: rewarded ad shown", Log.Lines);
        ScoreAndDie(1);
        Assert.Contains("ad: rewarded ad shown", Log.Lines);
        // The deferred ad pays 30 on top of the coins earned during the run.
        Assert.Equal(30 + GameEngine.Coin, PlayerPrefs.GetInt("Coin", 0));
    }

    [Fact]
    public void AnInterstitialComesOnTheFourthRestartOrHomeButNotAfterARewardedAd()
    {
        Start();
        for (int i = 0; i < 3; i++)
        {
            UI.Home();
            Host.Wait(0.1f);
        }
        Assert.Equal(3, ThirdParty_AD.ShowADCount);
        // A rewarded ad in between keeps the next Home from counting.
        UI.ShowRewardAD();
        UI.Home();
        Host.Wait(0.1f);
        Assert.Equal(3, ThirdParty_AD.ShowADCount);
        Assert.DoesNotContain("ad: interstitial shown", Log.Lines);

        // The fourth step shows the interstitial, resets the count and sets ShowAD between 3 and
        // 5; the fade covers a scene load that arrives 0.5 to 0.8 seconds later.
        UI.Restart();
        Assert.Contains("ad: interstitial shown", Log.Lines);
        Assert.True(UI.FadeBlack.activeSelf);
        Assert.Equal(0, ThirdParty_AD.ShowADCount);
        Assert.InRange(ThirdParty_AD.ShowAD, 3, 5);
        int loads = Log.Count("scene");
        Host.Wait(0.5f);
        Assert.Equal(loads, Log.Count("scene"));
        Host.Wait(0.3f);
        Assert.Equal(loads + 1, Log.Count("scene"));
    }
}
