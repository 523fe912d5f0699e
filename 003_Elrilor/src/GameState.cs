namespace Elrilor
{
    /// <summary>
    /// What one playthrough keeps; Load starts a fresh one.
    /// </summary>
    public class GameState
    {
        public PlayerState Player { get; } = new PlayerState();
    }

    /// <summary>
    /// The player's good and evil deeds, bound to the stories' "Добро" and "Зло".
    /// </summary>
    public class PlayerState
    {
        public int Good { get; set; }
        public int Evil { get; set; }
    }
}
