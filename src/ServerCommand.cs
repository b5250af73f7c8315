/*
 * Base for commands whose CanExecute checks the current scene against an optional set of allowed
 * scenes.
 */
using System.Collections.Generic;

public abstract class ServerCommand
{
    public HashSet<string> availableScenes;

    public abstract void Execute();

    public virtual bool CanExecute
    {
        get
        {
            // A null set means no scene restriction, while an empty set blocks every scene.
            if (availableScenes == null)
                return true;

            return availableScenes.Contains(MonoBehaviorSingleton<SceneController>.Instance.CurrentScene);
        }
    }
}
