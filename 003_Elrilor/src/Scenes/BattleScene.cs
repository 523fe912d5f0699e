/*
 * Runs one battle from a BattlePackage. Each update first moves the player between lanes and
 * applies strikes on the enemies' cells. It then removes defeated enemies and checks for a win,
 * lets the living enemies fire, moves every bullet and checks for a loss. Enemies, bullets and the
 * player share one layout: LaneLeft turns a lane or column index into pixels, and EnemyTop does
 * the same for a row. Draw reads the same lists that Update changes and shows each drawable's
 * current animation frame.
 */
namespace Elrilor.Scenes
{
    using System.Collections.Generic;
    using System.Linq;
    using Elrilor.Controls;
    using Elrilor.Drawables;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Battle screen: the enemies stand on a field of 3 columns by 2 rows and shoot down their columns;
    /// the player stands below them in one of three lanes, dodges from lane to lane and strikes a cell
    /// with that cell's key.
    /// </summary>
    public class BattleScene : SceneBase<BattlePackage>
    {
        /// <summary>
        /// Three lanes of this width, starting at FieldLeft, make a field 150 pixels wide, from x 5
        /// to x 155.
        /// </summary>
        private const int LaneWidth = 50;
        private const int FieldLeft = 5;
        private const int FieldTop = 2;
        private const int RowHeight = 29;
        private const int HealthBarTop = 62;

        /// <summary>
        /// On each update an enemy shoots with a chance of ShootingChance in ShotOdds: at Difficulty 1
        /// about one shot every five seconds.
        /// </summary>
        private const int ShotOdds = 1000;
        /// <summary>
        /// Pixels a bullet falls on each update.
        /// </summary>
        private const int BulletSpeed = 1;

        private readonly BattlePackage _package;
        private readonly BattlePlayer _player;
        private readonly List<BattleEnemy> _enemies;
        private readonly List<BattleBullet> _bullets = new List<BattleBullet>();
        private readonly Texture2D _background;
        private readonly Texture2D _playerTexture;
        private readonly Texture2D _healthTexture;
        private readonly Texture2D _bulletTexture;
        private readonly Dictionary<int, Texture2D> _enemyTextures;

        public BattleScene(GraphicsDeviceManager manager, GraphicsDevice device, BattlePackage package) : base(manager, device, package)
        {
            _package = package;
            _player = package.Player;
            // A copy, so removing defeated enemies leaves the package's array untouched.
            _enemies = new List<BattleEnemy>(package.Enemies);
            _background = device.ReadTexture2D($"BattleBackground{package.Background}");
            _playerTexture = device.ReadTexture2D("BattlePlayer");
            _healthTexture = device.ReadTexture2D("HealthBar");
            _bulletTexture = device.ReadTexture2D("BattleBullet");
            // One texture per distinct Texture number, so enemies with the same number share one
            // texture, which Dispose frees once.
            _enemyTextures = _enemies.Select(a => a.Texture).Distinct().ToDictionary(t => t, t => device.ReadTexture2D($"BattleEnemy{t}"));
        }

        public override void Dispose()
        {
            base.Dispose();
            _background?.Dispose();
            _playerTexture?.Dispose();
            _healthTexture?.Dispose();
            _bulletTexture?.Dispose();
            foreach (var texture in _enemyTextures.Values)
            {
                texture?.Dispose();
            }
        }

        /// <summary>
        /// The player stands on the bottom edge of the screen.
        /// </summary>
        private int PlayerTop => TargetHeight - _player.Size.Y;

        /// <summary>
        /// The left edge of a drawable of that width, centred in its lane or column.
        /// </summary>
        private static int LaneLeft(int lane, int width) => FieldLeft + lane * LaneWidth + (LaneWidth - width) / 2;

        /// <summary>
        /// Row 0 starts at y 2 and row 1 at y 31.
        /// </summary>
        private static int EnemyTop(int row) => FieldTop + row * RowHeight;

        /// <summary>
        /// A bullet starts at the bottom of its shooter's row and falls by its Offset; a row 0
        /// bullet with Offset.Y 10 has its top at 2 + 29 + 10 = 41.
        /// </summary>
        private static int BulletTop(BattleBullet bullet) => EnemyTop(bullet.Y) + RowHeight + bullet.Offset.Y;

        protected override void Update(SceneIterationArgument e)
        {
            // Lanes stay within 0 to 2; pressing both buttons in one update cancels out unless the
            // player is at an edge lane.
            if (e.Control.BattleLeftButton.Pressed() && _player.X > 0)
            {
                _player.X--;
            }
            if (e.Control.BattleRightButton.Pressed() && _player.X < 2)
            {
                _player.X++;
            }

            // Every cell's key is read once per update, so each keeps its own press state.
            for (byte y = 0; y < 2; y++)
            {
                for (byte x = 0; x < 3; x++)
                {
                    // If two enemies share a cell, only the first one in the list is struck.
                    var enemy = _enemies.FirstOrDefault(a => a.X == x && a.Y == y);
                    if (e.Control.FieldCell[x, y].Pressed() && enemy != null)
                    {
                        enemy.Health--;
                        enemy.AnimateHit();
                        _player.AnimateAttack();
                    }
                }
            }
            // Defeated enemies are removed before the win check, so the strike that empties the
            // field wins in the same update, and returning there means no enemy fires after the
            // win.
            _enemies.RemoveAll(a => a.Health <= 0);
            if (_enemies.Any() == false)
            {
                _package.WinCallback();
                return;
            }

            // Where is evaluated during the loop and draws one random number per living enemy; a
            // ShootingChance of 5 gives a 5 in 1000 chance per update.
            foreach (var enemy in _enemies.Where(a => e.Random.Next(ShotOdds) < a.ShootingChance))
            {
                _bullets.Add(new BattleBullet { X = enemy.X, Y = enemy.Y, Speed = BulletSpeed, Color = enemy.Color });
            }
            foreach (var bullet in _bullets)
            {
                bullet.Offset += new Point(0, bullet.Speed);
                var top = BulletTop(bullet);
                // A hit needs the bullet in the player's current lane with its bottom at or below
                // PlayerTop, so leaving the lane before then dodges it; each hit costs one health.
                if (bullet.X == _player.X && top + bullet.Size.Y >= PlayerTop)
                {
                    bullet.DeleteMark = true;
                    _player.Health--;
                    e.Control.Feedback(0.3f, 0.3f);
                }
                else if (top >= TargetHeight)
                {
                    // A bullet whose top passes the bottom edge is dropped without a hit.
                    bullet.DeleteMark = true;
                }
            }
            // Removal waits until after the loop because changing a List while enumerating it
            // throws.
            _bullets.RemoveAll(a => a.DeleteMark);
            // Checked only after every bullet has moved, so all hits in one update count before
            // the loss.
            if (_player.Health <= 0)
            {
                _package.LoseCallback();
            }
        }

        protected override void Draw(SceneIterationArgument e)
        {
            // Drawn back to front: background, hearts, enemies, bullets, then the player on top.
            e.Batch.Draw(_background, new Rectangle(0, 0, TargetWidth, TargetHeight), Color.White);
            foreach (var heart in _player.HealthBar)
            {
                // Hearts sit in a row from x 2; a heart with X 2 and width 10 starts at x 22.
                DrawFrame(e, _healthTexture, heart, new Point(2 + heart.X * heart.Size.X, HealthBarTop), Color.White);
            }
            foreach (var enemy in _enemies)
            {
                DrawFrame(e, _enemyTextures[enemy.Texture], enemy, new Point(LaneLeft(enemy.X, enemy.Size.X), EnemyTop(enemy.Y)), enemy.Color);
            }
            foreach (var bullet in _bullets)
            {
                DrawFrame(e, _bulletTexture, bullet, new Point(LaneLeft(bullet.X, bullet.Size.X), BulletTop(bullet)), bullet.Color);
            }
            // The player's lane position is passed through Interpolate before drawing.
            var position = _player.Interpolate(new Point(LaneLeft(_player.X, _player.Size.X), PlayerTop));
            DrawFrame(e, _playerTexture, _player, position, Color.White);
        }

        /// <summary>
        /// Draws the drawable's current animation frame, a cell of its own size in the texture.
        /// </summary>
        private static void DrawFrame(SceneIterationArgument e, Texture2D texture, DrawableBase drawable, Point position, Color color)
        {
            var frame = drawable.GetAnimationFrame();
            // Frame (2, 1) of a 30 by 40 drawable is read from (60, 40) in the texture.
            var source = new Point(frame.X * drawable.Size.X, frame.Y * drawable.Size.Y);
            e.Batch.Draw(texture, new Rectangle(position, drawable.Size), new Rectangle(source, drawable.Size), color);
        }
    }
}
