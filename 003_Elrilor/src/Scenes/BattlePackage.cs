namespace Elrilor.Scenes
{
    using System;
    using Elrilor.Drawables;

    /// <summary>
    /// Data for a battle: WinCallback runs once no enemy is left, LoseCallback once the player has no health.
    /// </summary>
    public class BattlePackage
    {
        public int Background { get; set; }
        public BattlePlayer Player { get; set; }
        public BattleEnemy[] Enemies { get; set; }
        public Action WinCallback { get; set; }
        public Action LoseCallback { get; set; }
    }
}
