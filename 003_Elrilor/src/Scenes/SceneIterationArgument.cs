/*
 * Bundles what one scene iteration needs: the graphics objects, the SpriteBatch, the input config,
 * the fixed screen size, and the GameTime that SceneBase sets before each Update and Draw.
 */
namespace Elrilor.Scenes
{
    using System;
    using Elrilor.Controls;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class SceneIterationArgument
    {
        public GraphicsDeviceManager Manager { get; }
        public GraphicsDevice Device { get; }
        public SpriteBatch Batch { get; }
        public ControlConfigBase Control { get; }
        public Point ScreenSize { get; }
        public GameTime GameTime { get; set; }
        /// <summary>
        /// Seeded from the current millisecond (0 to 999); SceneBase draws the shake offset from
        /// it.
        /// </summary>
        public Random Random { get; } = new Random(DateTime.UtcNow.Millisecond);

        public SceneIterationArgument(GraphicsDeviceManager manager, GraphicsDevice device, SpriteBatch batch, ControlConfigBase control, Point screenSize)
        {
            Manager = manager;
            Device = device;
            Batch = batch;
            Control = control;
            ScreenSize = screenSize;
        }
    }
}
