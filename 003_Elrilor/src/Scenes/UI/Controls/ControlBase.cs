/*
 * Base for UI controls. Location and Size place the control, and Size defaults to the full target
 * scene size. FocusDirection starts as Auto and only subclasses change it. IsAllSet returns true
 * when no argument is null, and a boxed struct always passes.
 */
using Elrilor.Controls;
using Elrilor.Scenes.UI;
using Elrilor.Scenes.UI.Controls;
using Microsoft.Xna.Framework;
using System.Linq;

namespace Elrilor.Scenes.UI.Controls
{
    public abstract class ControlBase
    {
        public abstract void Update(SceneIterationArgument e);
        public abstract void Draw(SceneIterationArgument e);

        public Point Location { get; set; }
        public Point Size { get; set; } = new Point(SceneBase.TargetWidth, SceneBase.TargetHeight);
        public FocusDirection FocusDirection { get; protected set; } = FocusDirection.Auto;

        protected bool IsAllSet(params object[] args)
        {
            return args.All(a => a != null);
        }
    }
}
