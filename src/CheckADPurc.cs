using UnityEngine;

// 광고 제거를 구매한 경우 위치를 아래로 조정
public class CheckADPurc : MonoBehaviour {
    void OnEnable()
    {
        // Shifts down 100 units on every enable while ads are removed.
        if (PlayerData.RemoveAds)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 100, transform.localPosition.z);
    }
}
