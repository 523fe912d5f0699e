/*
 * A two-index grid of control states that passes each lookup to a supplied function, so every read
 * calls that function again.
 */
using System;

namespace Elrilor.Controls
{
    public class FieldCell
    {
        private Func<int, int, ControlState> _func;
        public ControlState this[int x, int y]
        {
            get
            {
                return _func.Invoke(x, y);
            }
        }

        public FieldCell(Func<int, int, ControlState> func)
        {
            _func = func;
        }
    }
}
