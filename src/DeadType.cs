/*
 * Ends a death: shows the game-over panel, offers either a revive or the results, saves a new best
 * score for the current mode and plays a reserved rewarded ad.
 */
using UnityEngine;

public class DeadType : MonoBehaviour {

    public void AnimationEnd() {
        UIManager manager = GameObject.Find("UIManager").GetComponent<UIManager>();
        manager.GameOverPanel();

        if (GameEngine.mode == GameEngine.GameMode.Color_2)
        {
            // Revive is offered when it is still unused and the score reaches half the old best.
            // With a best of 40, a score of 20 qualifies and 19 goes to results. The best is
            // updated only after this.
            if (GameEngine.Score >= PlayerData.BestScore_2Color * 0.5f && UIManager.bRevive == false)
            {
                manager.ReviveUI();
            }
            else
                manager.ResultUI();

            if (GameEngine.Score > PlayerData.BestScore_2Color)
            {
                PlayerData.BestScore_2Color = GameEngine.Score;

                PlayerPrefs.SetInt("BestScore_2Color", PlayerData.BestScore_2Color);

                // Leaderboard 0 takes two-color scores and 1 takes scores from every other mode.
                Global.GPGS.SendLeaderBoardScore(GameEngine.Score, 0);
            }
        }
        else
        {
            if (GameEngine.Score >= PlayerData.BestScore_4Color * 0.5f && UIManager.bRevive == false)
            {
                manager.ReviveUI();
            }
            else
                manager.ResultUI();

            if (GameEngine.Score > PlayerData.BestScore_4Color)
            {
                PlayerData.BestScore_4Color = GameEngine.Score;

                PlayerPrefs.SetInt("BestScore_4Color", PlayerData.BestScore_4Color);

                Global.GPGS.SendLeaderBoardScore(GameEngine.Score, 1);
            }
        }

        if(Global.bReserveAD == true)
        {
            Global.bReserveAD = false;
            Global.ADType = (int)Global.ADState.REWARD;
            Global.heyzap.RewardShow();
        }

        gameObject.SetActive(false);
    }
}
