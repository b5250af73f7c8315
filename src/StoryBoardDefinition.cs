/*
 * Describes one storyboard screen: its prefab, up to four text lines, an image, the name of the
 * next screen and the heroes it requires. NextStoryBoardDefinition resolves nextName through
 * MetaData and caches the result. Showable is false only when the user lacks a required hero that
 * exists in MetaData.
 */
using System.Collections.Generic;

public class StoryBoardDefinition
{
    public string name;

    public string nextName;

    public string prefab;

    public List<string> requiredHeroes;

    public string text;
    public string text2;
    public string text3;
    public string text4;

    public string image;

    private StoryBoardDefinition _nextStoryBoardDefinition;

    public StoryBoardDefinition NextStoryBoardDefinition
    {
        get
        {
            return MetaData.Instance.storyBoardDefinitions.CachedValueForKey(ref _nextStoryBoardDefinition, nextName);
        }
    }

    public bool Showable
    {
        get
        {
            // With no required heroes the screen is always showable.
            if (requiredHeroes == null || requiredHeroes.Count == 0)
            {
                return true;
            }
            foreach (string heroName in requiredHeroes)
            {
                // Hero names with no definition are ignored, so a list naming only unknown heroes
                // is still showable.
                HeroDefinition heroDefinition = MetaData.Instance.heroDefinitions.ValueForKey(heroName);
                if (heroDefinition == null)
                {
                }
                else if (!User.Instance.OwnsHero(heroName))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
