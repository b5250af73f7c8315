/*
 * Shows the player's current state name on a child debug list view, refreshing on every OnEnter
 * event and once at start.
 */
using UnityEngine;

public class PlayerDebugController : MonoBehaviour
{
    private PlayerController controller;
    private DebugListViewScript debugListViewScript;

    private void Start ()
    {
        controller = GetComponent<PlayerController> ();
        controller.OnEnter += UpdateBillboardText;
        debugListViewScript = GetComponentInChildren<DebugListViewScript> ();
        UpdateBillboardText ();
    }

    public void UpdateBillboardText ()
    {
        // Without a child DebugListViewScript, nothing is shown.
        if (debugListViewScript)
            debugListViewScript.SetTextField1 (controller.State.StateName);
    }
}
