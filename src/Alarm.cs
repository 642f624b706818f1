using UnityEngine;
using System.Collections;

/// <summary>
/// 메뉴 알람 클래스
/// </summary>
public class Alarm : MonoBehaviour {

	/**
	 * UI 매니저
	 */
	UIManager uiManager;
	
	/**
	 * 알람 물건
	 */
	public GameObject Image_Alarm;
	
	int[] price;
	
	int[] levels;
	
	/**
	 * 활성화될 때 호출
	 */
	void OnEnable () {
		
		if ( uiManager == null ) {
			
			uiManager = GameObject.Find( "UIManager" ).GetComponent< UIManager > ();
			
		} // if ( uiManager == null )
				
		// Hidden first because each case below only ever turns the badge on; without this it would
		// stay lit from an earlier enable.
		Image_Alarm.SetActive( false );
		
		StartCoroutine( CheckAlarm() );
		
	} // void OnEnable ()
	
	/**
	 * 조건을 체크해서 알람을 표시하는 코루틴
	 */
	IEnumerator CheckAlarm () {
		
		// Waits 0.01 seconds, so the check runs after this enable rather than inside it.
		yield return new WaitForSeconds( 0.01f );
		
		// The object's name picks the check; any other name leaves the badge hidden.
		switch ( gameObject.name ) {
		
		/**
		 * 업그레이드 알람
		 */
		case "Menu_Upgrade":
			
			bool isUpgradeable = false;
			
			// A level above 10 leaves its slot at level 0 and price 10.
			levels = new int[ 5 ];
			levels[0] = 0;
			levels[1] = 0;
			levels[2] = 0;
			levels[3] = 0;
			levels[4] = 0;
			
			price = new int[ 5 ];
			price[0] = 10;
			price[1] = 10;
			price[2] = 10;
			price[3] = 10;
			price[4] = 10;
			
			if ( PlayerData.ExtraFeverTime_Level <= 10 ) {
				
				// Price grows with level: at level 3 it is 4 times the base price.
				price[ 0 ] = ( 1 + PlayerData.ExtraFeverTime_Level )
					* UpgradeInfo.Price_ExtraFeverTime;
				
				levels[ 0 ] = PlayerData.ExtraFeverTime_Level;
				
			} // if ( PlayerData.ExtraFeverTime_Level <= 10 )

			if ( PlayerData.ExtraTime_Level <= 10 ) {
				
				price[ 1 ] = ( 1 + PlayerData.ExtraTime_Level )
					* UpgradeInfo.Price_ExtraTime;
				
				levels[ 1 ] = PlayerData.ExtraTime_Level;
				
			} // if ( PlayerData.ExtraTime_Level <= 10 )

			if ( PlayerData.ExtraGetTime_Level <= 10 ) {
				
				price[ 2 ] = ( 1 + PlayerData.ExtraGetTime_Level )
					* UpgradeInfo.Price_ExtraGetTime;
				
				levels[ 2 ] = PlayerData.ExtraGetTime_Level;
				
			} // if ( PlayerData.ExtraGetTime_Level <= 10 )

			if ( PlayerData.ReduceTimeSpeed_Level <= 10 ) {
				
				price[ 3 ] = ( 1 + PlayerData.ReduceTimeSpeed_Level )
					* UpgradeInfo.Price_ReduceTimeSpeed;
				
				levels[ 3 ] = PlayerData.ReduceTimeSpeed_Level;
				
			} // if ( PlayerData.ReduceTimeSpeed_Level <= 10 )

			if ( PlayerData.ExtraCoinChance_Level <= 10 ) {
				
				price[ 4 ] = ( 1 + PlayerData.ExtraCoinChance_Level )
					* UpgradeInfo.Price_ExtraCoinChance;
				
				levels[ 4 ] = PlayerData.ExtraCoinChance_Level;
				
			} // if ( PlayerData.ExtraCoinChance_Level <= 10 )
			
			/**
			 * 레벨이 10레벨 미만인 업그레이드가 한가지라도 있으면 upgradable 상태를 true로
			 */
			for ( int i = 0; i < levels.Length; i++ ) {
				
				if ( levels[ i ] < 10 ) {
					
					isUpgradeable = true;
					
					break;
					
				} // if ( levels[ i ] < 10 )
				
			} // for ( int i = 0; i < levels.Length; i++ )
			
			if ( isUpgradeable ) {
				
				for ( int i = 0; i < price.Length; i++ ) {
				
					// No break: one affordable price of an upgrade below level 10 is enough, and
					// later matches just set it again.
					if ( levels[ i ] < 10 && PlayerData.Coin >= price[ i ] ) {
							
						Image_Alarm.SetActive( true );
						
					} // if ( PlayerData.Coin >= price[ i ] )
				
				} // for ( int i = 0; i < price.Length; i++ )
				
			} // if ( isUpgradeable )
			
			break;
			
		/**
		 * 캐릭터 구매 가능 알람
		 */
		case "Menu_Player":
			
			// Skips index 0 and the last three entries; with 10 entries it checks 1 to 6.
			// BallPrice needs at least as many entries.
			for ( int i = 1; i < PlayerData.OwnedBalls.Length - 3; i++ ) {
				
				if ( !PlayerData.OwnedBalls[ i ]
					&& PlayerData.Coin >= UpgradeInfo.BallPrice[ i ] ) {
						
					Image_Alarm.SetActive( true );
					
				} // if ( !PlayerData.OwnedBalls[ i ]
				
			} // for ( int i = 1; i < PlayerData.OwnedBalls.Length - 3; i++ )
			
			break;
			
		} // switch ( gameObject.name )
		
	} // IEnumerator CheckAlarm ()
	

} // public class Alarm : MonoBehaviour 
