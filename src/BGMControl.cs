using UnityEngine;
using System.Collections;

/// <summary>
/// 게임 BGM을 조정하는 클래스
/// </summary>
public class BGMControl : MonoBehaviour {
	
	private AudioSource audioSource;
	
	/**
	* BGM이 시작되는 위치
	*/
	public int startBGMPoint;

	private bool bWaiting;
	
	/**
	* 시작시 초기화
	*/
	void Start () {
		
		audioSource = GetComponent<AudioSource>();

	} // void Start ()
	
	/**
	* Logo 호출후 BGM이 재생되지 않고 있을 때 BGM을 재생
	*/
	public void LogoAfterBGM () {
		// Starts only when nothing is playing or waiting, so repeated calls do not jump the track.
		if ( !GetComponent<AudioSource>().isPlaying && !bWaiting ) {
			
			bWaiting = true;
			StartCoroutine( Wait() );
			
		} // if ( !GetComponent<AudioSource>().isPlaying && !bWaiting )
		
	} // void LogoAfterBGM ()

	/**
	* BGM 재생멈춤
	*/
	public void StopBGM () {
		
		audioSource.Stop();
		
	} // void StopBGM
	
	/**
	* 대기 후 BGM을 재생하는 코루틴
	*/
	IEnumerator Wait () {
		
		/**
		* 메인 메뉴 상태일 경우
		*/
		if ( GameEngine.nMainState == 0 ) {
			
			// State 0 delays the start by 2.5 seconds; other states start on the next frame.
			yield return new WaitForSeconds( 2.5f );

		} else {
			
			yield return new WaitForSeconds( 0.0f );
		}
		bWaiting = false;
		
		// The int overload excludes the upper bound, giving 0 to 4, one per case.
		startBGMPoint = Random.Range( 0, 5 );
		
		switch ( startBGMPoint ) {
			
		/**
		* 25.61, 38.41, 76.83, 89.62, 115.2
		*/
		case 0:
			// Start offsets are in seconds; the clip must run longer than 115.2 seconds, and this
			// list must match RestartBGM.
			GetComponent<AudioSource>().time = 25.61f;
			GetComponent<AudioSource>().Play();
			break;

		case 1:
			GetComponent<AudioSource>().time = 38.41f;
			GetComponent<AudioSource>().Play();
			break;
			
		case 2:
			GetComponent<AudioSource>().time = 76.83f;
			GetComponent<AudioSource>().Play();
			break;
			
		case 3:
			GetComponent<AudioSource>().time = 89.62f;
			GetComponent<AudioSource>().Play();
			break;
			
		case 4:
			GetComponent<AudioSource>().time = 115.2f;
			GetComponent<AudioSource>().Play();
			break;
			
		} // switch ( startBGMPoint )

	} // IEnumerator Wait ()
	
	/**
	* BGM을 재시작 시키는 함수
	*/
	public void RestartBGM () {
		
		// Unlike LogoAfterBGM this jumps to a new point at once, even while playing.
		startBGMPoint = Random.Range( 0, 5 );
		
		switch ( startBGMPoint ) {
			
		/**
		* 25.61, 38.41, 76.83, 89.62, 115.2
		*/
		case 0:
			GetComponent<AudioSource>().time = 25.61f;
			GetComponent<AudioSource>().Play();
			break;
			
		case 1:
			GetComponent<AudioSource>().time = 38.41f;
			GetComponent<AudioSource>().Play();
			break;
			
		case 2:
			GetComponent<AudioSource>().time = 76.83f;
			GetComponent<AudioSource>().Play();
			break;
			
		case 3:
			GetComponent<AudioSource>().time = 89.62f;
			GetComponent<AudioSource>().Play();
			break;
			
		case 4:
			GetComponent<AudioSource>().time = 115.2f;
			GetComponent<AudioSource>().Play();
			break;
			
		} // switch ( startBGMPoint )
		
	} // void RestartBGM ()
	
} // public class BGMControl : MonoBehaviour
