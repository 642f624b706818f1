/*
 * Cycles its sprite through green, yellow, white, black and blue at half alpha, 0.05 seconds per
 * step, while the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeverColor : MonoBehaviour {

    SpriteRenderer sprite;

    private void OnEnable()
    {
        sprite = GetComponent<SpriteRenderer>();

        StartCoroutine(ColorChange());
    }

    private IEnumerator ColorChange()
    {
        sprite.color = new Color(Color.green.r, Color.green.g, Color.green.b,0.5f);
        yield return new WaitForSeconds(0.05f);
        sprite.color = new Color(Color.yellow.r, Color.yellow.g, Color.yellow.b, 0.5f);
        yield return new WaitForSeconds(0.05f);
        sprite.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.5f);
        yield return new WaitForSeconds(0.05f);
        sprite.color = new Color(Color.black.r, Color.black.g, Color.black.b, 0.5f);
        yield return new WaitForSeconds(0.05f);
        sprite.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.5f);
        yield return new WaitForSeconds(0.05f);
        sprite.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.5f);
        yield return new WaitForSeconds(0.05f);

        // Each pass starts the next one, so the cycle repeats without end. Disabling the object
        // stops the chain, and OnEnable begins it again.
        StartCoroutine(ColorChange());
    }
}
