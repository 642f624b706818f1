using UnityEngine;

// 광고 제거를 구매한 경우 위치를 아래로 조정
public class CheckADPurc : MonoBehaviour {
    private bool bMoved;

    void OnEnable()
    {
        // Shifts down 100 units once, on the first enable while ads are removed.
        if (PlayerData.RemoveAds && !bMoved)
        {
            bMoved = true;
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 100, transform.localPosition.z);
        }
    }
}
