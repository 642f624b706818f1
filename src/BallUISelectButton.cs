using UnityEngine;

public class BallUISelectButton : MonoBehaviour {

    public GameObject PrevArrow;                     // 왼쪽 화살표
    public GameObject NextArrow;                     // 오른쪽 화살표

    void Update() {
        // 화살표 표시 갱신
        BallScroll();
    }
    
    // 마지막 캐릭터인 경우 오른쪽 화살표 숨기기, 첫 번째 캐릭터인 경우 왼쪽 화살표 숨기기
    public void BallScroll() {
        if(GameObject.Find("Player_1").transform.localScale.x > 1f) {
            PrevArrow.SetActive(false);
            NextArrow.SetActive(true);
        }
        else if(GameObject.Find("Player_8").transform.localScale.x > 1f) {
            PrevArrow.SetActive(true);
            NextArrow.SetActive(false);
        }
        else {
            PrevArrow.SetActive(true);
            NextArrow.SetActive(true);
        }
    }
}
