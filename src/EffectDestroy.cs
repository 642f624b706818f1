/*
 * Hides its object one second after each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectDestroy : MonoBehaviour {
    private void OnEnable()
    {
        StartCoroutine(InActive());
    }

    private IEnumerator InActive()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
