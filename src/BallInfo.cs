/*
 * Describes one ball in the selection UI. Start copies its price and ability from UpgradeInfo by
 * BallNum, then builds its name and description from Global.Strings, putting the ability value
 * into the text for some balls. When the object touches an object named PlayerUI, UIManager is
 * asked to check that ball.
 */
using UnityEngine;

public class BallInfo : MonoBehaviour {

    UIManager uiManager;

    public int Price;                                       // 가격
    public int BallNum;                                     // 공 고유번호
    public UISprite BallImage;                              // UI 이미지
    public string BallName;                                 // 공 이름
    public string Description;                              // 설명
    public bool bInApp;                                     // 구입 경로
    public float Abillity;                                  // 각 볼 능력 수치
    
	void Start () {
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        // BallNum indexes both UpgradeInfo tables, so it must lie within their length.
        Abillity = UpgradeInfo.Abillity[BallNum];
        Price = UpgradeInfo.BallPrice[BallNum];

        // 볼 정보 초기화
        switch(BallNum) {
            case 0:
                BallName = Global.Strings[1][11];
                Description = Global.Strings[1][12];
                bInApp = false;
                break;
            case 1:
                BallName = Global.Strings[1][13];
                Description = Global.Strings[1][14] + Abillity + Global.Strings[0][18];
                bInApp = false;
                break;
            case 2:
                BallName = Global.Strings[1][15];
                Description = Global.Strings[1][16] + Abillity + "%";
                bInApp = false;
                break;
            case 3:
                BallName = Global.Strings[1][17];
                // Shows the ability as a percentage reduction: an ability of 0.85 displays as 15%.
                Description = Global.Strings[1][18] + ((1f - Abillity) * 100).ToString("G7") + "%";
                bInApp = false;
                break;
            case 4:
                BallName = Global.Strings[1][19];
                Description = Global.Strings[1][20] + Abillity + Global.Strings[0][18];
                bInApp = false;
                break;
            case 5:
                BallName = Global.Strings[1][21];
                Description = Global.Strings[1][22] + Abillity + Global.Strings[0][18];
                bInApp = false;
                break;
            case 6:
                BallName = Global.Strings[1][23];
                Description = Global.Strings[1][24] + Abillity;
                bInApp = false;
                break;
            case 7:
                BallName = Global.Strings[1][25];
                Description = Global.Strings[1][26];
                // Balls 7 to 9 are marked with bInApp true; the others are false.
                bInApp = true;
                break;
            case 8:
                BallName = Global.Strings[1][43];
                Description = Global.Strings[1][44];
                bInApp = true;
                break;
            case 9:
                BallName = Global.Strings[1][45];
                Description = Global.Strings[1][46];
                bInApp = true;
                break;
        }
    }

    // 접촉시
    void OnTriggerEnter2D(Collider2D col) {
        // Only the object named exactly PlayerUI triggers the check.
        if(col.gameObject.name == "PlayerUI") {
            // 볼 설명
            uiManager.CheckAvailableBall(BallNum);
        }
    }
}
