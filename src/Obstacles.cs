/*
 * Decides the colour of an obstacle each time it is enabled, and records the choice. Awake fills a
 * four-entry colour table in the order cyan, magenta, yellow, black. OnEnable caches the engine
 * and the sprite, then ColorSetting sets the four colour flags, tints either the main sprite or
 * the two half sprites, and wraps the flags into Obstacle_Data. ColorSetting reads the static
 * GameEngine state (start flag, mode, the two Color_2 mode colours and the Obj_Data history) and
 * the engine's tutorial counters. In Color_4 it passes single-colour obstacles to CheckPrevColor.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour
{
    private GameEngine engine;
    private SpriteRenderer Glow;

    /// <summary>
    /// Replaced on every enable, so it always holds the flags of the latest colour choice with a
    /// zero position.
    /// </summary>
    public ObjectQueue Obstacle_Data = new ObjectQueue();

    public bool isCyan;
    public bool isMagenta;
    public bool isYellow;
    public bool isBlack;
    /// <summary>
    /// Only read in this class, never assigned; it chooses between one tinted sprite and two tinted
    /// halves.
    /// </summary>
    public bool isDoubleColor;
    public int type;

    private SpriteRenderer spr;
    public SpriteRenderer spr_half_1;
    public SpriteRenderer spr_half_2;
    /// <summary>
    /// Colour code 0 to 3 (cyan, magenta, yellow, black) for single obstacles, or pair index 0 to 5
    /// for Color_4 double obstacles.
    /// </summary>
    private int ran;
    public int mode_2_Color_1;
    public int mode_2_Color_2;
    /// <summary>
    /// Indexed by the same 0 to 3 colour code as the GameEngine mode colours, so the Color_2 double
    /// case can tint its halves directly by code.
    /// </summary>
    private Color[] color;

    /// <summary>
    /// Percent chance, compared against a roll of 0 to 99 in CheckPrevColor, of forcing a repeat of
    /// the previous colour.
    /// </summary>
    private int ChanceToEqual = 35;

    void Awake()
    {
        // Built in Awake so the table exists before the first OnEnable, which Unity runs after
        // Awake when the object activates.
        color = new Color[4];
        color[0] = ColorManager.Cyan;
        color[1] = ColorManager.Magenta;
        color[2] = ColorManager.Yellow;
        color[3] = ColorManager.Black;
    }
	
    void OnEnable()
    {
        // Runs on every enable, so each reactivation picks the colour again; it needs an active
        // object named GameEngine with that component.
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();

        spr = GetComponent<SpriteRenderer>();
        ColorSetting();
    }

    private void ColorSetting()
    {
        // The flags are cleared first because the switches below only set them. If the game has
        // not started, they stay false, no sprite is tinted, and Obstacle_Data records a
        // colourless obstacle.
        isCyan = false; isMagenta = false; isYellow = false; isBlack = false;

        if (GameEngine.bGameStart)
        {
            if (GameEngine.mode == GameEngine.GameMode.Color_2)
            {
                if (!isDoubleColor)
                {
                    // Tutorial order: while the counter is 0 to 4, every single obstacle takes
                    // mode colour 1. From 5 to 8 it takes mode colour 2. From 9 on, or outside the
                    // tutorial, it is a coin flip.
                    if (engine.nTutorialStack < 5 && engine.bStartTutorial)
                        ran = GameEngine.ColorMode_Color_1;
                    else if(engine.nTutorialStack >= 5 && engine.nTutorialStack < 9 && engine.bStartTutorial)
                        ran = GameEngine.ColorMode_Color_2;
                    else
                    {
                        // Random.Range with int bounds excludes the maximum, so r is 0 or 1 and
                        // each mode colour has a 50% chance.
                        int r = Random.Range(0, 2);
                        if (r == 0)
                            ran = GameEngine.ColorMode_Color_1;
                        else
                            ran = GameEngine.ColorMode_Color_2;
                    }
                }
            }
            else
            {
                // Outside Color_2, a single obstacle draws one of four colours, and a double
                // obstacle draws one of the six unordered pairs of four colours.
                if (!isDoubleColor)
                    ran = Random.Range(0, 4);
                else
                    ran = Random.Range(0, 6);
            }

            if (!isDoubleColor)
            {

                // Only Color_4 biases toward the previous colour. In Color_2, ran already holds
                // one of the two mode colours.
                if (GameEngine.mode == GameEngine.GameMode.Color_4)
                {
                    CheckPrevColor();
                }
                else
                {
                    // ran is a colour code here, so case 0 to 3 sets the matching flag and the
                    // matching ColorManager tint.
                    switch (ran)
                    {
                        case 0: isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; break;
                        case 1: isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; break;
                        case 2: isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; break;
                        case 3: isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; break;
                    }
                }
            }
            else
            {
                // In Color_2 a double obstacle always carries both mode colours, and ran is
                // unused. If both mode colours are the same, only one flag ends up set.
                if (GameEngine.mode == GameEngine.GameMode.Color_2)
                {
                    switch (GameEngine.ColorMode_Color_1)
                    {
                        case 0: isCyan = true; break;
                        case 1: isMagenta = true; break;
                        case 2: isYellow = true; break;
                        case 3: isBlack = true; break;
                    }
                    switch (GameEngine.ColorMode_Color_2)
                    {
                        case 0: isCyan = true; break;
                        case 1: isMagenta = true; break;
                        case 2: isYellow = true; break;
                        case 3: isBlack = true; break;
                    }
                    // The halves are tinted straight from the colour table by mode code, and the
                    // main sprite is set to black, as in every double case.
                    spr_half_1.color = color[GameEngine.ColorMode_Color_1];
                    spr_half_2.color = color[GameEngine.ColorMode_Color_2];
                    spr.color = new Color(0, 0, 0);
                }
                else
                {
                    // Each pair index maps to a fixed pair, with the lower colour code on half 1:
                    // 0 cyan-magenta, 1 cyan-yellow, 2 cyan-black, 3 magenta-yellow, 4
                    // magenta-black, 5 yellow-black.
                    switch (ran)
                    {
                        case 0: isCyan = true; isMagenta = true; isYellow = false; isBlack = false; spr_half_1.color = ColorManager.Cyan; spr_half_2.color = ColorManager.Magenta; spr.color = new Color(0, 0, 0); break;
                        case 1: isCyan = true; isMagenta = false; isYellow = true; isBlack = false; spr_half_1.color = ColorManager.Cyan; spr_half_2.color = ColorManager.Yellow; spr.color = new Color(0, 0, 0); break;
                        case 2: isCyan = true; isMagenta = false; isYellow = false; isBlack = true; spr_half_1.color = ColorManager.Cyan; spr_half_2.color = ColorManager.Black; spr.color = new Color(0, 0, 0); break;
                        case 3: isCyan = false; isMagenta = true; isYellow = true; isBlack = false; spr_half_1.color = ColorManager.Magenta; spr_half_2.color = ColorManager.Yellow; spr.color = new Color(0, 0, 0); break;
                        case 4: isCyan = false; isMagenta = true; isYellow = false; isBlack = true; spr_half_1.color = ColorManager.Magenta; spr_half_2.color = ColorManager.Black; spr.color = new Color(0, 0, 0); break;
                        case 5: isCyan = false; isMagenta = false; isYellow = true; isBlack = true; spr_half_1.color = ColorManager.Yellow; spr_half_2.color = ColorManager.Black; spr.color = new Color(0, 0, 0); break;
                    }
                }
            }
        }

        // Built after all branches, so the entry reflects the final flags, including the all-false
        // case.
        Obstacle_Data = new ObjectQueue(Vector3.zero, isCyan, isMagenta, isYellow, isBlack, isDoubleColor);
    }

    /// <summary>
    /// Biases the colour toward the last Obj_Data entry, but only once the list holds at least two
    /// entries. If that entry is single-coloured, a roll below ChanceToEqual copies its colour;
    /// otherwise ran decides. Example: after a cyan entry, 35% forced repeats plus a quarter of the
    /// other 65% from ran give cyan about a 51.25% chance. With a double-coloured entry or too
    /// little history, ran alone decides.
    /// </summary>
    private void CheckPrevColor()
    {
        if (GameEngine.Obj_Data.Count > 1)
        {
            // Rolled once, from 0 to 99, and shared by whichever colour branch matches.
            int checkPercent = Random.Range(0, 100);

            // If the previous entry is single-coloured but has no flag set, none of the four
            // branches runs, and this obstacle keeps every flag cleared and its sprite untinted.
            if (!GameEngine.Obj_Data[GameEngine.Obj_Data.Count - 1].bDoubleColor)
            {
                if (GameEngine.Obj_Data[GameEngine.Obj_Data.Count - 1].bCyan)
                {
                    if (checkPercent < ChanceToEqual) { isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; }
                    else
                    {
                        switch (ran)
                        {
                            case 0: isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; break;
                            case 1: isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; break;
                            case 2: isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; break;
                            case 3: isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; break;
                        }
                    }
                }
                if (GameEngine.Obj_Data[GameEngine.Obj_Data.Count - 1].bMagenta)
                {
                    if (checkPercent < ChanceToEqual) { isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; }
                    else
                    {
                        switch (ran)
                        {
                            case 0: isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; break;
                            case 1: isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; break;
                            case 2: isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; break;
                            case 3: isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; break;
                        }
                    }
                }
                else if (GameEngine.Obj_Data[GameEngine.Obj_Data.Count - 1].bYellow)
                {
                    if (checkPercent < ChanceToEqual) { isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; }
                    else
                    {
                        switch (ran)
                        {
                            case 0: isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; break;
                            case 1: isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; break;
                            case 2: isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; break;
                            case 3: isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; break;
                        }
                    }
                }
                else if (GameEngine.Obj_Data[GameEngine.Obj_Data.Count - 1].bBlack)
                {
                    if (checkPercent < ChanceToEqual) { isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; }
                    else
                    {
                        switch (ran)
                        {
                            case 0: isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; break;
                            case 1: isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; break;
                            case 2: isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; break;
                            case 3: isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; break;
                        }
                    }
                }
            }
            else
            {
                switch (ran)
                {
                    case 0: isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; break;
                    case 1: isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; break;
                    case 2: isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; break;
                    case 3: isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; break;
                }
            }
        }
        else
        {
            switch (ran)
            {
                case 0: isCyan = true; isMagenta = false; isYellow = false; isBlack = false; spr.color = ColorManager.Cyan; break;
                case 1: isCyan = false; isMagenta = true; isYellow = false; isBlack = false; spr.color = ColorManager.Magenta; break;
                case 2: isCyan = false; isMagenta = false; isYellow = true; isBlack = false; spr.color = ColorManager.Yellow; break;
                case 3: isCyan = false; isMagenta = false; isYellow = false; isBlack = true; spr.color = ColorManager.Black; break;
            }
        }
    }
}
