// A small working replacement for the story library that StoryScene uses: a story read from its file,
// the step from point to point, and story variables bound to the game.
using System;
using System.Collections.Generic;
using System.Linq;
using StoryEngine.Core.HistoryPoints;

namespace StoryEngine.Core
{
    public class History
    {
        /// <summary>The key of the point the story stands at.</summary>
        public string Current { get; set; }
        public Dictionary<string, HistoryPoint> Points { get; set; } = new Dictionary<string, HistoryPoint>();
        public Dictionary<string, int> Variables { get; set; } = new Dictionary<string, int>();

        private readonly Dictionary<string, Action<int>> _bindings = new Dictionary<string, Action<int>>();

        public HistoryPoint GetCurrentPoint() => Points[Current];

        /// <summary>
        /// Moves on along variant i, applying its changes to the variables; -1 moves on from a point
        /// without variants to its next point.
        /// </summary>
        public void Step(int i)
        {
            var point = GetCurrentPoint();
            if (i < 0)
            {
                Current = point.NextPossiblePoints.First();
                return;
            }
            var variant = point.Variants[i];
            foreach (var change in variant.Changes)
            {
                Variables[change.Key] = Variables.GetValueOrDefault(change.Key) + change.Value;
                if (_bindings.TryGetValue(change.Key, out var setter))
                {
                    setter(Variables[change.Key]);
                }
            }
            Current = variant.Next;
        }

        /// <summary>
        /// The variable starts from value, and each change a chosen variant makes to it is handed to setter.
        /// </summary>
        public History WithBinding(string name, int value, Action<int> setter)
        {
            Variables[name] = value;
            _bindings[name] = setter;
            return this;
        }
    }

    /// <summary>A choice at a point: its text, the point it leads to and what it adds to the variables.</summary>
    public class Variant
    {
        public string Text { get; set; }
        public string Next { get; set; }
        public Dictionary<string, int> Changes { get; set; } = new Dictionary<string, int>();
    }
}

namespace StoryEngine.Core.HistoryPoints
{
    public abstract class HistoryPoint
    {
        public List<Variant> Variants { get; set; } = new List<Variant>();
        public List<string> NextPossiblePoints { get; set; } = new List<string>();
    }

    public class TextPoint : HistoryPoint
    {
        public string Text { get; set; }
    }
}
