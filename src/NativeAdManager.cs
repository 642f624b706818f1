/*
 * Shows one promotion panel out of six, chosen at random, and handles its button. OnEnable hides
 * every panel and calls ShowAds, which rerolls by calling itself when the rolled offer is already
 * claimed or not allowed. The button acts on the last roll held in RandomAds. For three coin
 * offers it sets bGetReward, and Global.OnApplicationFocus then calls GetReward on regaining
 * focus, which pays 100 coins, saves the claim and rolls a new panel.
 */
using UnityEngine;

public class NativeAdManager : MonoBehaviour {

	public GameObject DownloadStellarFoxGetCoin;
	public GameObject FacebookLikeGetCoin;
	public GameObject GetSpecialBall;
	public GameObject RateUs;
	public GameObject RemoveAds;
	public GameObject ShareGame;


	/// <summary>
	/// Index 0 to 5 of the panel now shown. ButtonInteraction and GetReward both switch on it, so
	/// it must match the visible panel.
	/// </summary>
	int RandomAds;


	public static bool bGetReward = false;

	void OnEnable()
	{
		DownloadStellarFoxGetCoin.SetActive(false);
		FacebookLikeGetCoin.SetActive (false);
		GetSpecialBall.SetActive (false);
		RateUs.SetActive(false);
		RemoveAds.SetActive(false);
		ShareGame.SetActive(false);

		ShowAds ();
	}

	public void ShowAds() 
	{
		// Each reroll overwrites RandomAds before the nested call returns, so afterwards it holds
		// the roll that was actually shown. Case 2 has no condition, so a roll of 2 always ends
		// the chain.
		RandomAds = Random.Range (0, 6);
		switch (RandomAds) 
		{
		case 0:
			if(!PlayerData.StellarFoxDown)
			{
				DownloadStellarFoxGetCoin.SetActive(true);
				DownloadStellarFoxGetCoin.transform.Find("txt_Title").GetComponent<UILabel>().text = Global.Strings[1][32];
				DownloadStellarFoxGetCoin.transform.Find("txt_Descript").GetComponent<UILabel>().text = Global.Strings[1][33];
				DownloadStellarFoxGetCoin.transform.Find("Button").transform.Find("txt_Button").GetComponent<UILabel>().text = Global.Strings[1][34];
			}
			else
			{
				ShowAds();
			}
			break;
		case 1:
			if(!PlayerData.FacebookLike)
			{
				FacebookLikeGetCoin.SetActive(true);
				FacebookLikeGetCoin.transform.Find("txt_Descript").GetComponent<UILabel>().text = Global.Strings[1][35];
				FacebookLikeGetCoin.transform.Find("Button").transform.Find("txt_Button").GetComponent<UILabel>().text = Global.Strings[1][34];
			}
			else
			{
				ShowAds();
			}
			break;
		case 2:
			RateUs.SetActive(true);
			RateUs.transform.Find("txt_Descript").GetComponent<UILabel>().text = Global.Strings[1][37];
			RateUs.transform.Find("Button").transform.Find("txt_Button").GetComponent<UILabel>().text = Global.Strings[1][38];
			break;
		case 3:
			if(!PlayerData.RemoveAds)
			{
				RemoveAds.SetActive(true);
				RemoveAds.transform.Find("txt_Descript").GetComponent<UILabel>().text = Global.Strings[1][39];
				RemoveAds.transform.Find("Button").transform.Find("txt_Button").GetComponent<UILabel>().text = Global.Strings[0][6];
			}
			else
			{
				ShowAds();
			}
			break;
		case 4:
			if(UIManager.loadedObjects.Count > 0)
			{
				// When the last entry of UIManager.loadedObjects is named ExitPopup, the
				// special-ball offer is skipped and another roll is made.
				if(UIManager.loadedObjects[UIManager.loadedObjects.Count-1].name  == "ExitPopup")
				{
					ShowAds();
				}
				else
				{
					// Offered while any of the three special balls is still unowned; once all
					// three are owned, it rerolls.
					if(!PlayerData.TrinityBall || !PlayerData.CoinPartyBall || !PlayerData.FeverBonusBall)
					{
						GetSpecialBall.SetActive(true);
						GetSpecialBall.transform.Find("txt_Descript").GetComponent<UILabel>().text = Global.Strings[1][36];
						GetSpecialBall.transform.Find("Button").transform.Find("txt_Button").GetComponent<UILabel>().text = Global.Strings[1][34];
					}
					else
					{
						ShowAds();
					}
				}
			}
			else
			{
				if(!PlayerData.TrinityBall || !PlayerData.CoinPartyBall || !PlayerData.FeverBonusBall)
				{
					GetSpecialBall.SetActive(true);
					GetSpecialBall.transform.Find("txt_Descript").GetComponent<UILabel>().text = Global.Strings[1][36];
					GetSpecialBall.transform.Find("Button").transform.Find("txt_Button").GetComponent<UILabel>().text = Global.Strings[1][34];
				}
				else
				{
					ShowAds();
				}
			}
			break;
		case 5:
			if(!PlayerData.ShareGame)
			{
				ShareGame.SetActive(true);
				ShareGame.transform.Find("txt_Descript").GetComponent<UILabel>().text = Global.Strings[1][54];
				ShareGame.transform.Find("Button").transform.Find("txt_Button").GetComponent<UILabel>().text = Global.Strings[1][34];
			}
			else
			{
				ShowAds();
			}
			break;
		}
	}

	/// <summary>
	/// Only cases 0, 1 and 5 set bGetReward, so only those offers are paid out later through
	/// GetReward. Cases 2, 3 and 4 just open the matching UI.
	/// </summary>
	public void ButtonInteraction()
	{
		switch (RandomAds) {
		case 0:
			Application.OpenURL ("market://details?id=com.example.stellarfox");
			bGetReward = true;
			break;
		case 1:
			GameObject.Find ("UIManager").GetComponent<UIManager> ().FacebookLink ();
			bGetReward = true;
			break;
		case 2:
			GameObject.Find ("UIManager").GetComponent<UIManager> ().RateUs ();
			break;
		case 3:
			GameObject.Find ("UIManager").GetComponent<UIManager> ().RemoveAD ();
			break;
		case 4:
			
			// Opens the ball shop only when it is not already active in the hierarchy.
			if(!GameObject.Find("UIManager").GetComponent<UIManager>().BuyBall.activeInHierarchy)
			{
				GameObject.Find("UIManager").GetComponent<UIManager>().BuyBallsUI();
			}
			break;
		case 5:
			GameObject.Find ("UIManager").GetComponent<UIManager> ().ShareGame ();
			bGetReward = true;
			break;

		}
	}

	public void GetReward()
	{
		switch (RandomAds) {
		case 0:

			// Saving the flag as "true" lets LoadData restore it on the next launch, so ShowAds
			// never shows this offer again. The coin total is saved at once as well.
			PlayerData.Coin += 100;
			PlayerPrefs.SetInt("Coin",PlayerData.Coin);

			PlayerData.StellarFoxDown = true;
			PlayerPrefs.SetString("StellarFoxDown", "true");

			DownloadStellarFoxGetCoin.SetActive(false);
			ShowAds();
			break;

		case 1:
			PlayerData.Coin += 100;
			PlayerPrefs.SetInt("Coin",PlayerData.Coin);

			PlayerData.FacebookLike = true;
			PlayerPrefs.SetString("FacebookLike", "true");

			FacebookLikeGetCoin.SetActive(false);
			ShowAds();
			break;

		case 5:
			PlayerData.Coin += 100;
			PlayerPrefs.SetInt("Coin",PlayerData.Coin);

			PlayerData.ShareGame = true;
			PlayerPrefs.SetString("ShareGame", "true");

			ShareGame.SetActive(false);
			ShowAds();
			break;
		}
		// The popup call and the flag reset run for every RandomAds value, after the panel has
		// been swapped.
		GameObject.Find ("UIManager").GetComponent<UIManager> ().PopupUI (100);
		bGetReward = false;
	}
}
