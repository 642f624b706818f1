// Stand-in for the Unity scenes and prefab assets that this repository does not hold (the preload
// scene, GameScene, the prefabs under Resources/Prefabs) and for the blank placeholder art and
// sounds the scripts load. A compact table of the objects, components, inspector links and button
// wiring that the scripts look up; it is not a copy of a Unity scene.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public static class GameScene
{
    static readonly string[] Sounds = { "StartGame", "ColorDashVoice", "Dead", "RubberStick", "GetCoin", "ComboStartEffect",
        "ComboEffect", "Woosh", "LogoIntro", "Button_Default", "Button_Negative", "Button_Positive", "BGM" };
    static readonly string[] Colors = { "Button_Cyan", "Button_Magenta", "Button_Yellow", "Button_Black" };

    public static void Register()
    {
        Runtime.Scenes["PreLoad"] = PreLoadScene;
        Runtime.Scenes["GameScene"] = MainScene;
        // Each sound, sprite and font asset here is a bare object that carries only its name, with
        // no audio, image or glyph data, unlike the clips, sprites and fonts that Unity loads from
        // the project's Resources folder.
        foreach (string sound in Sounds)
            Resources.Assets["Audio/" + sound] = () => new AudioClip { name = sound };
        foreach (string art in new[] { "Obstacles/Obstacle_Cirlce", "Obstacles/Obstacle_Spike", "SpreadShape/CircleSpread", "SpreadShape/SpikeSpread" })
            Resources.Assets[art] = () => new Sprite { name = art };
        foreach (string font in new[] { "Fonts/NotoSansKR", "Fonts/DolceVita" })
            Resources.Assets[font] = () => new UIFont { name = font };
        Prefab("Goal", Goal);
        Prefab("Obstacle", () => Obstacle("Obstacle", null, false));
        for (int i = 0; i < 10; i++)
        {
            int n = i;
            Prefab("Ball_" + n, () => Ball(n));
        }
        Prefab("ColorSpread", () => { GameObject go = Obj("ColorSpread"); Add<SpriteRenderer>(go); Add<ColorSpread>(go); return go; });
        Prefab("GetCoinParticle", () => { GameObject go = Particle("GetCoinParticle", null); Add<EffectDestroy>(go); return go; });
        Prefab("Circle_Effect", () => { GameObject go = Obj("Circle_Effect"); Add<SpriteRenderer>(go); Add<EffectDestroy>(go); return go; });
        Prefab("DeadParticle", DeadParticle);
    }

    static void Prefab(string name, Func<GameObject> make) { Resources.Assets["Prefabs/" + name] = () => Runtime.Asset(make); }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            go.layer = parent.layer;
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

    static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
    {
        UILabel label = Add<UILabel>(Obj(name, parent, active));
        label.text = text;
        return label;
    }

    static GameObject Button(string name, GameObject parent, Action click, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, true, x, y);
        Add<UISprite>(go);
        Add<UIButton>(go).onClick = click;
        Add<ButtonSound>(go).sound = Resources.Load<AudioClip>("Audio/Button_Default");
        return go;
    }

    /// <summary>A screen or popup: a panel that fades by its TweenAlpha.</summary>
    static GameObject Panel(string name, GameObject parent, bool active, float from = 0f, float to = 1f, bool playing = false)
    {
        GameObject go = Obj(name, parent, active);
        Add<UIPanel>(go);
        TweenAlpha fade = Add<TweenAlpha>(go);
        fade.from = from;
        fade.to = to;
        fade.duration = 0.3f;
        fade.enabled = playing;
        return go;
    }

    static GameObject Particle(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        Add<ParticleSystem>(go);
        Add<ParticleController>(go);
        return go;
    }

    static GameObject Obstacle(string name, GameObject parent, bool doubleColor)
    {
        GameObject go = Obj(name, parent);
        go.layer = 9;
        Add<SpriteRenderer>(go);
        Add<CircleCollider2D>(go).radius = 1.2f;
        Obstacles obstacles = Add<Obstacles>(go);
        obstacles.isDoubleColor = doubleColor;
        if (doubleColor)
        {
            obstacles.spr_half_1 = Add<SpriteRenderer>(Obj("Half_1", go));
            obstacles.spr_half_2 = Add<SpriteRenderer>(Obj("Half_2", go));
        }
        return go;
    }

    static GameObject Goal()
    {
        GameObject root = Obj("Goal");
        Goal goal = Add<Goal>(root);
        goal.Goal_Img = Obj("Goal_Img", root);
        Add<SpriteRenderer>(goal.Goal_Img);
        goal.Coin = Obj("Coin", root, false);
        goal.Dash = Obj("Dash", root, false);
        goal.Obstacle_1 = Obj("Obstacle_1", root);
        Add<Animator>(goal.Obstacle_1);
        ObstacleParents parents = Add<ObstacleParents>(goal.Obstacle_1);
        parents.Obs = Obstacle("Obs", goal.Obstacle_1, false);
        parents.DoubleColor = Obstacle("DoubleColor", goal.Obstacle_1, true);
        parents.DoubleColor.SetActive(false);
        return root;
    }

    /// <summary>Inactive, as CreateBallAndObs shows it 0.1 s after it is placed. Ball 7 carries the three Trinity parts.</summary>
    static GameObject Ball(int n)
    {
        GameObject root = Obj("Ball_" + n, null, false);
        Add<Animator>(root);
        Add<CircleCollider2D>(root).radius = 0.3f;
        Ball ball = Add<Ball>(root);
        Add<SpriteRenderer>(Obj("Ball", root));
        GameObject trail = Obj("Trail", root);
        Add<TrailRenderer>(trail);
        Add<TrailLayer>(trail);
        ball.TrinityBall = new Transform[0];
        if (n == 7)
        {
            ball.TrinityRot = Obj("TrinityRot", root).transform;
            ball.TrinityBall = new[] { Obj("Trinity_0", ball.TrinityRot.gameObject, true, 0, 0.35f).transform,
                Obj("Trinity_1", ball.TrinityRot.gameObject, true, -0.3f, -0.15f).transform, Obj("Trinity_2", ball.TrinityRot.gameObject, true, 0.3f, -0.15f).transform };
        }
        return root;
    }

    /// <summary>The death animation plays when the particle appears and calls DeadType.AnimationEnd as it ends.</summary>
    static GameObject DeadParticle()
    {
        GameObject go = Particle("DeadParticle", null);
        Animator anim = Add<Animator>(go);
        // Unity's Animator has no AddClip method or DefaultState property: its states, clip
        // lengths and animation events come from an Animator Controller asset. Here the "Dead"
        // clip is one second long and names AnimationEnd as its event, and it is set as the state
        // that plays first.
        anim.AddClip("Dead", 1f, "AnimationEnd");
        anim.DefaultState = "Dead";
        Add<DeadType>(go);
        Add<StopBGM>(go);
        return go;
    }

    static void PreLoadScene()
    {
        Add<AudioSource>(Obj("SoundManager"));
        Add<AudioSource>(Obj("ArriveSound"));
        AudioSource fever = Add<AudioSource>(Obj("FeverSound"));
        fever.clip = Resources.Load<AudioClip>("Audio/ComboEffect");
        fever.loop = true;
        fever.playOnAwake = true;
        fever.enabled = false;
        GameObject global = Obj("Global");
        Add<Global>(global);
        Add<ThirdParty_AD>(global);
        Add<UnityIAP>(global);
        Add<ThirdParty_GPS>(global);
        Add<PreLoad>(Obj("PreLoad"));
    }

    static void MainScene()
    {
        // Created first, so that they start first: ColorManager, then GameEngine, then UIManager.
        Add<ColorManager>(Obj("ColorManager"));
        GameObject engineObject = Obj("GameEngine");
        AudioSource bgm = Add<AudioSource>(engineObject);
        bgm.clip = Resources.Load<AudioClip>("Audio/BGM");
        bgm.loop = true;
        GameEngine engine = Add<GameEngine>(engineObject);
        Add<BGMControl>(engineObject);
        UIManager ui = Add<UIManager>(Obj("UIManager"));
        StringManager strings = Add<StringManager>(Obj("StringManager"));

        GameObject cameraParent = Obj("CameraParent");
        engine.CameraParent = Add<Animator>(cameraParent);
        GameObject cam = Obj("Main Camera", cameraParent, true, 0, -10.5f);
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        engine.CameraParticle = Particle("CameraParticle", cam);
        engine.CameraParticle.SetActive(false);
        engine.FeverColor = Obj("FeverColor", cam, false);
        Add<SpriteRenderer>(engine.FeverColor);
        Add<FeverColor>(engine.FeverColor);
        engine.DeadEffect = Obj("DeadEffect", cam, false);
        engine.Fog = Add<SpriteRenderer>(Obj("Fog", null, false));
        engine.path = Add<LineRenderer>(Obj("Path"));

        GameObject root = Obj("UI Root");
        root.layer = 5;
        ui.MainScene_UI = Panel("MainScene_UI", root, true, 1f, 0f);

        // Main menu
        ui.MainUI = Panel("MainUI", ui.MainScene_UI, true);
        Add<Animator>(ui.MainUI);
        Add<Animator>(Obj("LogoAni", ui.MainUI));
        GameObject modes = Obj("ModeSelect", ui.MainUI);
        Add<UIPanel>(modes);
        ui.ModeSelect = Add<TweenPosition>(modes);
        ui.ModeSelect.enabled = false;
        engine.btn_ColorMode_2 = Button("btn_2Color", modes, () => engine.SelectMode(engine.btn_ColorMode_2));
        engine.btn_ColorMode_4 = Button("btn_4Color", modes, () => engine.SelectMode(engine.btn_ColorMode_4), 1000);
        Button("btn_NextMode", ui.MainUI, ui.MainNextScroll);
        Button("btn_PrevMode", ui.MainUI, ui.MainPrevScroll);
        engine.txt_BestScore_2Color = Label("txt_BestScore_2Color", ui.MainUI);
        engine.txt_BestScore_4Color = Label("txt_BestScore_4Color", ui.MainUI);
        Add<CoinUpdate>(Label("txt_Coin", ui.MainUI).gameObject);
        GameObject menu = Obj("MenuButtons", ui.MainUI, true, 0, -600);
        Add<CheckADPurc>(menu);
        GameObject player = Button("Menu_Player", menu, ui.BuyBallsUI);
        Add<Alarm>(player).Image_Alarm = Obj("Image_Alarm", player, false);
        GameObject upgrade = Button("Menu_Upgrade", menu, ui.UpgradeUI);
        Add<Alarm>(upgrade).Image_Alarm = Obj("Image_Alarm", upgrade, false);
        Button("Menu_Settings", menu, ui.SettingsUI);
        Button("Menu_Leaderboard", menu, ui.ShowLeaderBoard);
        Button("Menu_Achievement", menu, ui.ShowAchivement);
        Button("Menu_RemoveAD", menu, ui.RemoveAD);
        Button("btn_Facebook", menu, ui.FacebookLink);
        Button("btn_Twitter", menu, ui.TwitterLink);
        Button("btn_RateUs", menu, ui.RateUs);
        Button("btn_ShareGame", menu, ui.ShareGame);
        GameObject freeCoin = Button("btn_FreeCoin", ui.MainUI, ui.ShowRewardAD);
        Add<ADCoin>(Label("txt_ADCoin", freeCoin).gameObject);
        GameObject promotions = Obj("NativeAdsPosition", ui.MainUI);
        NativeAdManager ads = Add<NativeAdManager>(promotions);
        Func<string, GameObject> promotion = name =>
        {
            GameObject panel = Obj(name, promotions);
            Label("txt_Title", panel);
            Label("txt_Descript", panel);
            Label("txt_Button", Button("Button", panel, ads.ButtonInteraction));
            return panel;
        };
        ads.DownloadStellarFoxGetCoin = promotion("DownloadGetCoin");
        ads.FacebookLikeGetCoin = promotion("FacebookLikeGetCoin");
        ads.GetSpecialBall = promotion("GetSpecialBall");
        ads.RateUs = promotion("RateUs");
        ads.RemoveAds = promotion("RemoveAds");
        ads.ShareGame = promotion("ShareGame");

        // Ball shop: the list slides under PlayerUI; the ball over it is the one shown.
        ui.BuyBall = Panel("BuyBall", ui.MainScene_UI, false);
        UILabel shopTitle = Label("txt_ShopTitle", ui.BuyBall);
        GameObject list = Obj("BallList", ui.BuyBall);
        ui.Balls = new BallInfo[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject item = Obj("ShopBall_" + i, list, true, i * 200, 0);
            ui.Balls[i] = Add<BallInfo>(item);
            ui.Balls[i].BallNum = i;
            ui.Balls[i].BallImage = Add<UISprite>(item);
            Add<CircleCollider2D>(item).radius = 50f;
        }
        Add<CircleCollider2D>(Obj("PlayerUI", ui.BuyBall)).radius = 10f;
        ui.Shop_BallName = Label("txt_BallName", ui.BuyBall);
        ui.Shop_BallNum = Label("txt_BallNum", ui.BuyBall);
        ui.Shop_Description = Label("txt_BallDescription", ui.BuyBall);
        ui.Shop_Buy = Button("btn_Buy", ui.BuyBall, ui.BallBuy).GetComponent<UIButton>();
        Label("Price", ui.Shop_Buy.gameObject);
        ui.Shop_InAppBuy = Button("btn_InAppBuy", ui.BuyBall, ui.Buy_IAP_Ball).GetComponent<UIButton>();
        Label("Price", ui.Shop_InAppBuy.gameObject);
        ui.Shop_Select = Button("btn_Select", ui.BuyBall, ui.SelectBall).GetComponent<UIButton>();
        ui.Shop_Selected = Label("Selected", ui.BuyBall, "Selected").gameObject;
        ui.Prev_Arrow = Button("btn_PrevBall", ui.BuyBall, () => list.transform.localPosition += new Vector3(200, 0, 0));
        ui.Next_Arrow = Button("btn_NextBall", ui.BuyBall, () => list.transform.localPosition -= new Vector3(200, 0, 0));
        GameObject shopCoin = Button("btn_FreeCoin_Shop", ui.BuyBall, ui.ShowRewardAD);
        Add<ADCoin>(Label("txt_ADCoin_Shop", shopCoin).gameObject);
        ui.ADButtons = new[] { freeCoin, shopCoin };
        Add<CoinUpdate>(Label("txt_ShopCoin", ui.BuyBall).gameObject);
        Button("btn_Back_Shop", ui.BuyBall, ui.Back);

        ui.Upgrade = Panel("Upgrade", ui.MainScene_UI, false);
        UILabel upgradeTitle = Label("txt_UpgradeTitle", ui.Upgrade);
        Button("btn_Back_Upgrade", ui.Upgrade, ui.Back);

        // Settings: each entry slides in from x = -800.
        ui.Settings = Panel("Settings", ui.MainScene_UI, false);
        UILabel settingsTitle = Label("txt_SettingsTitle", ui.Settings);
        GameObject sound = Button("btn_Sound", ui.Settings, null, 0, -100);
        sound.GetComponent<UIButton>().onClick = () => ui.SoundSetting(sound.transform);
        Label("txt_SoundStatus", sound);
        GameObject effects = Button("btn_VisualEffect", ui.Settings, null, 0, -200);
        effects.GetComponent<UIButton>().onClick = () => ui.VisualEffectOnOff(effects.transform);
        Label("txt_VisualEffect", effects);
        GameObject resolution = Button("btn_Resolution", ui.Settings, null, 0, -300);
        UILabel resolutionText = Label("txt_Resolution", resolution);
        resolution.GetComponent<UIButton>().onClick = () => ui.ResolutionSetting(resolutionText);
        GameObject[] entries = { sound, effects, resolution, Button("btn_Language", ui.Settings, ui.LanguageUI, 0, -400),
            Button("btn_Credit", ui.Settings, ui.CreditUI, 0, -500), Button("btn_Restore", ui.Settings, ui.RestorePurchase, 0, -600) };
        ui.Setting_Menu = Array.ConvertAll(entries, e => { TweenPosition slide = Add<TweenPosition>(e); slide.enabled = false; return slide; });
        Button("btn_Back_Settings", ui.Settings, ui.Back);
        ui.Language = Panel("Language", ui.MainScene_UI, false);
        Button("btn_Back_Language", ui.Language, ui.Back);
        ui.Credit = Panel("Credit", ui.MainScene_UI, false);
        UILabel creditTitle = Label("txt_CreditTitle", ui.Credit);
        Button("btn_Back_Credit", ui.Credit, ui.Back);

        // After a run
        ui.GameoverPanel = Panel("GameoverPanel", ui.MainScene_UI, false, 0f, 1f, true);
        UILabel gameOverTitle = Label("txt_GameOverTitle", ui.GameoverPanel);
        ui.GameOver_Panel_Mode_Text = Label("txt_GameOverMode", ui.GameoverPanel);
        ui.GameOVer_Score = Label("txt_GameOverScore", ui.GameoverPanel);
        ui.GameOver_BestScore = Label("txt_GameOverBest", ui.GameoverPanel);
        ui.ResultCoin = Label("txt_ResultCoin", ui.GameoverPanel);
        ui.DeadReason_Thorn = Obj("DeadReason_Thorn", ui.GameoverPanel, false);
        ui.DeadReason_Thorn_Text = Label("txt_DeadReason_Thorn", ui.DeadReason_Thorn);
        ui.DeadReason_Time = Obj("DeadReason_Time", ui.GameoverPanel, false);
        ui.DeadReason_Time_Text = Label("txt_DeadReason_Time", ui.DeadReason_Time);
        ui.Revive = Panel("Revive", ui.MainScene_UI, false);
        Add<Animator>(ui.Revive);
        UILabel reviveTitle = Label("txt_ReviveTitle", ui.Revive);
        ui.AD_ReviveButton = Button("btn_ReviveAD", ui.Revive, ui.ReviveAD);
        ui.Coin_ReviveButton = Button("btn_ReviveCoin", ui.Revive, ui.ReviveCoin);
        ui.Coin_Revive = Label("txt_RevivePrice", ui.Coin_ReviveButton, "30");
        Button("btn_NoThanks", ui.Revive, ui.ResultUI);
        ui.Result = Panel("Result", ui.MainScene_UI, false);
        Add<Animator>(ui.Result);
        Add<UITransitionManager>(ui.Result).anim = ui.Result.GetComponent<Animator>();
        Button("btn_Restart", ui.Result, ui.Restart);
        Button("btn_Home", ui.Result, ui.Home);
        Button("btn_ResultShop", ui.Result, ui.BuyBallsUI);
        GameObject share = Button("btn_ResultShare", ui.Result, null);
        share.GetComponent<UIButton>().onClick = Add<Share>(share).ButtonShare;
        Button("btn_ResultLeaderboard", ui.Result, ui.ShowLeaderBoard);

        // Popups sit above both the menu and the game.
        ui.Popup = Panel("Popup", root, false);
        ui.PopupLabel = Label("txt_Popup", ui.Popup);
        Button("btn_PopupClose", ui.Popup, ui.PopupClose);
        ui.PausePopup = Panel("PausePopup", root, false);
        UILabel pauseTitle = Label("txt_PauseTitle", ui.PausePopup);
        Button("btn_Resume", ui.PausePopup, ui.PopupClose);
        ui.ExitPopup = Panel("ExitPopup", root, false);
        UILabel exitQuestion = Label("txt_ExitQuestion", ui.ExitPopup);
        Button("btn_ExitYes", ui.ExitPopup, ui.ExitGame);
        Button("btn_ExitNo", ui.ExitPopup, ui.PopupClose);
        ui.ADRemovePopup = Panel("ADRemovePopup", root, false);
        UILabel removeTitle = Label("txt_RemoveADTitle", ui.ADRemovePopup);
        ui.AD_Remove_Descript = Label("txt_RemoveADDescript", ui.ADRemovePopup);
        ui.ADRemove_Button = Button("btn_BuyRemoveAD", ui.ADRemovePopup, ui.Buy_RemoveAD).GetComponent<UIButton>();
        ui.ADRemove_Price = Label("txt_RemoveADPrice", ui.ADRemove_Button.gameObject);
        Button("btn_RestorePurchase", ui.ADRemovePopup, ui.RestorePurchase);
        Button("btn_ADRemoveClose", ui.ADRemovePopup, ui.PopupClose);
        ui.FadeBlack = Obj("FadeBlack", root, false);
        Add<UISprite>(ui.FadeBlack).color = new Color(0, 0, 0, 0);

        // In game
        ui.InGame_UI = Obj("InGame_UI", root);
        Add<UIPanel>(ui.InGame_UI);
        engine.txt_Score = Label("txt_Score", ui.InGame_UI, "0", false);
        engine.txt_PlayCoin = Label("txt_PlayCoin", Obj("PlayCoin", ui.InGame_UI, false), "0");
        engine.pauseButton = Button("btn_Pause", ui.InGame_UI, ui.PausePopupUI);
        engine.pauseButton.SetActive(false);
        engine.TimerUI = Obj("TimerUI", ui.InGame_UI, false);
        GameObject gauge = Obj("Gauge", engine.TimerUI);
        Add<UISprite>(gauge);
        engine.timerGuage = Add<Timer>(gauge);
        engine.timerGuage.ColorWhite = Add<UISprite>(Obj("ColorWhite", engine.TimerUI));
        TweenAlpha flash = Add<TweenAlpha>(engine.timerGuage.ColorWhite.gameObject);
        flash.from = 1f;
        flash.to = 0f;
        flash.enabled = false;
        engine.Color_2 = ColorButtonGroup("Color_2", ui.InGame_UI);
        engine.Color_4 = ColorButtonGroup("Color_4", ui.InGame_UI);
        GameObject combo = Obj("ComboParent", ui.InGame_UI);
        engine.ComboParent = Add<TweenScale>(combo);
        engine.ComboParent.enabled = false;
        engine.txt_Combo = Label("txt_Combo", combo);
        TweenScale pulse = Add<TweenScale>(engine.txt_Combo.gameObject);
        pulse.from = new Vector3(1.2f, 1.2f, 1.2f);
        pulse.enabled = false;
        engine.FeverTimer = Add<UISprite>(Obj("FeverTimer", ui.InGame_UI));
        engine.Tuto_Panel = Panel("Tuto_Panel", ui.InGame_UI, false);
        UILabel tutorial = Label("txt_Tutorial", engine.Tuto_Panel);
        engine.Jump_Panel = Obj("Jump_Panel", ui.InGame_UI, false);
        engine.Jump_Panel_Text = Label("txt_JumpTitle", engine.Jump_Panel);
        GameObject grid = Obj("Grid", engine.Jump_Panel);
        engine.Jump_Panel_Grid = Add<UIGrid>(grid);
        engine.Jump_Panel_Grid.enabled = false;
        engine.Jump_250 = Button("GoTo250", grid, () => engine.Elevating(engine.Jump_250));
        engine.Jump_250_Text = Label("txt_Jump250", engine.Jump_250);
        engine.Jump_500 = Button("GoTo500", grid, () => engine.Elevating(engine.Jump_500));
        engine.Jump_500_Text = Label("txt_Jump500", engine.Jump_500);

        strings.Strings = new[] { Label("txt_Mode2Name", engine.btn_ColorMode_2), Label("txt_Mode4Name", engine.btn_ColorMode_4), shopTitle,
            upgradeTitle, settingsTitle, removeTitle, reviveTitle, gameOverTitle, pauseTitle, exitQuestion, creditTitle, tutorial };
    }

    /// <summary>The four colour buttons of one mode under a grid; each has its tutorial arrow and particle.</summary>
    static GameObject ColorButtonGroup(string name, GameObject parent)
    {
        GameObject group = Obj(name, parent, false);
        Add<UIGrid>(group).enabled = false;
        foreach (string color in Colors)
        {
            GameObject button = Obj(color, group);
            Add<UIButtonScale>(button).enabled = false;
            ColorButtons buttons = Add<ColorButtons>(button);
            buttons.button = button;
            Add<UISprite>(Obj("Color", button));
            buttons.Arrow = Obj("Arrow", button, false);
            Add<TweenPosition>(buttons.Arrow).enabled = false;
            buttons.Particle = Obj("Particle", button, false);
            Add<ParticleSystem>(buttons.Particle);
        }
        return group;
    }
}
