/*
 * Spins an obstacle holder around a goal and, each time it is enabled, picks which obstacle it
 * shows. The holder must be a child of a Goal, whose ObstacleType it sets. The pick depends on the
 * tutorial step, a one-time fever protection flag on GameEngine, the score and the play time.
 */
using UnityEngine;

public class ObstacleParents : MonoBehaviour {
	private GameEngine engine;
	private Goal parent;
	private Sprite ObsShape;

	public GameObject Obs;
	public GameObject DoubleColor;

	float RotateSpeed; //회전 속도.
	float rotate_z = 0;//내 각도 넣을 변수.
	int ran, nDoubleColor;
	private int type;

	void OnEnable()
	{
		engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
		parent = transform.parent.GetComponent<Goal>();

		// Integer Random.Range(0,2) yields 0 or 1, choosing a positive or negative spin of 80 to
		// 140 degrees per second.
		switch(Random.Range(0,2))
		{
		case 0:
			RotateSpeed = Random.Range(80f,140f);
			break;
		case 1:
			RotateSpeed = Random.Range(-140f,-80f);
			break;
		}

		rotate_z = transform.eulerAngles.z; //타일의 각도를 변수에 대입.
		CreateObstacle();
	}

	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the turn per second does
		// not depend on frame rate.
		rotate_z += Time.deltaTime * RotateSpeed; // 내 각도를 조금씩 증가시킴.
		transform.eulerAngles = new Vector3(0,0,rotate_z); // 내 z축 각도 수정.
	}

	void CreateObstacle()
	{
		// In tutorial steps 0..8 of Color_2, the obstacle is always a circle. Step 9 shows the
		// double-colour obstacle.
		if (engine.nTutorialStack <= 9 && engine.bStartTutorial && GameEngine.mode == GameEngine.GameMode.Color_2) {
			if (engine.nTutorialStack == 9)
			{
				DoubleColor.SetActive (true);
				Obs.SetActive (false);
				DoubleColor.transform.SetParent (transform);
				DoubleColor.transform.localPosition = new Vector3 (0, 0, 0);
				DoubleColor.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			}
			else
			{
				ObsShape = Global.Img_Circle;
				Obs.layer = 9;
				DoubleColor.layer = 9;
				parent.ObstacleType = 0;

				Obs.SetActive (true);
				DoubleColor.SetActive (false);
				Obs.transform.SetParent (transform);
				Obs.transform.localPosition = new Vector3 (0, 0, 0);
				Obs.transform.localScale = new Vector3 (1f, 1f, 1f);
				Obs.GetComponent<SpriteRenderer> ().sprite = ObsShape;
			}
		}
		else
		{
			// Only this enable's roll may make a double-colour obstacle; an earlier one is cleared.
			nDoubleColor = 0;
			// Forces a circle for a single obstacle and clears the flag here, so the next enable
			// picks normally.
			if(engine.bProtectFromFever)
			{
				type = 0;
				engine.bProtectFromFever =false;
			}
			else
			{
				// A score below 40 gives only circles; 40 to 99 gives an even pick between circle
				// and spike.
				if(GameEngine.Score < 40)
				{
					type = 0;
				}
				else if(GameEngine.Score >= 40 && GameEngine.Score < 100)
				{
					type = Random.Range(0,2);
				}
				else
				{
					// From score 100, range is play time divided by 10, capped at 10. A
					// double-colour obstacle needs a roll of 19 from range to 19. For example,
					// playTime 35 gives range 3 and 17 possible values, a 1-in-17 chance; at 100
					// or more, the chance is 1 in 10.
					int range = (int)(Timer.playTime * 0.1f);

					if(range >= 10)
					{
						range = 10;
					}
					nDoubleColor = Random.Range(range,20);
					type = Random.Range(0,2);

				}
			}
			switch (type) {
			case 0:
				ObsShape = Global.Img_Circle;
				Obs.layer = 9;
				DoubleColor.layer = 9;
				parent.ObstacleType = 0;
				break;
			case 1:
				ObsShape = Global.Img_Spike;
				// Spikes use layer 11 and circles layer 9. ObstacleType on the parent Goal records
				// which shape was chosen.
				Obs.layer = 11;
				parent.ObstacleType = 1;	
				break;
			}
			if (nDoubleColor == 19) {
				DoubleColor.SetActive (true);
				Obs.SetActive (false);
				DoubleColor.transform.SetParent (transform);
				DoubleColor.transform.localPosition = new Vector3 (0, 0, 0);
				DoubleColor.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
			}
			else
			{
				Obs.SetActive (true);
				DoubleColor.SetActive (false);
				Obs.transform.SetParent (transform);
				Obs.transform.localPosition = new Vector3 (0, 0, 0);
				Obs.transform.localScale = new Vector3 (1f, 1f, 1f);
				Obs.GetComponent<SpriteRenderer> ().sprite = ObsShape;
			}
		}
	}
}
