/*
 * Coroutine tutorial for the daily mystery. It waits for a click on the daily mystery button,
 * polls each frame for the dialog, and waits for a click on that dialog's collect button. It then
 * waits for an items-obtained dialog to appear and close. The collectButtonClicked flag records
 * that the collect click has happened, after which ShouldCancelTutorial no longer cancels. The
 * tutorial also reports that it persists between scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyMysteryTutorial : UITutorial
{
    private DailyMysteryDialogController dailyMysteryDialogController;
    private ItemsObtainedDialogController itemsObtainedDialogController;
    private bool collectButtonClicked;

    protected override IEnumerator TutorialScript()
    {
        // Yielding the nested coroutine makes this script resume only after WaitForButtonClick has
        // finished.
        yield return StartCoroutine(WaitForButtonClick(SceneNavigator.GetBehaviour<DailyMysteryButtonController>().button));

        while (dailyMysteryDialogController == null)
        {
            dailyMysteryDialogController = FindObjectOfType<DailyMysteryDialogController>();
            yield return null;
        }

        yield return StartCoroutine(WaitForButtonClick(dailyMysteryDialogController.collectButton));
        // From here on, ShouldCancelTutorial returns false no matter what ShouldActivate says.
        collectButtonClicked = true;
        
        while (itemsObtainedDialogController == null)
        {
            itemsObtainedDialogController = FindObjectOfType<ItemsObtainedDialogController>();
            yield return null;
        }

        while (itemsObtainedDialogController.Showing)
        {
            yield return null;
        }
    }

    protected override void FinishAction()
    {
        if (dailyMysteryDialogController != null && dailyMysteryDialogController.Showing)
        {
            dailyMysteryDialogController.Dismiss();
        }
    }

    protected override bool ShouldActivate
    {
        get
        {
            if (!Session.DailyMysteryUnlocked || !User.Instance.dailyMysteryInfo.Available) return false;
            
            return SceneNavigator.BehaviourLoaded<DailyMysteryButtonController>();
        }
    }

    public override bool PersistsBetweenScenes
    {
        get { return true; }
    }

    protected override bool ShouldCancelTutorial
    {
        get
        {
            // Before the collect click, cancellation mirrors ShouldActivate. For example, daily
            // mystery being locked or unavailable, or the button not being loaded, each give true.
            if (!collectButtonClicked)
            {
                return !ShouldActivate;
            }

            return false;
        }
    }
}
