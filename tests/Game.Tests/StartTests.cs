/*
 * Checks what the game sets up at launch. One test covers the string tables read for the phone's
 * language. The other covers the main menu, sound, sign-in, ads and resolution mode that Start
 * leaves behind.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    public StartTests() : base(false) { }

    [Fact]
    public void StringTablesAreReadInTheLanguageOfThePhone()
    {
        Global.GetLocalLanguage();
        Global.LoadStrings();
        Assert.Equal("2 Colors", Global.Strings[0][1]);
        Assert.Equal("Best ", Global.Strings[1][27]);

        // A Korean LANG value makes GetLocalLanguage pick language 1, and LoadStrings has to run
        // again before Strings holds the Korean text.
        Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
        Global.GetLocalLanguage();
        Global.LoadStrings();
        Assert.Equal(1, PlayerData.Language);
        Assert.Equal("2 컬러", Global.Strings[0][1]);
        Assert.Equal("최고 점수 ", Global.Strings[1][27]);

        // The raw CSV comes back as a two-dimensional array indexed as [row, column].
        string[,] table = TextReader.LoadCSV("Text/Strings");
        Assert.Equal("Enjoying the game? Rate us, it helps a lot!", table[37, 2]);
    }

    [Fact]
    public void TheGameStartsToItsMainMenu()
    {
        Start();
        Assert.Equal(new[] { "MainUI" }, UIManager.loadedObjects.Select(o => o.name));
        Assert.Equal("Best 0", Get<UILabel>("txt_BestScore_2Color").text);
        Assert.Equal("2 Colors", Get<UILabel>("txt_Mode2Name").text);
        Assert.Equal("Time's up!", UI.DeadReason_Time_Text.text);
        Assert.Contains("sound: LogoIntro", Log.Lines);
        Assert.True(Get<AudioSource>("GameEngine").isPlaying);
        Assert.True(Global.GPGS.isLogin);
        Assert.True(Host.Find("btn_FreeCoin").activeInHierarchy);
        Assert.Contains("ad: banner shown", Log.Lines);
        NativeAdManager ads = Get<NativeAdManager>("NativeAdsPosition");
        GameObject[] panels = { ads.DownloadStellarFoxGetCoin, ads.FacebookLikeGetCoin, ads.GetSpecialBall, ads.RateUs, ads.RemoveAds, ads.ShareGame };
        // Exactly one of the six native ad panels is shown after launch.
        Assert.Single(panels, p => p.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("ResolutionMode", 0));
    }
}
