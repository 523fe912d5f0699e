/*
 * Entry point: creates the game, runs its loop, then disposes it.
 */
namespace Elrilor
{
    public static class Program
    {
        public static void Main()
        {
            using var game = new ElrilorGame();
            game.Run();
        }
    }
}
