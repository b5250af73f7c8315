using GameServer;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The first scene's script: loads the meta data and the player's account, fills the session,
/// sets up each map's unlock listener, applies the player's settings (which schedules
/// the local notifications) and opens the world map.
/// </summary>
public class Preload : MonoBehaviour
{
    void Start()
    {
        MetaData metaData = CacheData<MetaData>.Load();
        metaData.DeriveData();
        Session.metaData = metaData;

        User user = JsonConvert.DeserializeObject<User>(Server.Login());
        // An account without settings keeps the ones saved on this device.
        if (user.settings == null)
        {
            user.settings = User.Settings;
        }
        Session.User = user;
        Session.LeaderboardData = JsonConvert.DeserializeObject<LeaderboardData>(Server.Leaderboards());

        // Created once the session is filled, since each takes its first snapshot of the locks.
        // Each map clears what it has announced, so each keeps its own record.
        WorldMapController.UnlockListener = new UnlockListener();
        RegionalMapController.UnlockListener = new UnlockListener();

        user.RefreshUserSettings();
        // The UI tutorials run on every map scene, the world map included, so their runner starts here.
        _ = MonoBehaviorSingleton<UITutorialMasterController>.Instance;
        NavigationUtility.GoToWorldMap();
    }
}
