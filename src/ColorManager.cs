/*
 * Holds the live four-color palette as static colors that the buttons and spread sprites read,
 * plus fixed copies of the starting values. Start fills both sets. When ChangeColor is called
 * repeatedly, it fades one live slot toward another slot's starting color and tells the engine
 * once the two match.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour {

    private GameEngine engine;

    public static Color Cyan;
    public static Color Magenta;
    public static Color Yellow;
    /// <summary>
    /// Live colors that ChangeColor overwrites, so anything reading them during a fade gets an
    /// in-between color.
    /// </summary>
    public static Color Black;

    public static float r = 0;
    public static float g = 0;
    public static float b = 0;

    public static Color Cyan_Origin;
    public static Color Magenta_Origin;
    public static Color Yellow_Origin;
    /// <summary>
    /// Set once in Start and never changed in this class, so fade targets stay fixed even while
    /// several live slots move.
    /// </summary>
    public static Color Black_Origin;

    /// <summary>
    /// Lerp fraction per call: each call closes 5% of the remaining gap.
    /// </summary>
    float changetime = 0.05f;

    void Start () {
        engine = GameObject.Find("GameEngine").GetComponent<GameEngine>();
        // Channels are written as 0 to 255 values divided by 255 to get Unity's 0 to 1 range.
        Cyan = new Color(0f / 255f, 191f / 255f, 224f / 255f);
        Magenta = new Color(255f / 255f, 160f / 255f, 160f / 255f);
        Yellow = new Color(155f / 255f, 225f / 255f, 135f / 255f);
        Black = new Color(192f / 255f, 132f / 255f, 243f / 255f);

        Cyan_Origin = Cyan;
        Magenta_Origin = Magenta;
        Yellow_Origin = Yellow;
        Black_Origin = Black;
    }

    /// <summary>
    /// Index 0 is cyan, 1 magenta, 2 yellow and 3 black. Each call sets the current slot to
    /// Lerp(current, target origin, 0.05). For a channel going from 0 to 1 that gives 0.05, then
    /// 0.0975, then about 0.143, the gap shrinking by a factor of 0.95 each time.
    /// engine.SetNextColor runs on any call where == finds the slot equal to its target. Equal
    /// indices, or values outside 0 to 3, match no case and change nothing.
    /// </summary>
    public void ChangeColor(int currentColor, int nextColor)
    {
        switch (currentColor) {
            case 0: //Cyan
                switch (nextColor)
                {
                    case 1:
                        Cyan = Color.Lerp(Cyan, Magenta_Origin, changetime);
                        if (Cyan == Magenta_Origin)
                            engine.SetNextColor();
                        break;
                    case 2:
                        Cyan = Color.Lerp(Cyan, Yellow_Origin, changetime);
                        if (Cyan == Yellow_Origin)
                            engine.SetNextColor();
                        break;
                    case 3:
                        Cyan = Color.Lerp(Cyan, Black_Origin, changetime);
                        if (Cyan == Black_Origin)
                            engine.SetNextColor();
                        break;
                }
                break;

            case 1: // Magenta
                switch (nextColor)
                {
                    case 0:
                        Magenta = Color.Lerp(Magenta, Cyan_Origin, changetime);
                        if (Magenta == Cyan_Origin)
                            engine.SetNextColor();
                        break;
                    case 2:
                        Magenta = Color.Lerp(Magenta, Yellow_Origin, changetime);
                        if (Magenta == Yellow_Origin)
                            engine.SetNextColor();
                        break;
                    case 3:
                        Magenta = Color.Lerp(Magenta, Black_Origin, changetime);
                        if (Magenta == Black_Origin)
                            engine.SetNextColor();
                        break;
                }
                break;

            case 2: //Yellow
                switch (nextColor)
                {
                    case 0:
                        Yellow = Color.Lerp(Yellow, Cyan_Origin, changetime);
                        if (Yellow == Cyan_Origin)
                            engine.SetNextColor();
                        break;
                    case 1:
                        Yellow = Color.Lerp(Yellow, Magenta_Origin, changetime);
                        if (Yellow == Magenta_Origin)
                            engine.SetNextColor();
                        break;
                    case 3:
                        Yellow = Color.Lerp(Yellow, Black_Origin, changetime);
                        if (Yellow == Black_Origin)
                            engine.SetNextColor();
                        break;
                }
                break;

            case 3: // Black
                switch (nextColor)
                {
                    case 0:
                        Black = Color.Lerp(Black, Cyan_Origin, changetime);
                        if (Black == Cyan_Origin)
                            engine.SetNextColor();
                        break;
                    case 1:
                        Black = Color.Lerp(Black, Magenta_Origin, changetime);
                        if (Black == Magenta_Origin)
                            engine.SetNextColor();
                        break;
                    case 2:
                        Black = Color.Lerp(Black, Yellow_Origin, changetime);
                        if (Black == Yellow_Origin)
                            engine.SetNextColor();
                        break;
                }
                break;
        }
    }
}
