/*
 * Drives the game scene's menus: it opens and closes panels with alpha tweens, runs the game-over,
 * revive and result flow, runs the ball shop, toggles settings saved to PlayerPrefs, and starts
 * ads, in-app purchases and Android sharing. Each opened panel is pushed onto the static
 * loadedObjects list, which works as a navigation stack. UICLose fades out the top entry, Back
 * pops it and shows the one beneath, and PopupClose pops an overlay; the Escape handler run from
 * Update picks among these by the top entry's name. Static RestartGame and bRevive keep their
 * values across the scene reload that Restart and Home both perform, so Start can skip the main
 * menu after a restart. Labels take their font from Global.Fonts[PlayerData.Font] and their text
 * from the Global.Strings tables.
 */
using Heyzap;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Looks up the GameEngine object by name in Start, so the scene must contain an object with
/// exactly that name.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and used for audio, panels and the timer, so any method reached before Start
    /// runs would find it null.
    /// </summary>
    private GameEngine engine;
    public GameObject FadeBlack;
    public GameObject MainScene_UI;
    public GameObject InGame_UI;
    public GameObject MainUI;
    public GameObject BuyBall;
    public GameObject Upgrade;
    public GameObject Settings;
    public GameObject Language;
    public GameObject Credit;
    public GameObject Revive;
    public GameObject Result;
    public GameObject Popup;
    public GameObject GameoverPanel;
    public GameObject PausePopup;
    public GameObject ExitPopup;
    public GameObject ADRemovePopup;
    public UILabel ADRemove_Price;
    public UIButton ADRemove_Button;
    public TweenPosition ModeSelect;
    public UILabel GameOver_BestScore;
    public UILabel GameOVer_Score;
    public UILabel GameOver_Panel_Mode_Text;
    public UILabel Shop_BallName;
    public UILabel Shop_BallNum;
    public UILabel Shop_Description;
    public UIButton Shop_Buy;
    public UIButton Shop_InAppBuy;
    public UIButton Shop_Select;
    public GameObject Shop_Selected;
    public BallInfo[] Balls;
    public TweenPosition[] Setting_Menu;
    public GameObject Prev_Arrow;
    public GameObject Next_Arrow;
    public UILabel PopupLabel;

    /// <summary>
    /// Static so it survives SceneManager.LoadScene; Restart sets it and Start reads it and then
    /// clears it.
    /// </summary>
    public static bool RestartGame = false;
    /// <summary>
    /// Set by ContinueGame when the player revives and reset to false by Start on every scene load.
    /// </summary>
    public static bool bRevive = false;
    /// <summary>
    /// Coin cost of a revive; ReviveCoin spends it and ReviveUI colours the price label red when
    /// the player has fewer coins than this.
    /// </summary>
    private int RevivePrice = 30;

    public UILabel ResultCoin;
    public UILabel AD_Remove_Descript;
    public GameObject AD_ReviveButton;
    public GameObject Coin_ReviveButton;

    public GameObject DeadReason_Thorn;
    public GameObject DeadReason_Time;
    public UILabel DeadReason_Thorn_Text;
    public UILabel DeadReason_Time_Text;
    public GameObject[] ADButtons;

    /// <summary>
    /// Set by ContinueGame to the run's coin total at the moment of reviving.
    /// </summary>
    public int nPrevCoin;

    /// <summary>
    /// When true, Restart leaves the scene load to the SceneLoadDelay coroutine instead of loading
    /// at once.
    /// </summary>
    private bool bDelaySceneLoad = false;

    /// <summary>
    /// Navigation stack of open panels, top at the end; it is static, so Start clears it to drop
    /// objects destroyed with the previous scene.
    /// </summary>
    public static List<GameObject> loadedObjects = new List<GameObject>();

    /// <summary>
    /// Scratch reference to the last tween started or reversed; each panel method overwrites it.
    /// </summary>
    private TweenAlpha tweenAlpha;
    public UILabel Coin_Revive;

    /// <summary>
    /// Passed by ref to a native function; a struct's layout is sequential by default, so the field
    /// order is what the native side receives.
    /// </summary>
    public struct ConfigStruct
    {
        public string title;
        public string message;
    }
    
    public struct SocialSharingStruct
    {
        public string text;
        public string url;
        public string image;
        public string subject;
    }

    /// <summary>
    /// The "__Internal" library name binds to functions linked statically into the player build
    /// rather than to a separate library.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void showAlertMessage(ref ConfigStruct conf);
    
    [DllImport("__Internal")]
    private static extern void showSocialSharing(ref SocialSharingStruct conf);
    

    /// <summary>
    /// Index into Balls of the ball the shop is showing; BallBuy, SelectBall and Buy_IAP_Ball all
    /// act on it.
    /// </summary>
    public int currentBallNum = 0;
    /// <summary>
    /// Input.GetKey stays true on every frame while Escape is held, so this flag lets one press act
    /// only once until the key is released.
    /// </summary>
    public bool bBackPressed = false;
    // Use this for initialization
    void Start ()
    {
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();

        bRevive = false;

        // Clears the stack before anything is pushed, so MainMenuUI's push below becomes the
        // bottom entry.
        loadedObjects.Clear();
        // A fresh load shows the main menu; after Restart the menu is skipped and the music is
        // only restarted if it has stopped. Clearing the flag lets a later Home reload show the
        // menu again.
        if (!RestartGame)
        {
            MainMenuUI();
        }
        else
        {
            if (GameObject.Find("GameEngine").GetComponent<AudioSource>().isPlaying == false)
            {
                GameObject.Find("GameEngine").GetComponent<BGMControl>().RestartBGM();
            }

            RestartGame = false;
        }

        bDelaySceneLoad = false;

        // Fonts are set before texts so each localized string draws in the font chosen for the
        // current language.
        DeadReason_Thorn_Text.bitmapFont = Global.Fonts[PlayerData.Font];
        DeadReason_Time_Text.bitmapFont = Global.Fonts[PlayerData.Font];
        AD_Remove_Descript.bitmapFont = Global.Fonts[PlayerData.Font];

        DeadReason_Time_Text.text = Global.Strings[1][47];
        DeadReason_Thorn_Text.text = Global.Strings[1][48];
        AD_Remove_Descript.text = Global.Strings[1][58];
    }

    void Update()
    {
        // Runs the Escape handling before the ad-button refresh on every frame.
        Backbutton();
        CheckAD();
    }

    /// <summary>
    /// Only acts while no game is running: it shows every ad button when a rewarded ad is loaded
    /// and hides them otherwise, calling SetActive only when the state differs.
    /// </summary>
    private void CheckAD()
    {
        if(GameEngine.bGameStart == false)
        {
            if (HZIncentivizedAd.IsAvailable())
            {
                for (int i = 0; i < ADButtons.Length; ++i)
                {
                    if (ADButtons[i].activeInHierarchy == false)
                    {
                        ADButtons[i].SetActive(true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < ADButtons.Length; ++i)
                {
                    if (ADButtons[i].activeInHierarchy == true)
                    {
                        ADButtons[i].SetActive(false);
                    }
                }
            }
        }
        
    }

    public void MainMenuUI()
    {
        // Alpha is forced back to 1 because UICLose hides MainUI by zeroing its alpha rather than
        // tweening it.
        MainUI.SetActive(true);
        MainUI.GetComponent<UIPanel>().alpha = 1.0f;
        loadedObjects.Add(MainUI);

        // The logo sound plays only when the engine's music is silent and the main state is 0.
        if (engine.GetComponent<AudioSource>().isPlaying == false && GameEngine.nMainState == 0)
            Global.soundAudio.PlayOneShot(Global.StartLogo);

        engine.GetComponent<BGMControl>().LogoAfterBGM();
    }

    public void BuyBallsUI()
    {
        // Same opening pattern as the other panels: fade out the current top, activate this panel,
        // replay its fade-in from the start, then push it.
        UICLose();
        BuyBall.SetActive(true);
        tweenAlpha = BuyBall.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(BuyBall);

        // During a game the game-over panel is hidden so it does not show under this panel; Back
        // shows it again when the player is dead.
        if(GameEngine.bGameStart == true)
            GameoverPanel.SetActive(false);
    }

    public void UpgradeUI()
    {
        UICLose();
        Upgrade.SetActive(true);
        tweenAlpha = Upgrade.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(Upgrade);

        if (GameEngine.bGameStart == true)
            GameoverPanel.SetActive(false);
    }

    public void SettingsUI()
    {
        UICLose();
        Settings.SetActive(true);
        tweenAlpha = Settings.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(Settings);

        // Each settings row is moved to x = -800, keeping its y, and tweened to x = 0; a row at y
        // = 120 slides from (-800, 120) to (0, 120).
        for(int i=0;i<Setting_Menu.Length;++i)
        {
           Setting_Menu[i].transform.localPosition = new Vector3(-800.0f, Setting_Menu[i].transform.localPosition.y,0);

            Setting_Menu[i].from = Setting_Menu[i].transform.localPosition;

            Setting_Menu[i].to = new Vector3(0, Setting_Menu[i].transform.localPosition.y,0);
            Setting_Menu[i].ResetToBeginning();
            Setting_Menu[i].enabled = true;
        }

        // GameObject.Find only returns active objects, so these label lookups depend on Settings
        // having been activated above.
        if (PlayerData.SoundOnOff)
        {
            GameObject.Find("txt_SoundStatus").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            GameObject.Find("txt_SoundStatus").GetComponent<UILabel>().text = Global.Strings[1][29];
        }
        else
        {
            GameObject.Find("txt_SoundStatus").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            GameObject.Find("txt_SoundStatus").GetComponent<UILabel>().text = Global.Strings[1][30];
        }

        if (PlayerData.VisualEffect)
        {
            GameObject.Find("txt_VisualEffect").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            GameObject.Find("txt_VisualEffect").GetComponent<UILabel>().text = Global.Strings[1][52];
        }
        else
        {
            GameObject.Find("txt_VisualEffect").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            GameObject.Find("txt_VisualEffect").GetComponent<UILabel>().text = Global.Strings[1][53];
        }


        // Only modes 1 and 2 have labels; any other value leaves the label text as it was.
        if (PlayerData.ResolutionMode == 1)
        {
            GameObject.Find("txt_Resolution").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            GameObject.Find("txt_Resolution").GetComponent<UILabel>().text = Global.Strings[1][51];
        }
        else if (PlayerData.ResolutionMode == 2)
        {
            GameObject.Find("txt_Resolution").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            GameObject.Find("txt_Resolution").GetComponent<UILabel>().text = Global.Strings[1][50];
        }
    }

    public void LanguageUI()
    {
        UICLose();
        Language.SetActive(true);
        tweenAlpha = Language.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(Language);
    }
    public void CreditUI()
    {
        UICLose();
        Credit.SetActive(true);
        tweenAlpha = Credit.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(Credit);
    }

    public void ShowLeaderBoard()
    {
        Global.GPGS.ShowLeaderBoard();
    }

    public void ShowAchivement()
    {
        Global.GPGS.ShowAchieveBoard();
    }

    public void GameOverPanel()
    {
        GameOver_Panel_Mode_Text.bitmapFont = Global.Fonts[PlayerData.Font];
        GameOver_BestScore.bitmapFont = Global.Fonts[PlayerData.Font];
        GameOVer_Score.bitmapFont = Global.Fonts[PlayerData.Font];


        GameoverPanel.SetActive(true);
        GameOVer_Score.text = GameEngine.Score.ToString();
        
        ResultCoin.text = GameEngine.Coin.ToString();


        // Color_2 uses the 2-colour best score and every other mode uses the 4-colour one; the
        // label shows the larger of the current score and the stored best.
        if(GameEngine.mode == GameEngine.GameMode.Color_2)
        {
            GameOver_Panel_Mode_Text.text = Global.Strings[0][1];
            if(GameEngine.Score > PlayerData.BestScore_2Color)
                GameOver_BestScore.text = GameEngine.Score.ToString();
            else
                GameOver_BestScore.text = PlayerData.BestScore_2Color.ToString();
        }
        else
        {
            GameOver_Panel_Mode_Text.text = Global.Strings[0][2];
            if (GameEngine.Score > PlayerData.BestScore_4Color)
                GameOver_BestScore.text = GameEngine.Score.ToString();
            else
                GameOver_BestScore.text = PlayerData.BestScore_4Color.ToString();
        }

        // Each threshold is checked on its own, so a score of 750 reports the 500, 200 and 100
        // achievements, each at 100 percent; they are sent again at every game over.
        if(GameEngine.Score >= 2000)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_SCORE_2000", 100.0);
        }
        if (GameEngine.Score >= 1000)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_SCORE_1000", 100.0);
        }
        if (GameEngine.Score >= 500)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_SCORE_500", 100.0);
        }
        if (GameEngine.Score >= 200)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_SCORE_200", 100.0);
        }
        if (GameEngine.Score >= 100)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_SCORE_100", 100.0);
        }

        // Same independent checks for the final combo; a combo of 120 reports the 100 and 50 combo
        // achievements.
        if (GameEngine.Player.EndCombo >= 1000)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_COMBO_1000", 100.0);
        }
        if (GameEngine.Player.EndCombo >= 500)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_COMBO_500", 100.0);
        }
        if (GameEngine.Player.EndCombo >= 200)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_COMBO_200", 100.0);
        }
        if (GameEngine.Player.EndCombo >= 100)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_COMBO_100", 100.0);
        }
        if (GameEngine.Player.EndCombo >= 50)
        {
            Global.GPGS.SendAchievementScore("ACHIEVEMENT_ID_COMBO_50", 100.0);
        }
    }

    public void ReviveUI()
    {
        UICLose();
        Revive.SetActive(true);
        tweenAlpha = Revive.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(Revive);

        // The coin price label turns white when a coin revive is affordable and red when it is
        // not.
        if(PlayerData.Coin >= RevivePrice)
        {
            Coin_Revive.color = new Color(1, 1, 1);
        }
        else
        {
            Coin_Revive.color = new Color(1, 0, 0);
        }

        // The Animator trigger picks the layout with or without the ad button, matching whether a
        // rewarded ad is loaded.
        if (HZIncentivizedAd.IsAvailable() == false)
        {
            AD_ReviveButton.SetActive(false);
            Revive.GetComponent<Animator>().SetTrigger("NoneAD");
        }
        else
        {
            AD_ReviveButton.SetActive(true);
            Revive.GetComponent<Animator>().SetTrigger("AD");
        }
            

        GameObject.Find("GameEngine").GetComponent<BGMControl>().StopBGM();
    }

    public void ResultUI()
    {
        UICLose();
        Result.SetActive(true);
        tweenAlpha = Result.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(Result);
        GameObject.Find("GameEngine").GetComponent<BGMControl>().StopBGM();
    }

    public void PopupUI(int reward)
    {
        PopupLabel.bitmapFont = Global.Fonts[PlayerData.Font];
        // For a reward of 30 the label reads "+30" followed by string 42 of table 1.
        PopupLabel.text = "+" + reward + Global.Strings[1][42];
        Popup.SetActive(true);
        tweenAlpha = Popup.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        loadedObjects.Add(Popup);
    }

    public void PausePopupUI()
    {
        PausePopup.SetActive(true);
        loadedObjects.Add(PausePopup);
        // Freezes scaled time for the pause; PopupClose sets it back to 1.
        Time.timeScale = 0.0f;
    }
    public void ExitPopupUI()
    {
        loadedObjects.Add(ExitPopup);
        ExitPopup.SetActive(true);
    }

    public void ShowRewardAD()
    {
        Global.ADType = (int)Global.ADState.REWARD;
        Global.heyzap.RewardShow();
    }

    public void Restart()
    {
        // Set before any load so the next Start skips the main menu.
        RestartGame = true;
        if (PlayerData.RemoveAds == false)
        {
            // When the ad counter has reached its threshold and ads are not removed, the reload is
            // handed to SceneLoadDelay so the screen fades first.
            if(ThirdParty_AD.ShowAD == ThirdParty_AD.ShowADCount)
            {
                bDelaySceneLoad = true;
                StartCoroutine(SceneLoadDelay());
            }              
        }

        if (HZInterstitialAd.IsAvailable())
        {
            Global.heyzap.InterstitialShow();
        }

        // Without the delay flag the scene reloads at once, right after any interstitial call.
        if (bDelaySceneLoad == false)
            SceneManager.LoadScene("GameScene");
    }

    IEnumerator SceneLoadDelay()
    {
        // Fades the black overlay to opaque over 0.5 s, then waits 0.7 s before loading.
        // WaitForSeconds uses scaled time, so it needs Time.timeScale above zero.
        FadeBlack.SetActive(true);
        TweenAlpha.Begin(FadeBlack, 0.5f, 1.0f);
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene("GameScene");
    }

    public void ReviveAD()
    {
        // Does nothing unless a rewarded ad is loaded. It flags Global.bReserveAD, puts string 19
        // into StringManager slot 11, fades in the tutorial panel, and then resumes play.
        if(HZIncentivizedAd.IsAvailable())
        {
            if (PlayerData.SoundOnOff)
                Global.soundAudio.PlayOneShot(Resources.Load<AudioClip>("Audio/Button_Positive"));

            Global.bReserveAD = true;

            GameObject.Find("StringManager").GetComponent<StringManager>().Strings[11].text = Global.Strings[0][19];
            engine.Tuto_Panel.GetComponent<TweenAlpha>().ResetToBeginning();
            engine.Tuto_Panel.GetComponent<TweenAlpha>().enabled = true;
            engine.Tuto_Panel.SetActive(true);
            ContinueGame();
        }
    }

    public void ReviveCoin()
    {
        // For example, 45 coins with the price of 30 leaves 15, and the new total is saved at
        // once; if coins are short, only the negative sound plays.
        if (PlayerData.Coin >= RevivePrice)
        {
            if (PlayerData.SoundOnOff)
                Global.soundAudio.PlayOneShot(Resources.Load<AudioClip>("Audio/Button_Positive"));

            PlayerData.Coin -= RevivePrice;

            PlayerPrefs.SetInt("Coin", PlayerData.Coin);

            ContinueGame();
        }
        else
        {
            if (PlayerData.SoundOnOff)
                Global.soundAudio.PlayOneShot(Resources.Load<AudioClip>("Audio/Button_Negative"));
        }
    }

    public void ContinueGame()
    {
        nPrevCoin = GameEngine.Coin;
        bRevive = true;
        Ball.bDead = false;
        engine.CameraParticle.SetActive(true);
        engine.Fog.gameObject.SetActive(true);
        // Ball 7 has three sub-balls; reviving restores three lives and places them in a triangle
        // at (0, 0.35), (-0.3, -0.15) and (0.3, -0.15).
        if (PlayerData.SelectedBall == 7)
        {
            GameEngine.Player.Life = 3;

            GameEngine.Player.TrinityBall[0].localPosition = new Vector3(0, 0.35f, 0);
            GameEngine.Player.TrinityBall[1].localPosition = new Vector3(-0.3f, -0.15f, 0);
            GameEngine.Player.TrinityBall[2].localPosition = new Vector3(0.3f, -0.15f, 0);

            for (int i = 0; i < GameEngine.Player.TrinityBall.Length; ++i)
            {
                GameEngine.Player.TrinityBall[i].gameObject.SetActive(true);
            }
        }

        MainScene_UI.SetActive(false);
        Revive.SetActive(false);

        // The game-over panel's tween is rewound and its alpha and the main UI's alpha are set to
        // 0, so the next game over fades them in from transparent.
        GameoverPanel.SetActive(false);
        GameoverPanel.GetComponent<TweenAlpha>().ResetToBeginning();
        GameoverPanel.GetComponent<TweenAlpha>().enabled = true;
        GameoverPanel.GetComponent<UIPanel>().alpha = 0;
        MainScene_UI.GetComponent<UIPanel>().alpha = 0;
        InGame_UI.SetActive(true);
        engine.GetComponent<AudioSource>().Play();

        // Restarts the timer gauge, clears the shot state and returns the player to the position
        // stored in PrevDir before showing it again.
        engine.timerGuage.StartSetting();

        Ball.bShoot = false;
        GameEngine.Player.bReturn = false;
        GameEngine.Player.transform.position = GameEngine.Player.PrevDir;
        GameEngine.Player.gameObject.SetActive(true);



    }

    public void Home()
    {
        // Reloads the same scene with RestartGame left false, so Start shows the main menu.
        if (HZInterstitialAd.IsAvailable())
        {
            Global.heyzap.InterstitialShow();
        }

        SceneManager.LoadScene("GameScene");
    }

    public void UICLose()
    {
        // Does nothing on an empty stack and never pops: the top entry stays listed so Back can
        // return to it.
        if (loadedObjects.Count > 0)
        {
            // MainUI is hidden at once by zeroing its alpha and deactivating it; any other panel
            // fades out by reversing its tween and stays active.
            if (loadedObjects[loadedObjects.Count - 1].name == "MainUI")
            {
                loadedObjects[loadedObjects.Count - 1].GetComponent<UIPanel>().alpha = 0;
                loadedObjects[loadedObjects.Count - 1].SetActive(false);
            }
            else
            {
                tweenAlpha = loadedObjects[loadedObjects.Count - 1].GetComponent<TweenAlpha>();
                tweenAlpha.PlayReverse();
            }
        }
    }

    public void Back()
    {
        // Pops and deactivates the top panel, then reactivates the new top and plays its fade-in
        // forward. It needs at least two entries, and Backbutton only calls it in that case.
        loadedObjects[loadedObjects.Count - 1].SetActive(false);
        loadedObjects.RemoveAt(loadedObjects.Count - 1);
        loadedObjects[loadedObjects.Count - 1].SetActive(true);
        tweenAlpha = loadedObjects[loadedObjects.Count - 1].GetComponent<TweenAlpha>();
        tweenAlpha.PlayForward();

        // Counterpart to the panel methods hiding the game-over panel: it reappears when going
        // back while the player is dead mid-game.
        if (GameEngine.bGameStart == true && Ball.bDead == true)
            GameoverPanel.SetActive(true);
    }

    public void PopupClose()
    {
        // Popups overlay the panel beneath, which stays visible, so only the top entry is removed
        // and nothing is reshown. Time scale returns to 1 on every close, pause or not.
        loadedObjects[loadedObjects.Count - 1].SetActive(false);
        loadedObjects.RemoveAt(loadedObjects.Count - 1);
        Time.timeScale = 1.0f;
    }

    public void ExitGame()
    {
        Application.Quit();
    }
    public void InActiveUI(GameObject UI)
    {
        UI.SetActive(false);
    }

    public void SoundSetting(Transform button)
    {
        // The flag is saved as the text "True" or "False" from bool.ToString, and every engine
        // audio component is enabled or disabled to match.
        PlayerData.SoundOnOff = !PlayerData.SoundOnOff;
        PlayerPrefs.SetString("SoundOnOff", PlayerData.SoundOnOff.ToString());
        for (int i = 0; i < engine.AudioComponents.Length; ++i)
        {
            engine.AudioComponents[i].enabled = PlayerData.SoundOnOff;
        }


        // The label is found under the pressed button's transform rather than by a scene-wide
        // search; turning sound on also restarts audio component 0.
        if (PlayerData.SoundOnOff == true)
        {
            button.Find("txt_SoundStatus").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            button.Find("txt_SoundStatus").GetComponent<UILabel>().text = Global.Strings[1][29];
            engine.AudioComponents[0].Play();
        }
        else
        {
            button.Find("txt_SoundStatus").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            button.Find("txt_SoundStatus").GetComponent<UILabel>().text = Global.Strings[1][30];
        }
    }

    public void CheckAvailableBall(int num)
    {
        currentBallNum = num;

        // Arrows follow the index: 0 hides Prev and the last index hides Next. With 10 balls,
        // index 9 shows only Prev and index 4 shows both.
        if (currentBallNum == 0)
        {
            Prev_Arrow.SetActive(false);
            Next_Arrow.SetActive(true);
        }
        else if (currentBallNum < Balls.Length - 1)
        {
            Prev_Arrow.SetActive(true);
            Next_Arrow.SetActive(true);
        }
        else if (currentBallNum == Balls.Length - 1)
        {
            Prev_Arrow.SetActive(true);
            Next_Arrow.SetActive(false);
        }

        // All four shop controls are hidden first, and exactly one of them is shown again below.
        Shop_InAppBuy.gameObject.SetActive(false);
        Shop_Buy.gameObject.SetActive(false);
        Shop_Select.gameObject.SetActive(false);
        Shop_Selected.SetActive(false);

        // In order of priority: the selected badge, then purchase controls for an unowned ball,
        // otherwise the Select button for an owned one.
        if(PlayerData.SelectedBall == num)
        {
            Shop_Selected.SetActive(true);
        }
        else if(PlayerData.OwnedBalls[num] == false)
        {
            if(Balls[num].bInApp == true)
            {
                // Balls 7, 8 and 9 map to store product ids; offline, the in-app button is shown
                // but disabled, with string 49 in place of a price.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    string sBall = string.Empty;
                    switch (num)
                    {
                        case 7:
                            sBall = "ball_1";
                            break;
                        case 8:
                            sBall = "ball_2";
                            break;
                        case 9:
                            sBall = "ball_3";
                            break;
                    }
                    Shop_InAppBuy.gameObject.SetActive(true);
                    Shop_InAppBuy.GetComponent<UIButton>().enabled = true;
                    Shop_InAppBuy.transform.Find("Price").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
                    Shop_InAppBuy.transform.Find("Price").GetComponent<UILabel>().text = Global.pUnityIAP.GetPriceTag(sBall);
                }
                else
                {
                    Shop_InAppBuy.gameObject.SetActive(true);
                    Shop_InAppBuy.GetComponent<UIButton>().enabled = false;
                    Shop_InAppBuy.transform.Find("Price").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
                    Shop_InAppBuy.transform.Find("Price").GetComponent<UILabel>().text = Global.Strings[1][49];
                }
            }
            else
            {
                Shop_Buy.gameObject.SetActive(true);
                Shop_Buy.transform.Find("Price").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
                Shop_Buy.transform.Find("Price").GetComponent<UILabel>().text = Balls[num].Price.ToString();

                // The coin button is enabled and orange (255, 172, 47 out of 255) when coins cover
                // the price, and disabled and grey otherwise.
                if(PlayerData.Coin >= Balls[num].Price)
                {
                    Shop_Buy.enabled = true;
                    Shop_Buy.defaultColor = new Color(255.0f / 255.0f, 172.0f / 255.0f, 47.0f / 255.0f);
                    Shop_Buy.GetComponent<UISprite>().color = new Color(255.0f / 255.0f, 172.0f / 255.0f, 47.0f / 255.0f);
                }
                else if(PlayerData.Coin < Balls[num].Price)
                {
                    Shop_Buy.enabled = false;
                    Shop_Buy.defaultColor = new Color(0.5f, 0.5f, 0.5f);
                    Shop_Buy.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                }
            }

          
            
        }
        else
        {
            Shop_Select.gameObject.SetActive(true);
        }

        Shop_BallName.bitmapFont = Global.Fonts[PlayerData.Font];
        Shop_BallNum.bitmapFont = Global.Fonts[PlayerData.Font];
        Shop_Description.bitmapFont = Global.Fonts[PlayerData.Font];
        Shop_BallName.text = Balls[num].BallName;
        // The counter is one-based: BallNum 2 in a list of 10 reads "3 / 10".
        Shop_BallNum.text = (Balls[num].BallNum + 1) + " / " + Balls.Length;
        Shop_Description.text = Balls[num].Description;
    }

    public void Buy_IAP_Ball()
    {
        int item = -1;
        // Maps shop balls 7, 8 and 9 to store items 1, 2 and 3; item 0 is the ad removal bought in
        // Buy_RemoveAD.
        switch (currentBallNum)
        {
            case 7:
                item = 1;
                break;
            case 8:
                item = 2;
                break;
            case 9:
                item = 3;
                break;
        }
        Global.pUnityIAP.Buy_Item(item);
    }

    public void ResolutionSetting(UILabel text)
    {
        // Alternates mode 1 at 30 frames per second with mode 2 at 60; any other stored value is
        // saved back unchanged.
        if(PlayerData.ResolutionMode == 1)
        {
            PlayerData.ResolutionMode = 2;
            Application.targetFrameRate = 60;
        }else if (PlayerData.ResolutionMode == 2)
        {
            PlayerData.ResolutionMode = 1;
            Application.targetFrameRate = 30;
        }
        PlayerPrefs.SetInt("ResolutionMode", PlayerData.ResolutionMode);

        if (PlayerData.ResolutionMode == 1)
        {
            text.bitmapFont = Global.Fonts[PlayerData.Font];
            text.text = Global.Strings[1][51];
        }
        else if (PlayerData.ResolutionMode == 2)
        {
            text.bitmapFont = Global.Fonts[PlayerData.Font];
            text.text = Global.Strings[1][50];
        }

        // Lets the engine reapply its colour-spread setup for the new mode.
        engine.ColorSpreadSetting();
    }

    public void BallBuy()
    {
        // Deducts the price, saves the coins, marks the ball owned under a key such as
        // "OwnedBalls3", and refreshes the shop so the Select button appears.
        PlayerData.Coin -= Balls[currentBallNum].Price;
        PlayerPrefs.SetInt("Coin", PlayerData.Coin);
        PlayerData.OwnedBalls[currentBallNum] = true;
        PlayerPrefs.SetString("OwnedBalls" + currentBallNum, "true");
        CheckAvailableBall(currentBallNum);
    }

    public void SelectBall()
    {
        // Saves the choice, reloads the ball through Global.LoadBall, and refreshes so the
        // selected badge shows.
        PlayerData.SelectedBall = currentBallNum;
        PlayerPrefs.SetInt("SelectedBall", PlayerData.SelectedBall);
        Global.LoadBall();
        CheckAvailableBall(currentBallNum);
    }

    public void Buy_RemoveAD()
    {
        if (PlayerData.RemoveAds == false)
        {
            Global.pUnityIAP.Buy_Item(0);
        }
    }

    public void RemoveAD()
    {
        ADRemovePopup.SetActive(true);
        ADRemove_Price.bitmapFont = Global.Fonts[PlayerData.Font];
        // Three states: offline gives a grey disabled button with string 49, already bought gives
        // a grey disabled button with string 59, and otherwise an enabled red button shows the
        // store price.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (PlayerData.RemoveAds == true)
            {
                ADRemove_Button.enabled = false;
                ADRemove_Button.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                ADRemove_Price.text = Global.Strings[1][59];
            }
            else
            {
                ADRemove_Button.enabled = true;
                ADRemove_Button.GetComponent<UISprite>().color = new Color(199.0f / 255.0f, 32.0f / 255.0f, 77.0f / 255.0f);
                ADRemove_Price.text = Global.pUnityIAP.GetPriceTag("removead");
            }
        }
        else
        {
            ADRemove_Button.enabled = false;
            ADRemove_Button.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            ADRemove_Price.text = Global.Strings[1][49];
        }
        // Pushed so that Escape closes it through PopupClose.
        loadedObjects.Add(ADRemovePopup);

    }

    public void RestorePurchase()
    {
        Global.pUnityIAP.RestorePurchase();
    }
    public void MainNextScroll()
    {
        ModeSelect.ResetToBeginning();
        // Slides the mode list from where it is now to x = -1000 and moves the panel's clip offset
        // by +1000, so the visible window follows the content to the second page.
        ModeSelect.from = ModeSelect.transform.localPosition;
        ModeSelect.to = new Vector3(-1000, 0, 0);
        ModeSelect.GetComponent<UIPanel>().clipOffset = new Vector2(1000, 0);
        ModeSelect.enabled = true;
    }

    public void MainPrevScroll()
    {
        ModeSelect.ResetToBeginning();
        ModeSelect.from = ModeSelect.transform.localPosition;
        // Reverse of MainNextScroll: slides back to x = 0 and resets the clip offset to zero.
        ModeSelect.to = new Vector3(0, 0, 0);
        ModeSelect.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        ModeSelect.enabled = true;
    }

    public void FacebookLink()
    {
        // Opens the page in the Facebook app when its Android package is installed, and in the
        // browser otherwise.
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/100000000000000");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/rawplegames");
        }
        
    }

    private bool checkPackageAppIsPresent(string package)
    {
        // Uses Android JNI: it gets the current activity's PackageManager, lists installed
        // packages with flags 0, and returns true on the first exact package-name match.
        var up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        var ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        var pm = ca.Call<AndroidJavaObject>("getPackageManager");
        var installed = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        var size = installed.Call<int>("size");
        for (int i = 0; i < size; i++)
        {
            var pkg = installed.Call<AndroidJavaObject>("get", i);
            var pkgName = pkg.Get<string>("packageName");
            if (pkgName.CompareTo(package) == 0)
                return true;
        }
        return false;
    }

    public void TwitterLink()
    {
        Application.OpenURL("https://twitter.com/rawplegames");
    }

    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.BrisavioGames.ColorDash");
    }
	
	void Backbutton() {
		if (Input.GetKey(KeyCode.Escape))
		{
			if(bBackPressed == false)
			{
				bBackPressed = true;

				// With more than one panel open, the top entry's name decides the action: popups
				// close, Result goes home, and anything else steps back.
				if (loadedObjects.Count > 1)
				{
					Global.soundAudio.PlayOneShot(Global.ButtonSound, 1.0f);

					switch (loadedObjects[loadedObjects.Count - 1].name)
					{
						case "PausePopup":
							PopupClose();
							break;
						case "ExitPopup":
							PopupClose();
							break;
						case "ADRemovePopup":
							PopupClose();
							break;
						case "Result":
							Home();
							break;
						default:
							Back();
							break;
					}
				}
				else if (GameEngine.bGameStart == true)
				{
					// With only one entry during a game, a dead player moves from Revive to Result
					// or from Result home; a living player toggles the pause popup.
					if (Ball.bDead == true)
					{
						switch (loadedObjects[loadedObjects.Count - 1].name)
						{
							case "Revive":
								ResultUI();
								break;
							case "Result":
								Home();
								break;
						}
					}
					else if (loadedObjects.Contains(PausePopup))
					{
						PopupClose();
					}
					else
					{
						PausePopupUI();
					}
				}
				else
				{
					// Outside a game with at most one entry open, Escape asks whether to quit.
					ExitPopupUI();
				}
			}
		}
		else
		{
			bBackPressed = false;
		}
	}

    public void RewardType(int type)
    {
        switch (type)
        {
            // A rewarded ad pays 60 coins when ads have been removed and 30 otherwise, shows the
            // reward popup and saves the total; other types are ignored.
            case (int)Global.ADState.REWARD:
				if(PlayerData.RemoveAds)
				{
					PlayerData.Coin += 60;
					PopupUI(60);
				}else
				{
					PlayerData.Coin += 30;
					PopupUI(30);
				}

                PlayerPrefs.SetInt("Coin", PlayerData.Coin);
                break;
        }
    }

    public void ShareGame()
    {
        // Builds an Android ACTION_SEND text/plain intent with a subject and a store link, wraps
        // it in a chooser titled "Share", and starts it from Unity's current activity.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Color Dash");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Download the game on play store at \nhttps://play.google.com/store/apps/details?id=com.BrisavioGames.ColorDash");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share");
        currentActivity.Call("startActivity", chooser); 
    }

    public static void CallSocialShare(string title, string message)
    {
        // Copies the title and message into the struct and hands it by ref to the native alert
        // function.
        ConfigStruct conf = new ConfigStruct();
        conf.title = title;
        conf.message = message;
        showAlertMessage(ref conf);
    }
    
    public static void CallSocialShareAdvanced(string defaultTxt, string subject, string url, string img)
    {
        // Same approach with the share text, subject, link and image path passed to the native
        // share function.
        SocialSharingStruct conf = new SocialSharingStruct();
        conf.text = defaultTxt;
        conf.url = url;
        conf.image = img;
        conf.subject = subject;


        showSocialSharing(ref conf);
    }
    public void VisualEffectOnOff(Transform button)
    {
        // Toggles the flag, saves it as "True" or "False", and updates the label under the pressed
        // button to string 52 or 53.
        PlayerData.VisualEffect = !PlayerData.VisualEffect;
        PlayerPrefs.SetString("VisualEffect", PlayerData.VisualEffect.ToString());

        if(PlayerData.VisualEffect == true)
        {
            button.Find("txt_VisualEffect").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            button.Find("txt_VisualEffect").GetComponent<UILabel>().text = Global.Strings[1][52];
        }
        else
        {
            button.Find("txt_VisualEffect").GetComponent<UILabel>().bitmapFont = Global.Fonts[PlayerData.Font];
            button.Find("txt_VisualEffect").GetComponent<UILabel>().text = Global.Strings[1][53];
        }
    }

}
