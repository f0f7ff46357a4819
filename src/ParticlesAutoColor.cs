using UnityEngine;
using BNG;
/// <summary>
/// Automatically set the color according to the directional light.
/// If no directional, do nothing
/// </summary>
public class ParticlesAutoColor : MonoBehaviour {
    private Light Sun;
    private ParticleSystem _particleSys;
    public bool UseSunColor = true;
    /// <summary>
    /// Set color
    /// </summary>
    private void Awake()
    {
        GameObject sunObject = GameObject.FindGameObjectWithTag("Sun");
        // Without a Sun-tagged Light, or with UseSunColor off, the authored colour stays.
        if (UseSunColor && sunObject != null && sunObject.GetComponent<Light>() != null)
        {
            _particleSys = this.gameObject.GetComponent<ParticleSystem>();
            // Keeps the authored alpha so only the RGB follows the sun.
            float customAlpha = _particleSys.main.startColor.color.a;
            var emi = _particleSys.emission;
            // Emission and playback are halted while the start colour changes, then resumed.
            emi.enabled = false;
            _particleSys.Stop();
            Sun = GameObject.FindGameObjectWithTag("Sun").GetComponent<Light>();//Get sun
            Color alteredColor = new Color(Sun.color.r, Sun.color.g, Sun.color.b, customAlpha);//Get sun color
            ParticleSystem.MainModule settings = _particleSys.main;
            settings.startColor = alteredColor;
            emi.enabled = true;
            _particleSys.Play();
        }
    }
    private void Update()
    {
    }
}
