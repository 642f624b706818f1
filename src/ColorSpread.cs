/*
 * Colors a spread sprite to match the oldest queued shot when the object is enabled and again
 * whenever Coloring is called. It hides itself when fever starts or the ball dies.
 */
using UnityEngine;

public class ColorSpread : MonoBehaviour {

    SpriteRenderer sprite;
    private GameEngine engine;

    private void OnEnable()
    {
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        sprite = GetComponent<SpriteRenderer>();

        Coloring();
    }

    public void Coloring()
    {
        if (GameEngine.bGameStart)
        {
            // The shape follows the first obstacle's type: 0 gives a circle, 1 a spike, and any
            // other value keeps the current sprite.
            if (GameEngine.Obs[0].GetComponent<Goal>().ObstacleType == 0)
            {
                sprite.sprite = Global.Img_SpreadCircle;
            }
            else if(GameEngine.Obs[0].GetComponent<Goal>().ObstacleType == 1)
            {
                sprite.sprite = Global.Img_SpreadSpike;
            }

            // A single-color shot takes the first set flag in cyan, magenta, yellow, black order
            // from the live palette. A double-color shot forces a black circle.
            if (GameEngine.Obj_Queue[0].bDoubleColor == false)
            {
                if (GameEngine.Obj_Queue[0].bCyan == true)
                {
                    sprite.color = ColorManager.Cyan;
                }
                else if (GameEngine.Obj_Queue[0].bMagenta == true)
                {
                    sprite.color = ColorManager.Magenta;
                }
                else if (GameEngine.Obj_Queue[0].bYellow == true)
                {
                    sprite.color = ColorManager.Yellow;
                }
                else if (GameEngine.Obj_Queue[0].bBlack == true)
                {
                    sprite.color = ColorManager.Black;
                }
            }
            else
            {
                sprite.sprite = Global.Img_SpreadCircle;
                sprite.color = new Color(0, 0, 0);
            }

            // Spreads colored while the list holds more entries draw above earlier ones.
            sprite.sortingOrder = GameEngine.ColorSpread.Count;
        }
    }

    void Update()
    {
        if (engine.bFever || Ball.bDead == true)
        {
            gameObject.SetActive(false);
            // Clears the shared list for every spread, not just this one.
            GameEngine.ColorSpread.Clear();
        }
    }
        
}
