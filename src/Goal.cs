/*
 * Sets up a goal tile each time it is enabled: it gets a random size, and once a run has started
 * it decides whether its coin and obstacle show. Fever hides both. While fever lasts and ball 9 is
 * selected, Update adds a coin.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	private GameEngine engine;
	public GameObject Obstacle_1; 
	public GameObject Goal_Img;
	public GameObject Coin;
	public GameObject Dash;
	public int ObstacleType;
	public bool bCoin;
	public bool bDash;


	void OnEnable()
	{
		engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		CheckTile();
	}

	public void CreateCoin()
	{
		// bCoin guards the call, so SetActive runs once even though Update calls this every frame.
		if(bCoin == false)
		{
			bCoin = true;
			Coin.SetActive(true);
		}
	}

	void Update()
	{
		if(engine.bFever && PlayerData.SelectedBall == 9)
		{
			CreateCoin();
		}
	}

	void CheckTile()
	{
		// Integer Random.Range excludes the upper bound, so the scale is 7 to 11.
		int value = Random.Range (7, 12);
		Goal_Img.transform.localScale = new Vector3 (value, value, value);
		if (GameEngine.bGameStart)
		{
			if (engine.bFever)
			{
				Coin.SetActive (false);
				Dash.SetActive (false);

				bCoin = false;
				bDash = false;

				Obstacle_1.SetActive(false);
			}
			else
			{
				int chance = Random.Range (0, 100);

				// chance runs from 0 to 99, so ChanceToCoin acts as a percent. With 30, the values
				// 0 to 29 give a coin, 30 out of 100.
				if (chance < GameEngine.ChanceToCoin)
				{
					Coin.SetActive (true);
					Dash.SetActive (false);

					bCoin = true;
					bDash = false;
				}
				else
				{
					Coin.SetActive (false);
					Dash.SetActive (false);

					bCoin = false;
					bDash = false;
				}

				Obstacle_1.SetActive(true);
			}
		}
	}
}
