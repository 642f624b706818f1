/*
 * Runs one round of a vertical ball game in Unity. Start resets the static pools and lists, builds
 * seven hidden goal objects and a capped set of colour-spread sprites, and reselects the previous
 * mode when a restart was requested. SelectMode then spawns the player, picks the starting colours
 * for two-colour mode, offers paid score jumps and starts a coroutine. That coroutine feeds goals
 * out of the pool one at a time, each placed above the last and appended to both the path line and
 * Obj_Data. MovingQueue, ColorSpreadPool and SetNextColor are public entry points that queue goal
 * data, recycle spreads and advance the colour pair, and LoadScene reloads the scene after a
 * delay. UpgradeInfo and PlayerData hold static tuning values and player state that the engine
 * reads throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameEngine : MonoBehaviour {

    UIManager uiManager;
    
    public enum GameMode{Color_2, Color_4};
    /// <summary>
    /// Static, so the mode chosen in one run is still set after ReloadScene; Start uses it together
    /// with UIManager.RestartGame to reselect the same mode.
    /// </summary>
    public static GameMode mode;
    
    /// <summary>
    /// Holds one ObjectQueue per goal placed by ObstaclePool, with its position and its obstacle's
    /// colour flags, in placement order.
    /// </summary>
    public static List<ObjectQueue> Obj_Data = new List<ObjectQueue>();
    public static List<ObjectQueue> Collide_data = new List<ObjectQueue>();
    /// <summary>
    /// Filled by MovingQueue, whose size limit depends on bFever.
    /// </summary>
    public static List<ObjectQueue> Obj_Queue = new List<ObjectQueue>();
    public static bool bPressed = false;

    /// <summary>
    /// Obs_Origin is the fixed pool of seven goals from CreateObstacle. Obs holds the goals
    /// currently placed, oldest first, and its last entry is the anchor for the next placement.
    /// </summary>
    public static List<GameObject> Obs_Origin = new List<GameObject>();
    public static List<GameObject> Obs = new List<GameObject>();
    
    /// <summary>
    /// Colour spreads use the same split: ColorSpread_Origin holds at most seven instances, and
    /// ColorSpread holds the visible ones, oldest first.
    /// </summary>
    public static List<GameObject> ColorSpread_Origin = new List<GameObject>();
    public static List<GameObject> ColorSpread = new List<GameObject>();

    public static List<GameObject> CircleEffect = new List<GameObject>();
    public static List<GameObject> CoinEffect = new List<GameObject>();

    public static bool bGameStart = false;
    public static bool bShowRewardAD = false;

    public static Ball Player;
    Camera cam;
    Obstacles obstacle;
    public LineRenderer path;

    public static int Score;
    public static int ChanceToDash = 5;
    
    public UILabel txt_Score;
    public UILabel txt_BestScore_2Color;
    public UILabel txt_BestScore_4Color;
    public UILabel txt_PlayCoin;
    public UILabel txt_Combo;
    public UISprite FeverTimer;

    public static float FeverMaxTime = 3f;

    public GameObject FeverColor;

    public GameObject pauseButton;

    public GameObject mainUi;
    public GameObject bg;
    
    public GameObject btn_ColorMode_2;
    public GameObject btn_ColorMode_4;
    
    /// <summary>
    /// Set to 1 by SelectMode; because it is static, the Start of the reloaded scene then fires the
    /// Idle triggers instead of Start.
    /// </summary>
    public static int nMainState = 0;
    public bool bFever;
    public bool bProtectFromFever;
    public GameObject Tuto_Panel;
    public GameObject Jump_Panel;
    public GameObject Jump_250;
    public GameObject Jump_500;
    public UIGrid Jump_Panel_Grid;
    public UILabel Jump_Panel_Text;
    public UILabel Jump_250_Text;
    public UILabel Jump_500_Text;

    /// <summary>
    /// Coin costs of the 250 and 500 score jumps; SetElevate compares PlayerData.Coin with them and
    /// Elevating deducts them.
    /// </summary>
    private int elevate_1_price = 50;
    private int elevate_2_price = 100;

    public GameObject Mode;
    public GameObject Color_2;
    public GameObject Color_4;

    public SpriteRenderer Fog;

    public static float timer;

    public static int QueueStack;
    /// <summary>
    /// Scratch value shared by SelectMode, RandomColor, SetNextColor and RandomNextColor. The
    /// recursive pickers leave their result here, and callers copy it right after each call.
    /// </summary>
    int ran;
    public static int ColorMode_Color_1;
    public static int ColorMode_Color_2;

    /// <summary>
    /// The colour pair in play and the pair after it; SetNextColor shifts Next into Prev and then
    /// picks a new Next.
    /// </summary>
    public int PrevColor_1;
    public int PrevColor_2;
    public int NextColor_1;
    public int NextColor_2;    

    public static int Coin;
    public static int ChanceToCoin;

    public GameObject UpgradePanel;

    public GameObject ScreenEffect;
    public GameObject DeadEffect;

    public TweenScale ComboParent;
    public GameObject CameraParticle;
    public Animator CameraParent;

    public GameObject LoadingPanel;
    
    public GameObject TimerUI;
    public Timer timerGuage;
    /// <summary>
    /// Makes the first SetNextColor take its previous pair from the mode's starting colours rather
    /// than from NextColor_1/2.
    /// </summary>
    bool bStartFirst = true;
    public AudioSource[] AudioComponents;

    public bool bStartTutorial;
    /// <summary>
    /// Counts goals placed by ObstaclePool and stops at 10.
    /// </summary>
    public int nTutorialStack;
    public int nTutorialPhase;

	// Use this for initialization
	void Start () 
    {
        Time.timeScale = 1f;
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        // Statics keep their values when ReloadScene loads the scene again, so they are reset here
        // before anything reads them. bGameStart is among them: the colour spreads created below
        // colour themselves on enable while it is still true from the last run.
        bGameStart = false;
        bPressed = false;
        Obj_Queue.Clear();
        Obj_Data.Clear();
        Obs_Origin.Clear();
        ColorSpread_Origin.Clear();
        Obs.Clear();
        CircleEffect.Clear();
        CoinEffect.Clear();
        ColorSpread.Clear();

        if(nMainState == 1)
        {
            uiManager.MainUI.GetComponent<Animator>().SetTrigger("Idle");
            uiManager.MainUI.transform.Find("LogoAni").GetComponent<Animator>().SetTrigger("Idle");
        }
        else
        {
            uiManager.MainUI.GetComponent<Animator>().SetTrigger("Start");
            uiManager.MainUI.transform.Find("LogoAni").GetComponent<Animator>().SetTrigger("Start");
        }
        

        // Best scores come from PlayerPrefs, defaulting to 0 on a first run, and are shown after
        // the label string.
        PlayerData.BestScore_4Color = PlayerPrefs.GetInt("BestScore_4Color", 0);
        PlayerData.BestScore_2Color = PlayerPrefs.GetInt("BestScore_2Color", 0);
        txt_BestScore_2Color.text = Global.Strings[1][27] + PlayerData.BestScore_2Color.ToString();
        txt_BestScore_4Color.text = Global.Strings[1][27] + PlayerData.BestScore_4Color.ToString();
        // Per-run counters; the timer begins at 5.
        Score = 0;
        QueueStack = 0;
        Coin = 0;
        timer = 5f;

        ColorSpreadSetting();       // 해상도 확인 및 색상 번짐 갯수 설정(1080 ~ 1440)
        // Coin chance is 3 plus one step per upgrade level, and ball 2 also adds its Abillity
        // entry, truncated by the int cast. Example: level 4 gives 7, and with an entry of 2.5
        // ball 2 gets 9.
        if(PlayerData.SelectedBall == 2)
        {
            ChanceToCoin = 3 + PlayerData.ExtraCoinChance_Level*UpgradeInfo.Interval_ExtraCoinChance + (int)UpgradeInfo.Abillity[PlayerData.SelectedBall];
        }
        else{
            ChanceToCoin = 3 + PlayerData.ExtraCoinChance_Level*UpgradeInfo.Interval_ExtraCoinChance;
        }
        cam = Camera.main;
        CreateObstacle();       // 오브젝트 생성 

        // Switching these labels and the fever timer on and straight off lets their components run
        // their first activation while leaving them hidden.
        txt_Combo.gameObject.SetActive(true);
        txt_Combo.gameObject.SetActive(false);

        FeverTimer.gameObject.SetActive(true);
        FeverTimer.gameObject.SetActive(false);
// 오브젝트 소스 들어갈 배열 생성
        AudioComponents = new AudioSource[3];
        AudioComponents[0] = GetComponent<AudioSource>();
        AudioComponents[1] = Global.soundAudio;
        AudioComponents[2] = Global.soundAudio_Goal;
// 배열에 SFX를 받아온 후 플레이어가 설정하였는지 확인 후 음소거 진행
        for(int i=0; i<AudioComponents.Length; i++)
        {
            // Every sound source is switched on or off together from the player's sound setting.
            AudioComponents[i].enabled = PlayerData.SoundOnOff;
        }

        // On a requested restart, the previous mode is reselected at once through the same path as
        // a button press. The main menu panel is then hidden, its alpha reset to 0 and its fade
        // tween re-enabled.
        if (UIManager.RestartGame)
        {
            if (mode == GameMode.Color_2)
            {
                SelectMode(btn_ColorMode_2);
                uiManager.MainScene_UI.SetActive(false);
                uiManager.MainScene_UI.GetComponent<UIPanel>().alpha = 0;
                uiManager.MainScene_UI.GetComponent<TweenAlpha>().enabled = true;
            }
            else if (mode == GameMode.Color_4)
            {
                SelectMode(btn_ColorMode_4);
                uiManager.MainScene_UI.SetActive(false);
                uiManager.MainScene_UI.GetComponent<UIPanel>().alpha = 0;
                uiManager.MainScene_UI.GetComponent<TweenAlpha>().enabled = true;
            }
        }

        // All four labels use the font chosen by PlayerData.Font.
        txt_PlayCoin.bitmapFont = Global.Fonts[PlayerData.Font];
        txt_BestScore_2Color.bitmapFont = Global.Fonts[PlayerData.Font];
        txt_BestScore_4Color.bitmapFont = Global.Fonts[PlayerData.Font];
        txt_Score.bitmapFont = Global.Fonts[PlayerData.Font];

    }//Start()------------------------------------------------------------

    public void ColorSpreadSetting() // 해상도 설정 및 색상 만들기 갯수 설정
    {
        // Resolution mode 1 allows one visible spread and mode 2 allows seven. Any other value
        // leaves ColorSpreadEA as it was, and CreateColorSpread then creates that many.
        if(PlayerData.ResolutionMode == 1) // 1080 갯수 설정
        {
            ColorSpreadEA = 1;
        }
        else if(PlayerData.ResolutionMode == 2) // 1440 갯수 설정
        {
            ColorSpreadEA = 7;
        }
        CreateColorSpread();
    }//ColorSpreadSetting()-------------------------------------------------

    public void CreateObstacle() // 오브젝트 생성
    {
        // Seven goals are made once per scene and only recycled afterwards; CreateBallAndObs
        // places exactly this many.
        for (int i =0;i <7; i++)
        {
            GameObject obj = Instantiate(Global.Goal);
            Obs_Origin.Add(obj);
            obj.SetActive(false);
        }
    }//CreatObstacle()----------------------------------------------------

    public void ObstaclePool() // 오브젝트 생성 풀링
    {
        // Takes only the first inactive goal because of the break; when all seven are active, the
        // call does nothing.
        for (int i = 0; i < Obs_Origin.Count; i++)
        {
            if (!Obs_Origin[i].activeInHierarchy)
            {
                if (nTutorialStack <= 9)
                {
                    nTutorialStack++;
                }

                // The new goal lands anywhere in x -3..3 and 6 to 8 units above the previous goal,
                // or above the player for the first one. Example: with the last goal at y 20 and
                // RanY 7, the new one sits at y 27.
                float RanX = Random.Range(-3f, 3f);
                float RanY = Random.Range(6f, 8f);//오브젝트 생성 높이 기본 6 ~ 8

                if(Obs.Count <= 0)
                    Obs_Origin[i].transform.position = new Vector3(RanX, Player.transform.position.y + RanY, 0);
                else
                    //이 구문 때문에 튜토리얼 오브젝트가 플레이 오브젝트와 한 칸 띄어서 나옴
                    Obs_Origin[i].transform.position = new Vector3(RanX, Obs[Obs.Count-1].transform.position.y + RanY, 0);

                Obs.Add(Obs_Origin[i]);
                Obs_Origin[i].SetActive(true);

                // Each placement appends one vertex at the new goal, so the line runs through the
                // goals in placement order; points are only ever added here.
                path.positionCount++;
                path.SetPosition(path.positionCount-1, Obs[Obs.Count-1].transform.position);
                path.sortingOrder = 11;


                //오브젝트 풀링, 색상정보 불러오기
                obstacle = Obs_Origin[i].GetComponent<Goal>().Obstacle_1.GetComponent<ObstacleParents>().Obs.GetComponent<Obstacles>();
                // Colour flags are read from the goal's obstacle at placement time, so this entry
                // records the goal's colours as they are at that moment.
                ObjectQueue data = new ObjectQueue(Obs_Origin[i].transform.position, obstacle.isCyan, obstacle.isMagenta, obstacle.isYellow, obstacle.isBlack, obstacle.isDoubleColor);
                Obj_Data.Add(data);
                break;
            }
        }
    }//ObstaclePool()-----------------------------------------------------

    /// <summary>
    /// How many spreads may be visible at once; set by ColorSpreadSetting.
    /// </summary>
    public int ColorSpreadEA;
    public void CreateColorSpread(){ // 색상 번짐 오브젝트 생성 풀링
        for (int i =0;i < ColorSpreadEA; i++)
        {
            // The pool never grows past seven, even if ColorSpreadEA is larger or this method runs
            // again.
            if(ColorSpread_Origin.Count < 7) // 씬에 생성되어있는 숫자 정해
            {
                GameObject obj = Instantiate(Global.ColorSpread);
                ColorSpread_Origin.Add(obj);
                obj.SetActive(false);
            }
        }
    }//CreateColorSpread()------------------------------------------------

    public void ColorSpreadPool() // 색상 번짐 오브젝트 풀링
    {
        // Once the live count reaches ColorSpreadEA, the oldest spread is hidden and dropped from
        // the front of the list, so the new one can take its place.
        if (ColorSpread.Count > 0 && ColorSpread.Count >= ColorSpreadEA)
        {
            ColorSpread[0].SetActive(false);
            ColorSpread.RemoveAt(0);
        }
        // If every pooled spread is already active, none is added on this call.
        for (int i = 0; i < ColorSpread_Origin.Count; i++)
        {
            if (!ColorSpread_Origin[i].activeInHierarchy)
            {
                // Each new spread appears at the oldest placed goal, Obs[0], so Obs must not be
                // empty here.
                ColorSpread_Origin[i].transform.position = Obs[0].transform.position;

                ColorSpread.Add(ColorSpread_Origin[i]);
                ColorSpread_Origin[i].SetActive(true);
                break;
            }
        }

        // Sorting order equals list index, so newer spreads draw above older ones; after the
        // oldest is removed, every index shifts down by one.
        for(int i = 0; i < ColorSpread.Count; i++)
        {
            ColorSpread[i].GetComponent<SpriteRenderer>().sortingOrder = i;
        }
        
    }//ColorSpreadPool()--------------------------------------------------

    public void LoadScene()
    {
        StartCoroutine(ReloadScene());
    }

    IEnumerator ReloadScene()
    {
        // The three-second wait runs before the reload, and the new scene's Start then resets the
        // statics.
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// Outside fever the queue can hold as many entries as there are placed goals; in fever it
    /// stops at 4. When full, the data is dropped without notice, so QueueStack counts only
    /// accepted entries. The same data can be added more than once.
    /// </summary>
    public void MovingQueue(ObjectQueue data)
    {
        if (!bFever)
        {
            if ( Obj_Queue.Count < Obs.Count)
            {
                Obj_Queue.Add(data);
                QueueStack++;
            }
        }
        else if (bFever)
        {
            if( Obj_Queue.Count < 4)
            {
                Obj_Queue.Add(data);
                QueueStack++;
            }
        }
    }//MovingQueue()------------------------------------------------------

    public void SelectMode(GameObject button) // 모드 선택
    {
        // Disabling the button stops a second press from starting another run.
        button.GetComponent<UIButton>().enabled = false;
        nMainState = 1;
        switch (button.name)
        {
            case "btn_2Color":
                // Two-colour mode shows the tutorial until the best two-colour score reaches 200;
                // four-colour mode never shows it.
                if (PlayerData.BestScore_2Color >= 200)
                {
                    bStartTutorial = false;
                }
                else
                {
                    bStartTutorial = true;
                }
                Color_2.SetActive(true);
                // 색상 랜덤            
                mode = GameMode.Color_2;
                // The first colour is any of 0..3. RandomColor then rerolls ran until it differs
                // from the first and the pair is not 0 with 3. Example: a first colour of 0 leaves
                // 1 or 2 as the second.
                ran = Random.Range(0, 4);
                ColorMode_Color_1 = ran;
                RandomColor();
                ColorMode_Color_2 = ran;
                // Must run after both starting colours are set, since the first call copies them
                // into PrevColor_1/2.
                SetNextColor();
                break;
            case "btn_4Color":
                bStartTutorial = false;
                Color_4.SetActive(true);
                mode = GameMode.Color_4;
                break;
        }
        Global.soundAudio.PlayOneShot(Global.StartSound,0.5f);
        Global.soundAudio.PlayOneShot(Global.StartVoice, 0.5f);
        uiManager.MainScene_UI.GetComponent<TweenAlpha>().enabled = true;

        // Removes the last entry of UIManager.loadedObjects, so that list must hold at least one
        // item here.
        UIManager.loadedObjects.RemoveAt(UIManager.loadedObjects.Count - 1);

        txt_PlayCoin.transform.parent.gameObject.SetActive(true);
        txt_Score.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(true);

        TimerUI.SetActive(true);
        txt_BestScore_2Color.gameObject.SetActive(false);
        txt_BestScore_4Color.gameObject.SetActive(false);

        CameraParticle.SetActive(true);
        
        GameObject player = Instantiate(Global.Player);
        // The player spawns at y -4, and the first goal is placed relative to it.
        player.transform.position = new Vector3(0, -4, 0);
        Player = player.GetComponent<Ball>();

        bGameStart = true; // 게임 시작

        SetElevate(); // 점프버튼 확인

        StartCoroutine(CreateBallAndObs());
    }//SelectMode()-------------------------------------------------------
    /// <summary>
    /// Goals appear one every 0.1 seconds after the player, seven calls in all, which fills the
    /// whole seven-goal pool.
    /// </summary>
    IEnumerator CreateBallAndObs()
    {
        yield return new WaitForSeconds(0.1f);
        Player.gameObject.SetActive(true);
        
        for (int i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(0.1f);
            ObstaclePool();
        }
    }

    /// <summary>
    /// Rerolls by recursion until ran differs from ColorMode_Color_1 and the pair is not 0 with 3.
    /// The return value is always true; the actual result is left in ran.
    /// </summary>
    bool RandomColor() // 랜덤 색상
    {
        ran = Random.Range(0,4);
        if (ColorMode_Color_1 == ran)
        {
            return RandomColor();
        }
        else if(ColorMode_Color_1 == 0)
        {
            if(ran == 3)
                return RandomColor();
        }
        else if (ColorMode_Color_1 == 3)
        {
            if (ran == 0)
                return RandomColor();
        }
        return true;
    }

    /// <summary>
    /// The new pair uses no colour from the previous pair, and its two colours differ. Example: a
    /// previous pair of 1 and 2 leaves only 0 and 3, so the next pair is those two in random order.
    /// </summary>
    public void SetNextColor() // 다음 색상을 정하는 메소드
    {
        if (bStartFirst) // first except
        {
            bStartFirst = false;
            PrevColor_1 = ColorMode_Color_1;
            PrevColor_2 = ColorMode_Color_2;
        }
        else
        {
            PrevColor_1 = NextColor_1;
            PrevColor_2 = NextColor_2;
        }
        ran = Random.Range(0, 4);
        RandomNextColor(0);
        NextColor_1 = ran;
        RandomNextColor(1);
        NextColor_2 = ran;
    }
    /// <summary>
    /// Picker 0 avoids both previous colours, and picker 1 also avoids NextColor_1, so NextColor_1
    /// must be set before it runs. Each rejected draw recurses with a fresh one.
    /// </summary>
    bool RandomNextColor(int num)
    {
        if (num == 0)
        {
            ran = Random.Range(0, 4);
            if (ran == PrevColor_1 || ran == PrevColor_2)
            {
                return RandomNextColor(num);
            }
        }
        else if (num == 1)
        {
            ran = Random.Range(0, 4);
            if (ran == PrevColor_1 || ran == PrevColor_2 || ran == NextColor_1)
            {
                return RandomNextColor(num);
            }
        }
        return true;
    }

    public void SetElevate()
    {
        Jump_Panel_Text.bitmapFont = Global.Fonts[PlayerData.Font];
        Jump_250_Text.bitmapFont = Global.Fonts[PlayerData.Font];
        Jump_500_Text.bitmapFont = Global.Fonts[PlayerData.Font];

        Jump_Panel_Text.text = Global.Strings[1][55];
        Jump_250_Text.text = Global.Strings[1][56];
        Jump_500_Text.text = Global.Strings[1][57];
        
        // Both modes apply the same rule to their own best score. At 1000 or more, 100 coins
        // offers both jumps and 50 coins only the 250 jump; from 500 to 999, 50 coins offers the
        // 250 jump. Otherwise the tutorial panel is shown instead. Example: best 1200 with 70
        // coins shows only Jump_250.
        if (mode == GameMode.Color_2)
        {
            if(PlayerData.BestScore_2Color >= 1000)
            {
                if (PlayerData.Coin >= elevate_2_price)
                {
                    Jump_Panel.SetActive(true);
                    Jump_250.SetActive(true);
                    Jump_500.SetActive(true);
                    Jump_Panel_Grid.enabled = true;
                }
                else if (PlayerData.Coin >= elevate_1_price)
                {
                    Jump_Panel.SetActive(true);
                    Jump_250.SetActive(true);
                    Jump_500.SetActive(false);
                    Jump_Panel_Grid.enabled = true;
                }
                else
                {
                    Tuto_Panel.SetActive(true);
                }
            }
            else if(500 <= PlayerData.BestScore_2Color)
            {
                if (PlayerData.Coin >= elevate_1_price)
                {
                    Jump_Panel.SetActive(true);
                    Jump_250.SetActive(true);
                    Jump_500.SetActive(false);
                    Jump_Panel_Grid.enabled = true;
                }
                else
                {
                    Tuto_Panel.SetActive(true);
                }
            }
            else
            {
                Tuto_Panel.SetActive(true);
            }
        }
        else if(mode == GameMode.Color_4)
        {
            if (1000 <= PlayerData.BestScore_4Color)
            {
                if (PlayerData.Coin >= elevate_2_price)
                {
                    Jump_Panel.SetActive(true);
                    Jump_250.SetActive(true);
                    Jump_500.SetActive(true);
                    Jump_Panel_Grid.enabled = true;
                }
                else if (PlayerData.Coin >= elevate_1_price)
                {
                    Jump_Panel.SetActive(true);
                    Jump_250.SetActive(true);
                    Jump_500.SetActive(false);
                    Jump_Panel_Grid.enabled = true;
                }
                else
                {
                    Tuto_Panel.SetActive(true);
                }
            }
            else if (500 <= PlayerData.BestScore_4Color)
            {
                if (PlayerData.Coin >= elevate_1_price)
                {
                    Jump_Panel.SetActive(true);
                    Jump_250.SetActive(true);
                    Jump_500.SetActive(false);
                    Jump_Panel_Grid.enabled = true;
                }
                else
                {
                    Tuto_Panel.SetActive(true);
                }
            }
            else
            {
                Tuto_Panel.SetActive(true);
            }
        }
    }
    public void Elevating(GameObject button)
    {
        // The button name picks the jump: its price is taken from the coins and saved at once,
        // then Score and Timer.playTime are set to 250/80 or 500/160. Any other name only hides
        // the panel and redraws the score.
        switch (button.name)
        {
            case "GoTo250":
                PlayerData.Coin -= elevate_1_price;
                PlayerPrefs.SetInt("Coin", PlayerData.Coin);
                Score = 250;
                Timer.playTime = 80;
                break;
            case "GoTo500":
                PlayerData.Coin -= elevate_2_price;
                PlayerPrefs.SetInt("Coin", PlayerData.Coin);
                Score = 500;
                Timer.playTime = 160;
                break;
        }
        Jump_Panel.SetActive(false);
        txt_Score.text = Score.ToString();
    }
}
/// <summary>
/// Static upgrade table in which each Interval value is the gain per upgrade level and each Price
/// is a coin cost. Abillity is indexed by PlayerData.SelectedBall in GameEngine.Start, so it needs
/// an entry for ball 2 before a run with that ball.
/// </summary>
public class UpgradeInfo
{

    public static float Interval_ExtraFeverTime =   0.1f; // 틱 마다 0.1초 추가

    public static float Interval_ExtraTime      =   0.2f; // 틱 마다 0.2초 추가

    public static float Interval_ExtraGetTime   =   0.1f; // 틱 마다 0.1초 추가 획득

    public static float Interval_ReduceTimeSpeed =  0.02f; // 틱 마다 0.02초 감소

    public static int Interval_ExtraCoinChance  =   1; // 틱 마다 +1%

    public static float[] Abillity;

    public static int[] BallPrice;

    public static int Price_ExtraFeverTime      =   25; 

    public static int Price_ExtraTime           =   20;

    public static int Price_ExtraGetTime        =   20;

    public static int Price_ReduceTimeSpeed     =   25;

    public static int Price_ExtraCoinChance     =   30;

}

/// <summary>
/// Static player state shared across scenes. GameEngine reads coins, upgrade levels, ball, sound,
/// resolution and font from here, loads the best scores from PlayerPrefs, and writes Coin back
/// after a jump.
/// </summary>
public class PlayerData
{

    public static int Coin;

    public static int ExtraFeverTime_Level;

    public static int ExtraTime_Level;

    public static int ExtraGetTime_Level;

    public static int ReduceTimeSpeed_Level;

    public static int ExtraCoinChance_Level;

    public static bool[] OwnedBalls;

    /// <summary>
    /// Index into UpgradeInfo.Abillity; ball 2 adds its entry to the coin chance.
    /// </summary>
    public static int   SelectedBall;

    public static bool  SoundOnOff;

    /// <summary>
    /// Values 1 and 2 select the spread count in ColorSpreadSetting.
    /// </summary>
    public static int ResolutionMode;

    public static int BestScore_2Color;

    public static int BestScore_4Color;
    
    // GET_SKINS
    public static bool StellarFoxDown;

    public static bool FacebookLike;

    public static bool FeverBonusBall;

    public static bool CoinPartyBall;

    public static bool TrinityBall;

    public static bool RemoveAds;

    public static bool ShareGame;

    public static bool VisualEffect;

    public static int Language;

    /// <summary>
    /// Index into Global.Fonts, used for every score and jump label.
    /// </summary>
    public static int Font;
}
