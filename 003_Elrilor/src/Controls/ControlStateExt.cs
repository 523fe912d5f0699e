/*
 * Extension checks on ControlState. Holding also counts the first Press frame, so it is true from
 * the moment of the press.
 */
namespace Elrilor.Controls
{
    public static class ControlStateExt
    {
        public static bool Holding(this ControlState state) => state == ControlState.Hold || state.Pressed();
        public static bool Pressed(this ControlState state) => state == ControlState.Press;
        public static bool Released(this ControlState state) => state == ControlState.Release;
    }
}
