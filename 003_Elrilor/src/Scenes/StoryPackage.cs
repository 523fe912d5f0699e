/*
 * Gives StoryScene a story link or a loaded History, plus the Callback it runs at the end.
 */
namespace Elrilor.Scenes
{
    using System;
    using StoryEngine.Core;

    public class StoryPackage
    {
        public string StoryLink { get; set; }

        public History Story { get; set; }

        public Action Callback { get; set; }
    }
}
