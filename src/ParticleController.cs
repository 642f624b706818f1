/*
 * At start, turns off this particle system's emission for ResolutionMode 1 or when visual effects
 * are off. It turns emission on for mode 2 with effects on; any other mode keeps the default.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour
{
    private ParticleSystem.EmissionModule particle;

	void Start ()
    {
        particle = GetComponent<ParticleSystem>().emission;

        if (PlayerData.ResolutionMode == 1 || !PlayerData.VisualEffect)
            particle.enabled = false;
        else if (PlayerData.ResolutionMode == 2 && PlayerData.VisualEffect)
            particle.enabled = true;
	}
}
