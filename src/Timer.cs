/*
 * Drives the countdown gauge that ends a run when time runs out. StartSetting computes the full
 * time, resets the static penaltyTime and playTime, and fills GameEngine.timer. Update drains
 * GameEngine.timer while the ball lives, bStart is set and no tutorial runs. The drain pauses
 * during fever, but the gauge is still redrawn from the remaining fraction.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    private UIManager uiManager;
    private GameEngine engine;
    private Ball Player;

    public float timer;
    public UISprite Guage;
    public UISprite ColorWhite;

    public static float penaltyTime;
    public static float playTime;

    public bool bStart;

	void Start ()
    {
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        Guage = GetComponent<UISprite>();
        Player = GameEngine.Player;
        StartSetting();
    }

    /// <summary>
    /// Full time is 4 s in Color_2 or 8 s in Color_4, plus level × Interval_ExtraTime, and ball 1
    /// adds its ability value. Example: level 2 with an interval of 0.5 in Color_2 gives 5 s.
    /// </summary>
    public void StartSetting()
    {
        penaltyTime = 0;
        playTime = 0;
        if (GameEngine.mode == GameEngine.GameMode.Color_2)
        {
            if (PlayerData.SelectedBall == 1)
                timer = 4.0f + PlayerData.ExtraTime_Level * UpgradeInfo.Interval_ExtraTime + UpgradeInfo.Abillity[PlayerData.SelectedBall];
            else
                timer = 4.0f + PlayerData.ExtraTime_Level * UpgradeInfo.Interval_ExtraTime;
        }
        else if (GameEngine.mode == GameEngine.GameMode.Color_4)
        {
            if (PlayerData.SelectedBall == 1)
                timer = 8.0f + PlayerData.ExtraTime_Level * UpgradeInfo.Interval_ExtraTime + UpgradeInfo.Abillity[PlayerData.SelectedBall];
            else
                timer = 8.0f + PlayerData.ExtraTime_Level * UpgradeInfo.Interval_ExtraTime;
        }
        GameEngine.timer = timer;
        Guage.fillAmount = GameEngine.timer / timer;
        ColorWhite.fillAmount = Guage.fillAmount;
        // The tint moves from green toward red as the gauge empties: full gives red 0, green 2,
        // blue 0.5, and half gives 1, 1, 0.25.
        Guage.color = new Color((1.0f - Guage.fillAmount) * 2.0f, Guage.fillAmount * 2.0f, Guage.fillAmount * 0.5f, 100 / 255.0f);
    }

    void Update()
    {
        if (!Ball.bDead && bStart && !engine.bStartTutorial)
        {
            // Caps the shared value at the full time before draining, so anything that raised it
            // past full is cut back.
            if (GameEngine.timer >= timer)
                GameEngine.timer = timer;
                
            if (!engine.bFever)
            {
                // playTime counts only non-fever time, and the drain rate grows by 0.05 for each
                // second of it; after 20 s the base rate is 2.
                playTime += Time.deltaTime;

                if (PlayerData.ReduceTimeSpeed_Level > 0)
                {
                    if (PlayerData.SelectedBall == 3)
                        penaltyTime = (1.0f + playTime * 0.05f) * ((1.0f - (PlayerData.ReduceTimeSpeed_Level * UpgradeInfo.Interval_ReduceTimeSpeed + (1.0f - UpgradeInfo.Abillity[PlayerData.SelectedBall]))));
                    else
                        penaltyTime = (1.0f + playTime * 0.05f) * (1 - PlayerData.ReduceTimeSpeed_Level * UpgradeInfo.Interval_ReduceTimeSpeed);
                }
                else
                {
                    if (PlayerData.SelectedBall == 3)
                        penaltyTime = (1.0f + playTime * 0.05f) * (UpgradeInfo.Abillity[PlayerData.SelectedBall]);
                    else
                        penaltyTime = 1.0f + playTime * 0.05f;
                }

                // Caps the rate just below the full time; with a 5 s timer, the drain never
                // exceeds 4.75 s per second.
                if (penaltyTime >= timer - 0.25f)
                    penaltyTime = timer - 0.25f;

                GameEngine.timer -= Time.deltaTime * penaltyTime;
                if (GameEngine.timer <= 0)
                {
                    // Ball 7 survives an empty gauge while it has lives left: each time the gauge
                    // empties, the ball takes damage and the gauge refills to full.
                    if (PlayerData.SelectedBall == 7)
                    {
                        Player.Damaged();
                        if (Player.Life <= 0)
                        {
                            GameEngine.timer = 0;
                            // The bDead check keeps the death reason and the Dead call from firing
                            // more than once.
                            if (!Ball.bDead)
                            {
                                uiManager.DeadReason_Time.SetActive(true);
                                Player.Dead();
                            }
                        }
                        else
                            GameEngine.timer = timer;
                    }
                    else
                    {
                        GameEngine.timer = 0;
                        if (!Ball.bDead)
                        {
                            uiManager.DeadReason_Time.SetActive(true);
                            Player.Dead();
                        }
                    }
                }
            }
            Guage.fillAmount = GameEngine.timer / timer;
            ColorWhite.fillAmount = Guage.fillAmount;
            // Alpha rises from 0.4 at a full gauge to 0.9 when the gauge is empty.
            Guage.color = new Color((1.0f - Guage.fillAmount) * 2.0f, Guage.fillAmount * 2.0f, Guage.fillAmount * 0.5f, 0.4f + (1.0f - Guage.fillAmount) * 0.5f);
        }
    }
}
