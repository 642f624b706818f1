/*
 * At start, sets each label's font from PlayerData.Font and its text from Global.Strings[0],
 * skipping entry 0.
 */
using UnityEngine;

public class StringManager : MonoBehaviour
{
    public UILabel[] Strings;

    void Start()
    {
        for (int i = 0; i < Strings.Length; i++)
        {
            Strings[i].bitmapFont = Global.Fonts[PlayerData.Font];
            Strings[i].text = Global.Strings[0][i +1];
        }
    }
}
