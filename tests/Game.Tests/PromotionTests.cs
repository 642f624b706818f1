/*
 * Checks the promotion panel and sharing. A paying promotion pays once when focus returns, the
 * social button picks app or web by installed packages, and a screenshot share writes one PNG and
 * one intent per tap. Results are read from prefs, the log and the saves folder.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class PromotionTests : GameTest
{
    [Fact]
    public void APromotionsRewardIsPaidOnceWhenTheGameGetsTheFocusBack()
    {
        NativeAdManager ads = Get<NativeAdManager>("NativeAdsPosition");
        GameObject[] paying = { ads.DownloadStellarFoxGetCoin, ads.FacebookLikeGetCoin, ads.ShareGame };
        // Re-enabling the panel picks its promotions again; the loop runs until one of the three
        // paying ones shows.
        while (!paying.Any(p => p.activeSelf))
        {
            ads.gameObject.SetActive(false);
            ads.gameObject.SetActive(true);
        }
        GameObject shown = paying.Single(p => p.activeSelf);
        Host.Click("Button");
        Assert.True(NativeAdManager.bGetReward);
        // Focus is lost once and regained twice, yet only 100 coins are paid, not 200.
        Host.Focus(false);
        Host.Focus(true);
        Host.Focus(true);
        Assert.Equal(100, PlayerPrefs.GetInt("Coin", 0));
        Assert.Equal("+100 coins received!", UI.PopupLabel.text);
        Assert.False(shown.activeSelf);
        Assert.Single(new[] { ads.DownloadStellarFoxGetCoin, ads.FacebookLikeGetCoin, ads.GetSpecialBall, ads.RateUs, ads.RemoveAds, ads.ShareGame }, p => p.activeSelf);
        string[] claims = { "StellarFoxDown", "FacebookLike", "ShareGame" };
        // The claim flag is saved under the key at the same index as the promotion that paid.
        Assert.Equal("true", PlayerPrefs.GetString(claims[System.Array.IndexOf(paying, shown)], ""));
    }

    [Fact]
    public void FacebookOpensTheAppWhenItIsInstalledAndShareGameSendsText()
    {
        Host.Click("btn_Facebook");
        Assert.Contains("url: https://www.facebook.com/rawplegames", Log.Lines);
        // Once the app package is installed, the same button opens an app link instead of the web
        // page.
        AndroidJavaObject.InstalledPackages.Add("com.facebook.katana");
        Host.Click("btn_Facebook");
        Assert.Contains("url: fb://page/100000000000000", Log.Lines);

        Host.Click("btn_ShareGame");
        string intent = Log.Lines.Single(l => l.StartsWith("intent:"));
        Assert.Contains("action=android.intent.action.CHOOSER", intent);
        Assert.Contains("action=android.intent.action.SEND, type=text/plain, extra.SUBJECT=Color Dash, extra.TEXT=Download the game", intent);
        Assert.EndsWith("extra.TITLE=Share}", intent);
    }

    [Fact]
    public void AScreenshotIsSavedAsAPngAndSharedOncePerTap()
    {
        Share share = Get<Share>("btn_ResultShare");
        // Two taps before a frame passes still give one file and one intent.
        share.ButtonShare();
        share.ButtonShare();
        Host.Wait(0.1f);
        string file = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
        byte[] png = File.ReadAllBytes(file);
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
        // Bytes 16 to 19 hold the PNG width, big-endian; the screenshot is 1080 wide.
        Assert.Equal(1080, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
        string intent = Assert.Single(Log.Lines, l => l.StartsWith("intent:"));
        Assert.Contains("extra.STREAM=file://" + file, intent);
        Assert.Contains("type=image/png", intent);
    }
}
