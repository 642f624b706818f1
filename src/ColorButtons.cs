/*
 * Turns presses on the color buttons into shots queued with the game engine and, in the two-color
 * tutorial, highlights the button to press. Each button takes a color index from its object name
 * at Start. A first press queues a single-color shot at the goal QueueStack points to, and a
 * second press while one is held merges its color into that newest shot. The four color flags are
 * static, so all buttons share them, and any release clears them.
 */
using UnityEngine;

public class ColorButtons : MonoBehaviour {
    private Ball Player;
    private GameEngine engine;
    private ObjectQueue queue;
    /// <summary>
    /// Set by presses and cleared on release, so a second press while one is held still sees the
    /// first button's color.
    /// </summary>
    private static bool isCyan = false;
    private static bool isMagenta = false;
    private static bool isYellow = false;
    private static bool isBlack = false;
    private bool bArrowTiming = false;
    // 사용할 버튼
    public GameObject button;
    // 튜토리얼 표시
    public GameObject Arrow;
    public GameObject Particle;
    // 버튼 색깔
    private UISprite buttonColor;
    /// <summary>
    /// 0 cyan, 1 magenta, 2 yellow, 3 black, the same indices ColorManager.ChangeColor uses; it
    /// stays 0 when the name matches no case.
    /// </summary>
    private int colorType;

    void Start() {
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        Player = GameEngine.Player;
        buttonColor = transform.Find("Color").GetComponent<UISprite>();
        SetButtonColor();
        // Static fields outlive a scene reload, so they are reset here rather than carrying a held
        // color into a new game.
        isCyan = false;
        isMagenta = false;
        isYellow = false;
        isBlack = false;
    }

    void SetButtonColor()
    {
        switch (gameObject.name)
        {
            case "Button_Cyan":
                colorType = 0;
                buttonColor.color = ColorManager.Cyan;
                break;
            case "Button_Magenta":
                colorType = 1;
                buttonColor.color = ColorManager.Magenta;
                break;
            case "Button_Yellow":
                colorType = 2;
                buttonColor.color = ColorManager.Yellow;
                break;
            case "Button_Black":
                colorType = 3;
                buttonColor.color = ColorManager.Black;
                break;
        }

        if (GameEngine.mode == GameEngine.GameMode.Color_2)
        {
            // Keeps only the two chosen colors; with chosen colors 0 and 2, magenta (1) and black
            // (3) are hidden.
            if (colorType != GameEngine.ColorMode_Color_1 && colorType != GameEngine.ColorMode_Color_2)
                gameObject.SetActive(false);
        }

        transform.parent.GetComponent<UIGrid>().enabled = true;
    }

    public void OnPress(bool pressed) {
        if(pressed == true)
        {
            if(GameEngine.bPressed == false)
            {
                switch (button.name)
                {
                    case "Button_Cyan":
                        isCyan = true;
                        break;
                    case "Button_Magenta":
                        isMagenta = true;
                        break;
                    case "Button_Yellow":
                        isYellow = true;
                        break;
                    case "Button_Black":
                        isBlack = true;
                        break;
                }

                GameEngine.bPressed = true;
                // Obj_Data is indexed by QueueStack before MovingQueue runs, so a press when every
                // placed goal already has a shot queued adds nothing.
                if (GameEngine.QueueStack < GameEngine.Obj_Data.Count)
                {
                    queue = new ObjectQueue(GameEngine.Obj_Data[GameEngine.QueueStack].Pos, isCyan, isMagenta, isYellow, isBlack, false);
                    engine.MovingQueue(queue);
                }
            }

            else if (GameEngine.Obj_Queue[GameEngine.Obj_Queue.Count - 1].Pos == GameEngine.Obj_Data[GameEngine.QueueStack-1].Pos)
            {
                // Reached while another button is held, and only when the newest queued entry sits
                // at the position of goal QueueStack-1; this adds the new color to the flags still
                // set from the first press.
                switch (button.name)
                {
                    case "Button_Cyan":
                        isCyan = true;
                        break;
                    case "Button_Magenta":
                        isMagenta = true;
                        break;
                    case "Button_Yellow":
                        isYellow = true;
                        break;
                    case "Button_Black":
                        isBlack = true;
                        break;
                }

                // Replaces rather than appends: cyan held and then yellow pressed yields one entry
                // with bCyan, bYellow and bDoubleColor all true.
                queue = new ObjectQueue(GameEngine.Obj_Queue[GameEngine.Obj_Queue.Count - 1].Pos, isCyan, isMagenta, isYellow, isBlack, true);
                GameEngine.Obj_Queue[GameEngine.Obj_Queue.Count - 1] = queue;

                // If that merged shot is the only one queued and the ball is already flying, the
                // newest spread, if one is shown, is recolored at once to show the change.
                if (GameEngine.Obj_Queue.Count == 1 && Ball.bShoot == true && GameEngine.ColorSpread.Count > 0)
                {
                    GameEngine.ColorSpread[GameEngine.ColorSpread.Count - 1].GetComponent<ColorSpread>().Coloring();
                }
            }
        }
        else
        {
            // Any release ends the gesture for every button, even while another is still down.
            GameEngine.bPressed = false;
            isCyan = false;
            isMagenta = false;
            isYellow = false;
            isBlack = false;
        }
        
    }

    private void Update()
    {
        // Highlighting runs only in two-color mode while the tutorial flag is set. Every button
        // recomputes its state each frame from the shared phase, and any phase above 9 clears the
        // flag.
        if (GameEngine.mode == GameEngine.GameMode.Color_2 && engine.bStartTutorial)
        {
            // Phases 0 to 3 enlarge the first chosen color's button to 1.25 with arrow and
            // particle shown; the others go back to scale 1 with both hidden.
            if (engine.nTutorialPhase < 4)
            {
                if (colorType == GameEngine.ColorMode_Color_1)
                {
                    transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
                    if (!Arrow.activeInHierarchy)
                        Arrow.SetActive(true);
                    if (!Particle.activeInHierarchy)
                        Particle.SetActive(true);
                }
                else
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    if (Arrow.activeInHierarchy)
                        Arrow.SetActive(false);
                    if (Particle.activeInHierarchy)
                        Particle.SetActive(false);
                }
            }
            else if (engine.nTutorialPhase < 8)
            {
                // Phases 4 to 7 do the same for the second color.
                if (colorType == GameEngine.ColorMode_Color_2)
                {
                    transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
                    if (!Arrow.activeInHierarchy)
                        Arrow.SetActive(true);
                    if (!Particle.activeInHierarchy)
                        Particle.SetActive(true);
                }
                else
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                    if (Arrow.activeInHierarchy)
                        Arrow.SetActive(false);
                    if (Particle.activeInHierarchy)
                        Particle.SetActive(false);
                }
            }
            else if (engine.nTutorialPhase == 8)
            {
                // Once per button, on the first frame of phase 8, the arrow moves to local (0,
                // 170, 0), its TweenPosition restarts and the particle is switched off and on.
                // After that every active button stays enlarged.
                if (!bArrowTiming)
                {
                    Particle.SetActive(false);
                    bArrowTiming = true;
                    Arrow.transform.localPosition = new Vector3(0, 170, 0);
                    Arrow.GetComponent<TweenPosition>().ResetToBeginning();
                    Particle.SetActive(true);
                }
                transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
                if (!Arrow.activeInHierarchy)
                    Arrow.SetActive(true);
                if (!Particle.activeInHierarchy)
                    Particle.SetActive(true);
            }
            else if (engine.nTutorialPhase == 9)
            {
                // Phase 9 returns to scale 1, enables UIButtonScale and hides the arrow, leaving
                // the particle as it is.
                transform.localScale = new Vector3(1f, 1f, 1f);
                GetComponent<UIButtonScale>().enabled = true;
                if (Arrow.activeInHierarchy)
                    Arrow.SetActive(false);
            }
            else
                engine.bStartTutorial = false;
        }
    }

}
