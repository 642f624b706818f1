/*
 * As soon as this object starts, begins loading GameScene asynchronously; the new scene replaces
 * the current one when loading finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreLoad : MonoBehaviour
{
	void Start ()
    {
        SceneManager.LoadSceneAsync("GameScene");
	}
}
