/*
 * Exercises the shop and each ball's in-game effect by driving the running game. Each test seeds
 * PlayerPrefs or PlayerData, calls Start, then clicks and drags named objects through Host and
 * waits before asserting on UI, saved prefs and engine state. Purchases are checked both on screen
 * and in what was written back to PlayerPrefs and PlayerData. Play grants and selects a ball
 * before starting a four-colour run, so that ball's effect can be measured in play.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    public ShopTests() : base(false) { }

    [Fact]
    public void ABallBoughtAndSelectedInTheShopIsTheNextGamesBall()
    {
        PlayerPrefs.SetInt("Coin", 150);
        Start();
        Host.Click("Menu_Player");
        Host.Wait(0.1f);
        Assert.Equal("1 / 10", UI.Shop_BallNum.text);
        Assert.True(UI.Shop_Selected.activeSelf);
        Assert.False(UI.Prev_Arrow.activeSelf);
        // A 200-pixel left drag moves the list on by one ball, from ball 1 to the second ball.
        Host.Drag("BallList", -200, 0);
        Host.Wait(0.1f);
        Assert.Equal("Time Ball", UI.Shop_BallName.text);
        Assert.Equal("Gauge time +2s", UI.Shop_Description.text);
        Assert.True(UI.Shop_Buy.enabled);
        Host.Click("btn_Buy");
        // The 150 coins less the 100-coin price leave 50, and ownership is saved as the string
        // "true" under the ball's index.
        Assert.Equal(50, PlayerPrefs.GetInt("Coin", 0));
        Assert.Equal("true", PlayerPrefs.GetString("OwnedBalls1", ""));
        Assert.True(UI.Shop_Select.gameObject.activeSelf);
        Host.Click("btn_Select");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBall", 0));
        Assert.True(UI.Shop_Selected.activeSelf);

        // The third ball costs more than the 50 coins left, so Buy is disabled, and a forced click
        // must change neither coins nor ownership.
        Host.Drag("BallList", -200, 0);
        Host.Wait(0.1f);
        Assert.False(UI.Shop_Buy.enabled);
        Host.Click("btn_Buy");
        Assert.Equal(50, PlayerData.Coin);
        Assert.False(PlayerData.OwnedBalls[2]);

        Host.Click("btn_Back_Shop");
        Host.Wait(0.1f);
        Host.Click("btn_2Color");
        Host.Wait(1);
        Assert.Equal("Ball_1(Clone)", Player.name);
        // The 6 seconds are the 4-second start seen in TwoColourTests plus the Time Ball's 2.
        Assert.Equal(6f, Engine.timerGuage.timer);
    }

    [Fact]
    public void TheLastBallHasNoNextArrowAndTheInAppBallsShowThePriceTag()
    {
        Start();
        Host.Click("Menu_Player");
        // Nine ball-widths of 200 pixels move the list from ball 1 to ball 10.
        Host.Drag("BallList", -1800, 0);
        Host.Wait(0.1f);
        Assert.Equal("10 / 10", UI.Shop_BallNum.text);
        Assert.False(UI.Next_Arrow.activeSelf);
        Assert.True(UI.Shop_InAppBuy.enabled);
        Assert.Equal("$0.99", UI.Shop_InAppBuy.transform.Find("Price").GetComponent<UILabel>().text);
        // With the network marked unreachable, moving back to ball 9 redraws the in-app button as
        // disabled and labelled Offline.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Drag("BallList", 200, 0);
        Host.Wait(0.1f);
        Assert.False(UI.Shop_InAppBuy.enabled);
        Assert.Equal("Offline", UI.Shop_InAppBuy.transform.Find("Price").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// Saves ownership and selection of the given ball and a best score of 200, the same seed that
    /// keeps the tutorial off in TwoColourTests, then starts a four-colour run.
    /// </summary>
    static void Play(int ball)
    {
        PlayerPrefs.SetString("OwnedBalls" + ball, "true");
        PlayerPrefs.SetInt("SelectedBall", ball);
        PlayerPrefs.SetInt("BestScore_2Color", 200);
        Start();
        Host.Click("btn_4Color");
        Host.Wait(1);
    }

    [Fact]
    public void TheSlowBallDrainsTheGaugeSlower()
    {
        Play(3);
        Hit();
        Host.Wait(1);
        // The expected penalty is the plain formula cut by a tenth; with playTime 10 it is (1 +
        // 0.5) * 0.9 = 1.35.
        Assert.Equal((1f + Timer.playTime * 0.05f) * 0.9f, Timer.penaltyTime, 4);
    }

    [Fact]
    public void TheFeverBallsFeverLastsASecondLonger()
    {
        Play(5);
        for (int i = 0; i < 20; i++)
            Hit();
        Assert.True(Engine.bFever);
        // Fever from twenty goals is over by 3.5 seconds in TwoColourTests, while here it is still
        // on at 3.6 and off by 4.2.
        Host.Wait(3.6f);
        Assert.True(Engine.bFever);
        Host.Wait(0.6f);
        Assert.False(Engine.bFever);
    }

    [Fact]
    public void TheTrinityBallLosesALifePerTimeOutAndDiesAtTheThird()
    {
        Play(7);
        Assert.Equal(3, Player.Life);
        Hit();
        // Waits in 0.2-second steps, at most 100 of them, until a time-out takes a life.
        for (int i = 0; i < 100 && Player.Life == 3; i++)
            Host.Wait(0.2f);
        Assert.Equal(2, Player.Life);
        Assert.False(Ball.bDead);
        Assert.False(Player.TrinityBall[2].gameObject.activeSelf);
        // Losing a life hides the third ball and moves the first ball to x = 0.3.
        Assert.Equal(new Vector3(0.3f, 0, 0), Player.TrinityBall[0].localPosition);
        for (int i = 0; i < 200 && !Ball.bDead; i++)
            Host.Wait(0.2f);
        Assert.Equal(0, Player.Life);
        Assert.True(UI.DeadReason_Time.activeSelf);
        // The 30 coins are given before the revive button is clicked, and reviving restores all
        // three lives and the hidden ball.
        PlayerData.Coin = 30;
        Host.Wait(1.2f);
        Host.Click("btn_ReviveCoin");
        Assert.Equal(3, Player.Life);
        Assert.True(Player.TrinityBall[2].gameObject.activeSelf);
    }

    [Fact]
    public void BadgesShowWhatTheCoinsCanBuy()
    {
        Start();
        GameObject player = Host.Find("Menu_Player"), upgrade = Host.Find("Menu_Upgrade");
        // Each case holds coins, whether balls 1 to 6 are owned, then the expected Player and
        // Upgrade badges: 20 coins light only Upgrade, and 100 coins light Player too unless those
        // balls are already owned.
        int[][] cases = { new[] { 0, 0, 0, 0 }, new[] { 20, 0, 0, 1 }, new[] { 100, 0, 1, 1 }, new[] { 100, 1, 0, 1 } };
        foreach (int[] c in cases)
        {
            PlayerData.Coin = c[0];
            for (int i = 1; i <= 6; i++)
                PlayerData.OwnedBalls[i] = c[1] == 1;
            // MainUI is switched off and on so the menu is shown afresh with each case's coins and
            // ownership.
            UI.MainUI.SetActive(false);
            UI.MainUI.SetActive(true);
            Host.Wait(0.1f);
            Assert.Equal(c[2] == 1, player.transform.Find("Image_Alarm").gameObject.activeSelf);
            Assert.Equal(c[3] == 1, upgrade.transform.Find("Image_Alarm").gameObject.activeSelf);
        }
        Host.Click("Menu_Upgrade");
        Assert.Equal("Upgrade", Top);
        Host.Wait(0.1f);
        Host.Click("btn_Back_Upgrade");
        Assert.Equal("MainUI", Top);
    }
}
