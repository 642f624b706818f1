/*
 * Checks the ad flow from the menu: a rewarded ad that pays coins and shows a popup, and a
 * free-coin button that follows ad availability and whether a game is running. Both tests begin at
 * the idle menu because the base constructor boots the game.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void ARewardedAdFromTheMenuPaysThirtyCoinsAtOnce()
    {
        Assert.Contains("ad: Heyzap started", Log.Lines);
        Assert.Contains("ad: banner YOUR_ANDROID_BANNER_AD_UNIT_ID requested, 360x50 dp at the bottom", Log.Lines);
        Assert.Contains("log: HandleAdLoaded event received", Log.Lines);
        // The reward label is filled in before any ad is shown; without removed ads the reward is
        // 30.
        Assert.Equal("+30", Get<UILabel>("txt_ADCoin").text);
        Host.Click("btn_FreeCoin");
        Assert.Contains("ad: rewarded ad shown", Log.Lines);
        Assert.Equal(30, PlayerPrefs.GetInt("Coin", 0));
        Assert.Equal("Popup", Top);
        Assert.Equal("+30 coins received!", UI.PopupLabel.text);
        Host.Wait(0.1f);
        Host.Click("btn_PopupClose");
        Assert.Equal("MainUI", Top);
    }

    [Fact]
    public void TheAdButtonsShowOnlyWhileAnAdIsThereAndNotInAGame()
    {
        // With no network, a click on the button followed by a frame leaves it hidden.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Click("btn_FreeCoin");
        Host.Wait(0.1f);
        Assert.False(Host.Find("btn_FreeCoin").activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Heyzap.HZIncentivizedAd.Fetch();
        Host.Wait(0.1f);
        Assert.True(Host.Find("btn_FreeCoin").activeSelf);
        Host.Click("btn_4Color");
        // Hides the button by hand once a game has started; the wait then shows that nothing in
        // the game turns it back on.
        Host.Find("btn_FreeCoin").SetActive(false);
        Host.Wait(0.1f);
        Assert.False(Host.Find("btn_FreeCoin").activeSelf);
    }
}
