/*
 * Connects to Google Play Games services and reports scores and achievement progress. Awake
 * configures and activates the Play Games platform, then tries to sign in. isLogin records a
 * sign-in made through Login and gates both report methods. The leaderboard and achievement
 * screens run authentication again and open only if it succeeds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class ThirdParty_GPS : MonoBehaviour
{
    //클라이언트 설정 생성
    public PlayGamesClientConfiguration config;

    private string leaderboard;
    private string leaderboard_1 = "YOUR_LEADERBOARD_ID_1";
    private string leaderboard_2 = "YOUR_LEADERBOARD_ID_2";
    private string achievement = string.Empty;

    public bool isLogin = false;
     
    void Awake()
    {
        ActiveGPGS();
        Login();
    }

    public bool IsLogin()
    {
        return isLogin;
    }

    //기본 설정
    public void ActiveGPGS()
    {
        //인증 전 상태에서는 google playgame은 버그가 있음
        //그래서 login전 인증을 통해 버그를 회피
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                UnityEngine.Debug.Log("google play service Active Before Auth Success");
            }
            else
            {
                UnityEngine.Debug.Log("google play service Active Before Auth Failed");
            }
        });

        //클라이언트 설정 빌더로 생성
        config = new PlayGamesClientConfiguration.Builder().Build();
        //클라이언트 설정 초기화
        PlayGamesPlatform.InitializeInstance(config);

        //설정 활성화
        PlayGamesPlatform.Activate();
    }

    public void Login()
    {
        // Authentication is asynchronous, and isLogin becomes true only in the callback. If the
        // user is already authenticated when this runs, isLogin is left as it was.
        if(!Social.localUser.authenticated)
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    isLogin = true;
                    UnityEngine.Debug.Log("google play service login success");
                }
                else
                    UnityEngine.Debug.Log("google play service login failed");
            });
    }

    /// <summary>
    /// The cast needs Social.Active to be the Play Games platform, which ActiveGPGS sets in Awake;
    /// clearing isLogin stops further reports.
    /// </summary>
    public void Logout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        isLogin = false;
        UnityEngine.Debug.Log("google play service logout");
    }

    public string Get_GPGS_ID()
    {
        return ((PlayGamesPlatform)Social.Active).GetUserId();
    }

    public void SendLeaderBoardScore(int score, int type)
    {
        if(!isLogin)
            return;

        // Only types 0 and 1 select a board. Any other value keeps the previously chosen id, which
        // is null before the first valid call.
        switch (type)
        {
            case 0: leaderboard = leaderboard_1; break;
            case 1: leaderboard = leaderboard_2; break;
        }

        Social.ReportScore(score, leaderboard, (bool success) =>
        {
            if (success)
                UnityEngine.Debug.Log("google play service SendLeaderBoardScore success");
            else
                UnityEngine.Debug.Log("google play service SendLeaderBoardScore failed");
        });
    }

    public void SendAchievementScore(string id, double score)
    {
        if(!isLogin)
            return;

        Social.ReportProgress(id, score, (bool success) =>
        {
            if (success)
                UnityEngine.Debug.Log("google play service SendAchievementScore success");
            else
                UnityEngine.Debug.Log("google play service SendAchievementScore failed");
        });
    }

    public void ShowLeaderBoard()
    {
        Login();
        // Login may still be authenticating; this second call opens the leaderboard UI only when
        // its own callback reports success.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
                Social.ShowLeaderboardUI();
        });

    }

    public void ShowAchieveBoard()
    {
        Login();
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
                Social.ShowAchievementsUI();
        });
    }
}
