using UnityEngine;

/// <summary>
/// 코인 금액을 적어주는 클래스
/// </summary>
public class ADCoin : MonoBehaviour {
	
	UILabel text;
	
	/**
	* 활성화될 때 호출
	*/
	void OnEnable () {
		
		// Fetched on each enable, so the label follows the current RemoveAds value whenever it
		// reappears.
		text = GetComponent<UILabel>();
		
		/**
		* 광고 제거시 코인 60개
		*/
		if ( PlayerData.RemoveAds ) {
			
			text.text = "+60";
			
		} else {
			
			text.text = "+30";
			
			
		} // if ( PlayerData.RemoveAds )
		
	} // void OnEnable ()

} // public class ADCoin : MonoBehaviour 
