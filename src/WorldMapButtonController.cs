/*
 * Hooks a UI button on Awake so that pressing it goes to the world map.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMapButtonController : MonoBehaviour
{
    public Button worldMapButton;

    public void Awake()
    {
        worldMapButton.onClick.AddListener(OnWorldMapButtonPressed);
    }

    void OnWorldMapButtonPressed()
    {
        NavigationUtility.GoToWorldMap();
    }
}
