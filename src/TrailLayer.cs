/*
 * At start, sets the attached trail's sorting order to 12, so it draws above renderers with a
 * lower order.
 */
using UnityEngine;

public class TrailLayer : MonoBehaviour {
    
    private TrailRenderer trail;

	void Start () {
        trail = GetComponent<TrailRenderer>();
        trail.sortingOrder = 12;
    }
}
