/*
 * At start, finds the GameEngine object and tells its BGMControl to stop the background music.
 */
using UnityEngine;

public class StopBGM : MonoBehaviour
{
	void Start ()
    {
        StopBgmMethod();
	}

    private void StopBgmMethod()
    {
        GameObject.Find("GameEngine").GetComponent<BGMControl>().StopBGM();
    }
}
