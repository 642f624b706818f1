/*
 * Eases this coin toward the parent of the coin label each frame and destroys it once the two
 * positions compare equal.
 */
using UnityEngine;

public class CoinMove : MonoBehaviour {

    GameEngine engine;

    void OnEnable()
    {
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
    }

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, engine.txt_PlayCoin.transform.parent.transform.position, Time.deltaTime * 10);
        if (transform.position == engine.txt_PlayCoin.transform.parent.transform.position)
            Destroy(gameObject);
    }
}
