/*
 * Holds the ordered controls that UiScene draws and cycles focus through.
 */
namespace Elrilor.Scenes
{
    using Elrilor.Scenes.UI.Controls;

    public class UiPackage
    {
        public ControlBase[] Controls { get; set; }
    }
}
