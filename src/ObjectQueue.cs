/*
 * One queued shot: the goal position it targets and the palette colors it carries. bDoubleColor
 * marks a shot merged from two held buttons.
 */
using UnityEngine;

public class ObjectQueue{

    public Vector3 Pos;
    public bool bCyan;
    public bool bMagenta;
    public bool bYellow;
    public bool bBlack;
    public bool bDoubleColor;

    public ObjectQueue() { }

    public ObjectQueue(Vector3 pos, bool cyan, bool magenta, bool yellow, bool black, bool doubleColor) {
        Pos = pos;
        bCyan = cyan;
        bMagenta = magenta;
        bYellow = yellow;
        bBlack = black;
        bDoubleColor = doubleColor;
    }
}
