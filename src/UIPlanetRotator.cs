/*
 * Animates a planet in the UI by writing a phase value into its renderer's material every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlanetRotator : MonoBehaviour
{
    private static readonly int PHASE_SHADER_ID = Shader.PropertyToID(PHASE_SHADER_NAME);

    public float speed;

    private UIMeshRenderer renderer;
    private MaterialPropertyBlock mpb;

    private const string PHASE_SHADER_NAME = "_Phase";

    private void Awake()
    {       
        if (renderer == null)
        {
            renderer = GetComponent<UIMeshRenderer>();
        }
    }

    private void UpdatePhase()
    {
        // Uses Unity's unscaled clock, so the rotation continues whatever Time.timeScale is; a
        // speed of 0.1 advances the phase by 0.1 per second.
        renderer.materialForRendering.SetFloat(PHASE_SHADER_ID, Time.unscaledTime * speed);
    }

    private void Update()
    {
        UpdatePhase();
    }
}
