/*
 * Checks score reporting: a finished run's new best appears on its board, and scores sent while
 * logged out leave no log entry.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
    [Fact]
    public void ANewBestAfterAGameIsOnTheBoard()
    {
        Host.Click("btn_4Color");
        Host.Wait(1);
        for (int i = 0; i < 3; i++)
            Hit();
        for (int i = 0; i < 100 && !Ball.bDead; i++)
            Host.Wait(0.2f);
        Host.Wait(1.2f);
        Host.Click("btn_NoThanks");
        Host.Wait(0.1f);
        Host.Click("btn_ResultLeaderboard");
        // Three goals make a best of 3, which is listed on the four-colour board.
        Assert.Equal("leaderboard: board: YOUR_LEADERBOARD_ID_2 3", Log.Lines.Last(l => l.StartsWith("leaderboard")));
        Host.Click("btn_Home");
        Host.Wait(0.1f);
        Host.Click("Menu_Achievement");
        Assert.StartsWith("achievement: board: ", Log.Lines.Last(l => l.StartsWith("achievement")));
    }

    [Fact]
    public void ScoresSentWhileLoggedOutAreDropped()
    {
        Assert.True(Global.GPGS.IsLogin());
        // The logged-in id is built from the local user name.
        Assert.Equal("local-" + System.Environment.UserName, Global.GPGS.Get_GPGS_ID());
        // While logged out, both leaderboard and achievement sends are suppressed, which the zero
        // log count checks.
        Global.GPGS.Logout();
        Assert.False(Global.GPGS.IsLogin());
        Global.GPGS.SendLeaderBoardScore(50, 0);
        Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_SCORE_100", 100.0);
        Assert.Equal(0, Log.Count("leaderboard") + Log.Count("achievement"));
        Global.GPGS.Login();
        Assert.True(Global.GPGS.isLogin);
        // Mode index 0 reports to the first board.
        Global.GPGS.SendLeaderBoardScore(50, 0);
        Assert.Contains("leaderboard: report 50 to YOUR_LEADERBOARD_ID_1", Log.Lines);
    }
}
