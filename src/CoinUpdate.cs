/*
 * Copies PlayerData.Coin into this object's UILabel every frame.
 */
using UnityEngine;

public class CoinUpdate : MonoBehaviour {
    
    UILabel Coin;

	void Start () {
        Coin = GetComponent<UILabel>();
	}
	
	void Update()
    {
        Coin.text = PlayerData.Coin.ToString();
    }
}
