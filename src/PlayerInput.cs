using UnityEngine;

/// <summary>
/// The hero's touch input: a touch on the left half of the screen queues a left attack, on the
/// right half a right attack. Disabling the component ignores touches (the pause does so).
/// </summary>
public class PlayerInput : MonoBehaviour
{
    private PlayerController playerController;

    private void Awake ()
    {
        playerController = GetComponent<PlayerController> ();
    }

    private void Update ()
    {
        if (!Input.GetMouseButtonDown (0))
            return;

        if (Input.mousePosition.x < Screen.width / 2f)
            playerController.EnqueueAttack (Attack.left);
        else
            playerController.EnqueueAttack (Attack.right);
    }
}
