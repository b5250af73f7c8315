/*
 * Drives one level node on the regional map. It shows the node's locked or unlocked look, star
 * progress, gate, label and selection highlight for the session's current difficulty. Taps go to a
 * locked message, a gate dialog or the level info dialog. SetUp stores the definition and the
 * owning map, then Refresh rebuilds the look from current progress; the map calls Refresh again on
 * every node through ResetAllNodes. The first Refresh that finds the node unlocked also lays
 * pooled dots along a curve back to the parent node. Press feedback comes through the Clickable
 * methods, which darken and then restore the node tint.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LevelNodeController : MonoBehaviour, Clickable
{
    /// <summary>
    /// Paired by index with unCompletedStarSprites. The loops below read both lists up to this
    /// list's Count, so the other list must be at least as long.
    /// </summary>
    public List<SpriteRenderer> completedStarSprites;
    public List<SpriteRenderer> unCompletedStarSprites;
    public LeaderboardStandingUIController leaderboardStandingUIController;
    public GameObject lockedNode;
    public GameObject unlockedNode;
    public GameObject gate;
    public string unlockParticleName = "MapNodeUnlock";
    public GameObject highlightGameObject;
    public GameObject playArrow;
    public GameObject offsetGameObject;
    public GameObject unlockParticlePosition;

    public SpriteRenderer[] coloredSpriteRenderers;

    public TextMeshPro levelText;

    public Collider clickCollider;

    private RegionalMapController regionalMapController;

    public LevelDefinition levelDefinition;
    /// <summary>
    /// Makes the parent connection get built only once per SetUp. Refresh runs again on every
    /// ResetAllNodes, and without this flag it would pull another set of dots from the pool each
    /// time.
    /// </summary>
    bool connectionSet = false;
    /// <summary>
    /// Holds the gate state seen at SetUp or at the last gate opening. SetUpUnlocked compares it
    /// with the definition's current Gated value to spot a gate that has just opened.
    /// </summary>
    private bool gated;

    void Clickable.ButtonUp()
    {
        // Undoes the pressed look: white on the node's sprites, then the difficulty tint again on
        // the tinted subset, the same tint Refresh applies.
        gameObject.ColorSpriteRenderers(Color.white);
        GameObjectUtility.SetColor(coloredSpriteRenderers, Session.GameDifficultyDefinition.nodeColor);
    }

    void Clickable.ButtonDown()
    {
        gameObject.ColorSpriteRenderers(Color.gray);
        // Unity's Color division also halves alpha, so alpha is copied back. For example,
        // nodeColor (1, 0.6, 0.2, 0.8) gives (0.5, 0.3, 0.1, 0.8): darker, but no more
        // transparent.
        var color = Session.GameDifficultyDefinition.nodeColor / 2;
        color.a = Session.GameDifficultyDefinition.nodeColor.a;
        GameObjectUtility.SetColor(coloredSpriteRenderers, color);
    }

    float Clickable.MaxTouchMovedDistance()
    {
        return MapConstants.Instance.maxClickTouchMovedDistance;
    }
    
    bool Clickable.LocksCameraMovement()
    {
        return false;
    }

    /// <summary>
    /// Must run before Refresh, which dereferences levelDefinition without a null check. It resets
    /// connectionSet so that a reused pooled node draws its connection again.
    /// </summary>
    public void SetUp(LevelDefinition levelDefinition_, RegionalMapController regionalMapController_)
    {
        levelDefinition = levelDefinition_;
        regionalMapController = regionalMapController_;
        connectionSet = false;
        gated = levelDefinition.Gated;
        Refresh();
    }

    public void Refresh()
    {
        if (Unlocked)
        {
            SetUpUnlocked();
            // Only unlocked nodes draw the path back to their parent, so the path appears the
            // first time the node is found unlocked.
            if (!connectionSet)
            {
                SetupConnectionToParent();
                connectionSet = true;
            }
        }
        else
        {
            SetUpLocked();
        }
        
        // Each node shows its own level standing for the current difficulty and passes no region.
        leaderboardStandingUIController.Reload(Session.LeaderboardData.LevelKey(levelDefinition, Session.GameDifficultyDefinition), null, levelDefinition, Session.GameDifficultyDefinition);

        // The gate graphic shows only on unlocked levels, since a locked node already uses the
        // locked look.
        gate.SetActive(Unlocked && levelDefinition.Gated);
        levelText.gameObject.SetActive(Unlocked);

        levelText.text = levelDefinition.nodeDisplayName;
        // Only the node of the last level chosen at this difficulty is highlighted. Clicked saves
        // that choice and then refreshes all nodes, so the highlight moves.
        highlightGameObject.SetActive(User.Settings.LastSelectedLevelDefinition(Session.GameDifficultyDefinition) == levelDefinition);
        
        GameObjectUtility.SetColor(coloredSpriteRenderers, Session.GameDifficultyDefinition.nodeColor);
    }

    /// <summary>
    /// Plays only sound and a particle burst and changes no node state; Refresh and SetUpUnlocked
    /// drive the visuals.
    /// </summary>
    public void AnimateUnlock()
    {
        MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelUnlocked);
        ParticleController.PlayParticle(unlockParticleName, unlockParticlePosition.transform.position, true);
    }

    public void SetUpLocked()
    {
        lockedNode.SetActive(true);
        unlockedNode.SetActive(false);

        // Locked nodes show no stars at all, neither earned nor empty.
        for (int i = 0; i < completedStarSprites.Count; ++i)
        {
            completedStarSprites[i].gameObject.SetActive(false);
            unCompletedStarSprites[i].gameObject.SetActive(false);
        }
    }

    public void SetUpUnlocked()
    {
        offsetGameObject.SetActive(true);

        clickCollider.enabled = true;

        lockedNode.SetActive(false);
        unlockedNode.SetActive(true);

        if (!levelDefinition.Endless)
        {
            // Stars fill from the first slot. With starCount 2 and three slots, slots 0 and 1 show
            // earned stars and slot 2 shows an empty one.
            int starCount = levelDefinition.StarCount(Session.GameDifficultyDefinition);
            for (int i = 0; i < completedStarSprites.Count; ++i)
            {
                completedStarSprites[i].gameObject.SetActive(i + 1 <= starCount);
                unCompletedStarSprites[i].gameObject.SetActive(i + 1 > starCount);
            }
        }
        else
        {
            // Endless levels have no star rating, so both sets stay hidden.
            for (int i = 0; i < completedStarSprites.Count; ++i)
            {
                completedStarSprites[i].gameObject.SetActive(false);
                unCompletedStarSprites[i].gameObject.SetActive(false);
            }
        }
        // Fires when a level that was gated is no longer gated and queues the unlock animation. It
        // then records the new state so later refreshes do not replay the animation.
        if (gated && !levelDefinition.Gated)
        {
            MonoBehaviorSingleton<ExecuteQueue>.Instance.Enqueue(new LevelNodeAnimateExecutable(this));
            gated = levelDefinition.Gated;
        }
    }

    public void LateUpdate()
    {
        // Runs every frame after all Update calls, so the play arrow follows unlock, difficulty
        // and tutorial changes without waiting for a Refresh. The arrow stays hidden while a
        // tutorial runs.
        playArrow.SetActive(Unlocked && levelDefinition.ShowPlayArrowForGameDifficulty(Session.GameDifficultyDefinition) && !MonoBehaviorSingleton<UITutorialMasterController>.Instance.TutorialActivated);
    }

    /// <summary>
    /// False when there is no definition, so a node that was never set up counts as locked.
    /// </summary>
    public bool Unlocked => levelDefinition != null && levelDefinition.UnlockedForGameDifficulty(Session.GameDifficultyDefinition);


    public void Clicked()
    {
        if (levelDefinition == null)
        {
            Debug.Log("LevelNodeController.Clicked - No LevelDefinition loaded");
            return;
        }

        var gatedByStarCount = levelDefinition.GatedByStarCount;
        var gatedByHero = levelDefinition.GatedByHero;

        // Checks run in priority order: a locked level only gets a message, then the star gate is
        // checked, then the hero gate. Only a fully open level reaches the info dialog.
        if (!Unlocked)
        {
            MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelLockedSelect );
            GenericDialogController.ShowDialogWithMessage(StringUtility.Localize("_message_beat_earlier_levels", levelDefinition.displayName));
        }
        else if (gatedByStarCount)
        {
            MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelGatedSelect);
            DialogController.Get<StarGateDialogController>().ShowWithLevelNodeController(this);
        }
        else if (gatedByHero)
        {
            MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelGatedSelect);
            DialogController.Get<HeroGateDialogController>().ShowWithLevelNodeController(this);
        }
        else
        {
            // If Camera.main is null or lacks the map camera component, the camera simply stays
            // where it is.
            if (Camera.main != null)
            {
                var cameraMapController = Camera.main.GetComponent<CameraMapController>();
                if (cameraMapController)
                {
                    cameraMapController.MoveToPosition(new Vector3(levelDefinition.xPosition, levelDefinition.yPosition, cameraMapController.transform.position.z));
                }
            }

            MonoBehaviorSingleton<SoundController>.Instance.PlayAudioClip(Session.Sounds.levelUnlockedSelect);
            // The selection is saved before ResetAllNodes, so every node's Refresh moves the
            // highlight to this node.
            User.Settings.SetLastSelectedLevelDefinition(Session.GameDifficultyDefinition, levelDefinition);
            DialogController.Get<LevelInfoDialogController>().ShowWithLevelDefinition(levelDefinition);
            regionalMapController.ResetAllNodes();
        }
    }

    void SetupConnectionToParent()
    {
        // Looks up the levels of the session's region by name, so this node must belong to that
        // region.
        var levelDefinitions = MetaData.Instance.LevelDefinitionsByRegion.ValueForKey(Session.RegionDefinition.regionName);

        var p2 = levelDefinition;
        var p1Key = p2.parent;
        // With no parent found, no connection is drawn, which is the case for a region's first
        // level.
        var p1 = levelDefinitions.ValueForKey(p1Key);
        if (p1 != null)
        {
            var p0Key = p1.parent;
            // Builds the chain grandparent, parent, this node, first child. The two outer keys are
            // looked up with p1 and p2 passed as the second argument.
            var p3Key = p2.children.ElementAtIndex(0);

            var p0 = levelDefinitions.ValueForKey(p0Key, p1);
            var p3 = levelDefinitions.ValueForKey(p3Key, p2);

            SetupConnection(p0, p1, p2, p3);
        }
    }

    /// <summary>
    /// Draws a curve from node1 to node2; node0 and node3 only set the end directions. The path
    /// leaves node1 along the node0-to-node2 direction and reaches node2 along the node1-to-node3
    /// direction. The child's own segment leaves node2 along that same direction, so the path bends
    /// smoothly through each node.
    /// </summary>
    void SetupConnection(LevelDefinition node0, LevelDefinition node1, LevelDefinition node2, LevelDefinition node3)
    {
        Vector3 node0Pos = new Vector3(node0.xPosition, node0.yPosition);
        Vector3 node1Pos = new Vector3(node1.xPosition, node1.yPosition);
        Vector3 node2Pos = new Vector3(node2.xPosition, node2.yPosition);
        Vector3 node3Pos = new Vector3(node3.xPosition, node3.yPosition);

        Vector3 point0toPoint2 = (node2Pos - node0Pos).normalized;
        Vector3 point3toPoint1 = (node1Pos - node3Pos).normalized;

        // Both ends are pushed off the node centers by minimumConnectionDistanceToNode along their
        // tangents, so dots do not sit under the node sprites.
        Vector3 p1 = node1Pos + point0toPoint2 * MapConstants.Instance.minimumConnectionDistanceToNode;
        Vector3 p2 = node2Pos + point3toPoint1 * MapConstants.Instance.minimumConnectionDistanceToNode;

        float distance = (p1 - p2).magnitude;

        // Control points sit a third of the end-to-end distance out along each tangent.
        Vector3 c1 = p1 + point0toPoint2 * distance / 3;
        Vector3 c2 = p2 + point3toPoint1 * distance / 3;

        // Dots go at t = i/count for i from 1 to count-1, which skips both ends. For example,
        // distance 5 with spacing 2 gives count ceil(2.5)+1 = 4, so three dots land at t 0.25, 0.5
        // and 0.75.
        int count = (int)Mathf.Ceil(distance / MapConstants.Instance.distanceBetweenConnections) + 1;
        for (int i = 1; i < count; i++)
        {
            float t = (float)i / (float)count;
            Vector3 pixel = Utility.Bezier(p1, c1, c2, p2, t);
            GameObject connection = MonoBehaviorSingleton<GameObjectPool>.Instance.Retrieve("MapConnectionNode");
            // Dots are parented to the node's parent, so they sit beside the nodes rather than
            // under this one.
            connection.transform.parent = transform.parent;
            connection.transform.position = pixel;
        }
    }
}
