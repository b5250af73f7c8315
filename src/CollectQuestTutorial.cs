/*
 * Walks the player through collecting a quest as a coroutine. It highlights the quest button and
 * polls each frame until a QuestDialogController exists. It then pins the dialog to a collectible
 * quest progress with scrolling off, and highlights that cell's collect button until the progress
 * reports Collected. Finally it waits for an ItemsObtainedDialogController to appear and then stop
 * showing. The dialog found by the script stays in a field so that FinishAction can dismiss it if
 * it is still showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectQuestTutorial : UITutorial
{
    private QuestDialogController questDialogController;
    private ItemsObtainedDialogController itemsObtainedDialogController;
    
    protected override IEnumerator TutorialScript()
    {
        ShowHighlight(SceneNavigator.GetBehaviour<QuestButtonController>().container.gameObject);
        // The lookup is retried once per frame with no timeout, so the script waits for as long as
        // no such dialog exists.
        while (questDialogController == null)
        {
            questDialogController = FindObjectOfType<QuestDialogController>();
            yield return null;
        }

        DismissHighlight();
        
        QuestProgress collectibleQuestProgress = questDialogController.FindCollectibleQuestProgress();
        questDialogController.SetPositionToQuestProgress(collectibleQuestProgress);
        // Scrolling is turned off while the collect button is highlighted, so the cell stays at
        // the position it was scrolled to. It is turned back on after collection.
        questDialogController.ScrollEnabled = false;
        
        QuestCellController questCellController = questDialogController.FindQuestCellControllerForQuestProgress(collectibleQuestProgress);
        ShowHighlight(questCellController.collectButton.gameObject);

        while (!collectibleQuestProgress.Collected)
        {
            yield return null;
        }

        questDialogController.ScrollEnabled = true;
        DismissHighlight();
        
        while (itemsObtainedDialogController == null)
        {
            itemsObtainedDialogController = FindObjectOfType<ItemsObtainedDialogController>();
            yield return null;
        }

        // The script ends only once the items dialog has closed.
        while (itemsObtainedDialogController.Showing)
        {
            yield return null;
        }
    }

    protected override void FinishAction()
    {
        if (questDialogController != null && questDialogController.Showing)
        {
            questDialogController.Dismiss();
        }
    }
    
    protected override bool ShouldActivate
    {
        get
        {
            if (!SceneNavigator.BehaviourLoaded<QuestButtonController>()) return false;

            // Returns true at the first collectible progress. An empty dictionary gives false.
            foreach (QuestProgress questProgress in User.Instance.QuestProgresses.Values)
            {
                if (questProgress.Collectible)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
