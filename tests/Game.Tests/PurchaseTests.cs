/*
 * Checks in-app purchases. A refused store grants nothing, while paid purchases grant and save
 * each product and a restore brings them back. Saved removed ads drop banners, interstitials and
 * further purchases, and double rewards. Tests boot themselves so prefs and the store's answer can
 * be set first.
 */
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    public PurchaseTests() : base(false) { }

    [Fact]
    public void TheStoreRefusesAndNothingIsGranted()
    {
        Start();
        Host.Click("Menu_RemoveAD");
        Assert.True(UI.ADRemove_Button.enabled);
        Assert.Equal("$1.99", UI.ADRemove_Price.text);
        Host.Click("btn_BuyRemoveAD");
        // Item 1 is bought directly as well as through the button; the refused ball_1 leaves ball
        // 7 unowned.
        Global.pUnityIAP.Buy_Item(1);
        Assert.Contains("purchase: removead refused", Log.Lines);
        Assert.Contains("log: purchase failed: ball_1 (PaymentDeclined)", Log.Lines);
        Assert.False(PlayerData.RemoveAds);
        Assert.False(PlayerData.OwnedBalls[7]);
        Assert.Equal("none", PlayerPrefs.GetString("RemoveAds", "none"));

        Host.Click("btn_ADRemoveClose");
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Click("Menu_RemoveAD");
        Assert.False(UI.ADRemove_Button.enabled);
        Assert.Equal("Offline", UI.ADRemove_Price.text);
    }

    [Fact]
    public void APaidPurchaseGrantsAndSavesEachProductAndARestoreDeliversThemAgain()
    {
        Start();
        UnityPurchasing.AnswerPaidForTest(true);
        Host.Click("Menu_Player");
        Host.Drag("BallList", -1400, 0);
        Host.Wait(0.1f);
        Host.Click("btn_InAppBuy");
        Assert.True(UI.Shop_Select.gameObject.activeSelf);
        // Five buys make five purchase log lines; afterwards removed ads, balls 7 to 9 and their
        // flags are saved.
        for (int i = 0; i <= 3; i++)
            Global.pUnityIAP.Buy_Item(i);
        Global.pUnityIAP.Buy_Item(-1);
        Assert.Equal("true", PlayerPrefs.GetString("RemoveAds", ""));
        Assert.Contains("ad: banner hidden", Log.Lines);
        string[] flags = { "TrinityBall", "FeverBonusBall", "CoinPartyBall" };
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("true", PlayerPrefs.GetString("OwnedBalls" + (7 + i), ""));
            Assert.Equal("true", PlayerPrefs.GetString(flags[i], ""));
        }
        Assert.Equal(5, Log.Count("purchase"));

        // Ball 8 is cleared in memory so the restore has to grant it again from the store's list.
        PlayerData.OwnedBalls[8] = false;
        UI.RestorePurchase();
        Assert.Contains("purchase: restore: ball_1, removead, ball_2, ball_3", Log.Lines);
        Assert.True(PlayerData.OwnedBalls[8]);
    }

    [Fact]
    public void WithAdsRemovedThereIsNoBannerNorInterstitialAndRewardsDouble()
    {
        PlayerPrefs.SetString("RemoveAds", "true");
        Start();
        Assert.DoesNotContain(Log.Lines, l => l.StartsWith("ad: banner"));
        Assert.Equal("+60", Get<UILabel>("txt_ADCoin").text);
        // With no banner, the menu buttons sit at -700 and stay there after a visit to the shop.
        Assert.Equal(-700f, Host.Find("MenuButtons").transform.localPosition.y);
        Host.Click("Menu_Player");
        Host.Wait(0.1f);
        Host.Click("btn_Back_Shop");
        Assert.Equal(-700f, Host.Find("MenuButtons").transform.localPosition.y);
        // Five Home steps pass the fourth, yet no interstitial is shown.
        for (int i = 0; i < 5; i++)
            UI.Home();
        Assert.DoesNotContain("ad: interstitial shown", Log.Lines);
        Host.Wait(0.1f);
        Host.Click("btn_FreeCoin");
        // With ads removed, the reward doubles to 60.
        Assert.Equal(60, PlayerPrefs.GetInt("Coin", 0));

        Host.Wait(0.1f);
        Host.Click("btn_PopupClose");
        Host.Click("Menu_RemoveAD");
        Assert.False(UI.ADRemove_Button.enabled);
        Assert.Equal("Ads removed", UI.ADRemove_Price.text);
        // The disabled button makes no purchase call.
        Host.Click("btn_BuyRemoveAD");
        Assert.Equal(0, Log.Count("purchase"));
    }
}
