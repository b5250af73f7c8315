using System.Collections;
using UnityEngine;

/// <summary>
/// Flashes an actor through its HueShift: a flash shows the colour in full for holdDuration, then
/// fades it out over fadeDuration. A new flash replaces a running one.
/// </summary>
public class FlashComponent : MonoBehaviour
{
    public HueShift hueShift;
    public Color flashColor = Color.white;
    public float holdDuration = 0.1f;
    public float fadeDuration = 0.2f;

    private IEnumerator flashEnumerator;

    private void Awake ()
    {
        if (hueShift == null)
            hueShift = GetComponentInChildren<HueShift> ();

        if (hueShift == null)
            hueShift = gameObject.AddComponent<HueShift> ();
    }

    public void StartFlash ()
    {
        StartFlash (flashColor, holdDuration);
    }

    public void StartFlash (Color color, float hold)
    {
        StopFlash ();
        flashEnumerator = Flash (color, hold);
        StartCoroutine (flashEnumerator);
    }

    /// <summary>
    /// Stops any flash and shows the actor's own colours.
    /// </summary>
    public void ResetToBase ()
    {
        StopFlash ();
        hueShift.SetFlashColor (flashColor, 0);
    }

    private void StopFlash ()
    {
        if (flashEnumerator != null)
            StopCoroutine (flashEnumerator);

        flashEnumerator = null;
    }

    private IEnumerator Flash (Color color, float hold)
    {
        hueShift.SetFlashColor (color, 1);

        if (hold > 0)
            yield return new WaitForSeconds (hold);

        float startTime = Time.time;
        float progress = 0;

        while (progress < 1) {
            progress = (Time.time - startTime) / fadeDuration;
            hueShift.SetFlashColor (color, Mathf.Lerp (1, 0, progress));
            yield return null;
        }

        flashEnumerator = null;
    }
}
