/*
 * Sets up one persistent game object that loads saved player data, audio clips, prefabs, sprites,
 * fonts and localized strings into static fields that other classes read. Awake runs the loaders
 * in a fixed order. Saved data comes first because LoadBall needs the selected ball, and the
 * language comes before LoadStrings because the CSV read takes PlayerData.Language. It then keeps
 * this object and three sound objects alive across scenes and picks a frame rate. On focus changes
 * it either pauses a running game or hands a pending offer reward to NativeAdManager.
 */
using UnityEngine;

public class Global : MonoBehaviour {

	/// <summary>
	/// Filled in Awake from components on this same game object; they stay null until then.
	/// </summary>
	public static UnityIAP pUnityIAP;
	public static ThirdParty_GPS GPGS;
	public static ThirdParty_AD heyzap = null;

	/// <summary>
	/// Found by name in the first scene and marked DontDestroyOnLoad in Awake, so they outlive
	/// scene changes along with this object.
	/// </summary>
	public static AudioSource soundAudio;
	public static AudioSource soundAudio_Fever;
	public static AudioSource soundAudio_Goal;

	public static GameObject nativeAdManager;

	void Awake()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen does not dim while the game is
		// open.
		Screen.sleepTimeout = -1;

		// bCreated is static, so it survives a scene reload. A second Global is destroyed at once,
		// and the statics below keep pointing at the first one's components and sound objects.
		if (bCreated)
		{
			Destroy(gameObject);
			return;
		}

		heyzap = GetComponent<ThirdParty_AD> ();

		pUnityIAP = GetComponent<UnityIAP> ();
		GPGS = GetComponent<ThirdParty_GPS> ();

		// GameObject.Find returns null when no active object has that name. Each of these three
		// objects must exist and be active in the scene that first loads Global, or GetComponent
		// throws.
		soundAudio = GameObject.Find("SoundManager").GetComponent<AudioSource> ();
		soundAudio_Goal = GameObject.Find("ArriveSound").GetComponent<AudioSource> ();
		soundAudio_Fever = GameObject.Find("FeverSound").GetComponent<AudioSource> ();

		// Order matters: LoadData sets SelectedBall before LoadResources calls LoadBall, and
		// GetLocalLanguage sets Language before LoadStrings passes it to the CSV reader.
		// ResolutionMode, checked below, also comes from LoadData.
		LoadData ();
		AudioLoad ();
		LoadResources ();
		GetLocalLanguage ();
		LoadStrings ();
		BallData ();

		// Only the first Global and its three sound objects are kept across scenes.
		if (bCreated == false)
		{
			bCreated = true;
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(soundAudio.gameObject);
			DontDestroyOnLoad(soundAudio_Goal.gameObject);
			DontDestroyOnLoad(soundAudio_Fever.gameObject);
		}
		// ResolutionMode 0 means nothing is stored yet. A device reporting 768 MB gets 30 fps and
		// mode 1, and one with 2048 MB gets 60 fps and mode 2. The choice is saved, so later
		// launches take the mode 1 or mode 2 branch.
		if (PlayerData.ResolutionMode == 0) {
			if (SystemInfo.systemMemorySize < 1024) {
				Application.targetFrameRate = 30;
				PlayerData.ResolutionMode = 1;
			} else if (SystemInfo.systemMemorySize >= 1024) {
				Application.targetFrameRate = 60;
				PlayerData.ResolutionMode = 2;
			}
			PlayerPrefs.SetInt("ResolutionMode", PlayerData.ResolutionMode);
		}else if(PlayerData.ResolutionMode == 1){
			Application.targetFrameRate = 30;
		}else if(PlayerData.ResolutionMode == 2){
			Application.targetFrameRate = 60;
		}

	}

	void LoadResources()
	{
		LoadBall ();
		Goal = Resources.Load ("Prefabs/Goal")as GameObject;
		ColorSpread = Resources.Load ("Prefabs/ColorSpread")as GameObject;
		Obstacle = Resources.Load("Prefabs/Obstacle")as GameObject;
		CoinEffect = Resources.Load ("Prefabs/GetCoinParticle") as GameObject;

		Img_Circle = Resources.Load<Sprite> ("Obstacles/Obstacle_Cirlce");
		Img_Spike = Resources.Load<Sprite> ("Obstacles/Obstacle_Spike");
		Img_SpreadCircle = Resources.Load<Sprite> ("SpreadShape/CircleSpread");
		Img_SpreadSpike = Resources.Load<Sprite> ("SpreadShape/SpikeSpread");
	}

	public static void LoadBall()
	{
		// Builds the path from the selected index, e.g. SelectedBall 3 loads "Prefabs/Ball_3".
		// Being public and static, it can be run again after SelectedBall changes to refresh
		// Player.
		Player = Resources.Load("Prefabs/Ball_"+PlayerData.SelectedBall)as GameObject;
	}

	void LoadData()
	{
		// Each value falls back to a default when its PlayerPrefs key is missing, so a first
		// launch starts with 0 coins, level 0 upgrades and 0 best scores.
		PlayerData.Coin = PlayerPrefs.GetInt ("Coin", 0);

		PlayerData.ExtraFeverTime_Level = PlayerPrefs.GetInt ("ExtraFeverTime_Level", 0);
		PlayerData.ExtraTime_Level = PlayerPrefs.GetInt ("ExtraTime_Level", 0);
		PlayerData.ExtraGetTime_Level = PlayerPrefs.GetInt ("ExtraGetTime_Level", 0);
		PlayerData.ReduceTimeSpeed_Level = PlayerPrefs.GetInt ("ReduceTimeSpeed_Level", 0);
		PlayerData.ExtraCoinChance_Level = PlayerPrefs.GetInt ("ExtraCoinChance_Level", 0);

		PlayerData.BestScore_4Color = PlayerPrefs.GetInt ("BestScore_4Color", 0);
		PlayerData.BestScore_2Color = PlayerPrefs.GetInt ("BestScore_2Color",0);

		PlayerData.ResolutionMode = PlayerPrefs.GetInt("ResolutionMode",0);

		// Ten ball slots. Slot 0 is always owned and never read from storage; slots 1 to 9 are
		// stored as strings under the keys OwnedBalls1 to OwnedBalls9.
		PlayerData.OwnedBalls = new bool[10];

		for (int i = 0; i < PlayerData.OwnedBalls.Length; i++) 
		{
			if(i == 0)
			{
				PlayerData.OwnedBalls [i] = true;
			}
			else
			{
				// Convert.ToBoolean accepts only "true" or "false", ignoring case and surrounding
				// spaces, and throws FormatException otherwise. This holds for every boolean flag
				// read in this method.
				PlayerData.OwnedBalls [i] = System.Convert.ToBoolean(PlayerPrefs.GetString ("OwnedBalls"+i,"false"));
			}
		}
		PlayerData.SelectedBall = PlayerPrefs.GetInt ("SelectedBall", 0);
		// Sound and visual effects default to on; all other flags default to off.
		PlayerData.SoundOnOff = System.Convert.ToBoolean(PlayerPrefs.GetString("SoundOnOff","true"));
		PlayerData.StellarFoxDown = System.Convert.ToBoolean(PlayerPrefs.GetString("StellarFoxDown","false"));
		PlayerData.FacebookLike = System.Convert.ToBoolean (PlayerPrefs.GetString ("FacebookLike", "false"));
		PlayerData.RemoveAds = System.Convert.ToBoolean (PlayerPrefs.GetString ("RemoveAds", "false"));
		PlayerData.TrinityBall = System.Convert.ToBoolean (PlayerPrefs.GetString ("TrinityBall", "false"));
		PlayerData.CoinPartyBall = System.Convert.ToBoolean (PlayerPrefs.GetString ("CoinPartyBall", "false"));
		PlayerData.FeverBonusBall = System.Convert.ToBoolean (PlayerPrefs.GetString ("FeverBonusBall", "false"));
		PlayerData.ShareGame = System.Convert.ToBoolean (PlayerPrefs.GetString ("ShareGame", "false"));
		PlayerData.VisualEffect = System.Convert.ToBoolean (PlayerPrefs.GetString ("VisualEffect", "true"));
	}

	#region DataSet
	void BallData()
	{
		// Both tables hold one entry per ball index, matching the ten OwnedBalls slots, and are
		// rebuilt on every launch from these fixed values.
		UpgradeInfo.Abillity = new float[10];

		UpgradeInfo.Abillity [0] = 0;
		UpgradeInfo.Abillity [1] = 2;
		UpgradeInfo.Abillity [2] = 3;
		UpgradeInfo.Abillity [3] = 0.9f;
		UpgradeInfo.Abillity [4] = 0.3f;
		UpgradeInfo.Abillity [5] = 1f;
		UpgradeInfo.Abillity [6] = 20f;
		UpgradeInfo.Abillity [7] = 3;
		UpgradeInfo.Abillity [8] = 2;
		UpgradeInfo.Abillity [9] = 0f;

		UpgradeInfo.BallPrice = new int[10];

		UpgradeInfo.BallPrice [0] = 0;
		UpgradeInfo.BallPrice [1] = 100; 
		UpgradeInfo.BallPrice [2] = 100;
		UpgradeInfo.BallPrice [3] = 100;
		UpgradeInfo.BallPrice [4] = 100;
		UpgradeInfo.BallPrice [5] = 100;
		UpgradeInfo.BallPrice [6] = 100;
		UpgradeInfo.BallPrice [7] = 1;
		UpgradeInfo.BallPrice [8] = 1;
		UpgradeInfo.BallPrice [9] = 1;
	}

	#endregion

	#region AudioSetting
	void AudioLoad()
	{
		// Loads twenty clips named Dash1 to Dash20 in order, so GoalSounds[0] is Dash1 and
		// GoalSounds[19] is Dash20. A missing file leaves a null entry.
		GoalSounds = new AudioClip[20];
		for (int i = 0; i < GoalSounds.Length; i++)
		{
			string s = "Dash" + (i + 1);
			GoalSounds [i] = Resources.Load ("Audio/" + s)as AudioClip;
		}
		StartSound = Resources.Load ("Audio/StartGame")as AudioClip;
		StartVoice = Resources.Load ("Audio/ColorDashVoice")as AudioClip;
		DeadSound = Resources.Load ("Audio/Dead")as AudioClip;
		BlockSound = Resources.Load ("Audio/RubberStick")as AudioClip;
		GetCoin = Resources.Load ("Audio/GetCoin")as AudioClip;
		FeverStartSound = Resources.Load ("Audio/ComboStartEffect")as AudioClip;
		FeverSound_1 = Resources.Load ("Audio/ComboEffect")as AudioClip;
		FeverSound_2 = Resources.Load ("Audio/Woosh")as AudioClip;
		StartLogo = Resources.Load ("Audio/LogoIntro")as AudioClip;
		GoalSoundTest = Resources.Load ("Audio/Button_Default")as AudioClip;
		ButtonSound = Resources.Load ("Audio/Button_Negative")as AudioClip;
	}
	#endregion

	#region Localization
	public static void GetLocalLanguage()
	{
		SystemLanguage language = Application.systemLanguage;

		// Only Korean gets Language 1 and Font 0; every other system language gets Language 2 and
		// Font 1. Font indexes Fonts, so 0 is NotoSansKR and 1 is DolceVita.
		switch (language) {
		case SystemLanguage.Korean:
			PlayerData.Language = 1;
			PlayerData.Font = 0;
			break;
		default:
			PlayerData.Language = 2;
			PlayerData.Font = 1;
			break;
		}

	}

	public static GameObject Player;
	public static GameObject Goal;
	public static GameObject Obstacle;
	public static GameObject ColorSpread;
	public static GameObject CoinEffect;

	public static Sprite Img_Circle;
	public static Sprite Img_Spike;

	public static Sprite Img_SpreadCircle;
	public static Sprite Img_SpreadSpike;

	public static AudioClip GoalSoundTest;
	public static AudioClip[] GoalSounds;

	public static AudioClip StartSound;
	public static AudioClip StartVoice;
	public static AudioClip DeadSound;
	public static AudioClip BlockSound;
	public static AudioClip GetCoin;
	public static AudioClip FeverStartSound;
	public static AudioClip FeverSound_1;
	public static AudioClip FeverSound_2;
	public static AudioClip StartLogo;
	public static AudioClip ButtonSound;

	public static GameObject Goal_Particle;
	
	public static string[][] Strings;
	public static UIFont[] Fonts;
	public static void LoadStrings()
	{
		Fonts = new UIFont[2];
		Fonts [0] = Resources.Load<UIFont>("Fonts/NotoSansKR");
		Fonts [1] = Resources.Load<UIFont>("Fonts/DolceVita");

		// Strings[0] holds the StaticStrings table and Strings[1] the Strings table, each read for
		// PlayerData.Language. NativeAdManager indexes them as, for example,
		// Global.Strings[1][32].
		Strings = new string[2][];
		Strings[0] = TextReader.LoadCSV("Text/StaticStrings", PlayerData.Language);
		Strings[1] = TextReader.LoadCSV("Text/Strings", PlayerData.Language);
	}
	#endregion

	public delegate void CALLBACK_NONE ();
	public delegate void CALLBACK_INT (int temp);

	/// <summary>
	/// Static, so it stays true after the first Awake and makes any later copy destroy itself.
	/// </summary>
	public static bool bCreated = false;

	public bool bRemoveADTest;

	public enum ADState { REWARD = 1 }

	public static int ADType;
	public static bool bReserveAD =  false;

	#region GamePauseOrNot
	void OnApplicationFocus(bool focus)
	{
		// On losing focus, opens the pause popup only during a started run with the ball alive,
		// and skips it when Time.timeScale is already 0.
		if (focus == false) 
		{
			if (GameEngine.bGameStart && !Ball.bDead && Time.timeScale != 0) 
			{
				GameObject.Find("UIManager").GetComponent<UIManager>().PausePopupUI();
			}
		}
		else if(focus == true)
		{
			// NativeAdManager.ButtonInteraction sets bGetReward before sending the player to an
			// outside page, so returning to the app is what grants the reward. NativeAdsPosition
			// must be active for GameObject.Find to locate it.
			if(NativeAdManager.bGetReward)
			{
				GameObject.Find("NativeAdsPosition").GetComponent<NativeAdManager>().GetReward();
			}
		}
	}

	void OnApplicationPause(bool pause) 
	{

	}
	#endregion
}
