/*
 * Runs the tile map screen. The constructor loads the background tile sheet, the grid, and one
 * texture per distinct enemy or ally texture id from the MapPackage. Draw paints tiles, then
 * enemies, allies and the player, each shifted by Camera. Update moves the player one cell per
 * pressed direction and recenters the camera. Coming near an enemy or ally hands control to a
 * BattleScene or StoryScene, whose callbacks mark the enemy or ally and navigate back; marked
 * enemies are dropped from the list, and an empty list sends the game to a StoryScene.
 */
namespace Elrilor.Scenes
{
    using System.Collections.Generic;
    using System.Linq;
    using Elrilor.Controls;
    using Elrilor.Drawables;
    using Elrilor.Extensions;
    using Elrilor.Fonts;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class MapScene : SceneBase<object>
    {
        private readonly Texture2D _flat;
        private readonly FontBase _font;
        private readonly Texture2D _background;
        private readonly Texture2D _playerTexture;
        /// <summary>
        /// Keyed by Texture id, so entities that share an id also share one loaded texture, and
        /// each id is read only once.
        /// </summary>
        private readonly Dictionary<int, Texture2D> _enemyTextures;
        private readonly Dictionary<int, Texture2D> _allyTextures;
        private readonly Point[,] _map;
        private readonly MapPlayer _player;
        private readonly List<MapEnemy> _enemies;
        private readonly List<MapAlly> _allies;

        public override int ButtonTimeout => 3;

        /// <summary>
        /// Pixel offset of the view into the map; every drawn position goes through ApplyCamera
        /// with it, and only UpdateCamera changes it.
        /// </summary>
        private Point Camera = Point.Zero;

        /// <summary>
        /// Kept so that a battle uses the same Background number as the map.
        /// </summary>
        private MapPackage _package;

        public MapScene(GraphicsDeviceManager manager, GraphicsDevice device, MapPackage package) : base(manager, device, package)
        {
            _package = package;
            _flat = ElrilorGame.Current.FlatTexture;
            _font = ElrilorGame.Current.BasicFont;
            _background = device.ReadTexture2D($"MapBackground{package.Background}");
            _playerTexture = device.ReadTexture2D("MapPlayer");
            // A map carried in the package takes priority; only when Map is null is the grid read
            // by name, so MapLink "1" reads "Map1".
            _map = package.Map ?? device.ReadMap($"Map{package.MapLink}");
            _player = package.Player;
            // Null arrays become empty lists. Copying into a List lets Update remove beaten
            // enemies without touching the package array.
            _enemies = new List<MapEnemy>(package.Enemies ?? new MapEnemy[]{});
            _enemyTextures = new Dictionary<int, Texture2D>();
            // Three enemies with Texture 1 all draw from the single texture read as "MapEnemy1".
            foreach (var enemy in _enemies)
            {
                if (!_enemyTextures.ContainsKey(enemy.Texture))
                {
                    _enemyTextures.Add(enemy.Texture, device.ReadTexture2D($"MapEnemy{enemy.Texture}"));
                }
            }
            _allies = new List<MapAlly>(package.Allies ?? new MapAlly[]{});
            _allyTextures = new Dictionary<int, Texture2D>();
            foreach (var ally in _allies)
            {
                if (!_allyTextures.ContainsKey(ally.Texture))
                {
                    _allyTextures.Add(ally.Texture, device.ReadTexture2D($"MapAlly{ally.Texture}"));
                }
            }
        }

        public override void Dispose()
        {
            // The base call frees the render target and SpriteBatch; the textures this constructor
            // loaded are released after it.
            base.Dispose();
            _background?.Dispose();
            _playerTexture?.Dispose();
            foreach (var texture in _enemyTextures.Values)
            {
                texture?.Dispose();
            }
            foreach (var texture in _allyTextures.Values)
            {
                texture?.Dispose();
            }
        }

        protected override void Draw(SceneIterationArgument e)
        {
            for (int i = 0; i <= _map.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= _map.GetUpperBound(1); j++)
                {
                    // Each cell holds the column and row of its 16×16 tile in the sheet, and is
                    // drawn at 16 times its index. For example, cell [3, 2] holding tile (1, 0)
                    // copies source (16, 0) to (48, 32) before the camera shift.
                    var tile = _map[i, j];
                    var position = new Point(i * 16, j * 16).ApplyCamera(Camera);
                    var source = new Point(tile.X * 16, tile.Y * 16);
                    e.Batch.Draw(_background, new Rectangle(position, new Point(16)), new Rectangle(source, new Point(16)), Color.White);
                }
            }

            // Enemies and allies use their own Size both as cell pitch and as frame size. With
            // Size 16×16, cell (5, 4) starts at (80, 64), and frame (2, 0) is read from (32, 0).
            foreach (var enemy in _enemies)
            {
                var position = new Point(enemy.X * enemy.Size.X, enemy.Y * enemy.Size.Y).ApplyCamera(Camera);
                
                var frame = enemy.GetAnimationFrame();
                var source = new Point(frame.X * enemy.Size.X, frame.Y * enemy.Size.Y);
                e.Batch.Draw(_enemyTextures[enemy.Texture], new Rectangle(position, enemy.Size), new Rectangle(source, enemy.Size), Color.White);
            }

            foreach (var ally in _allies)
            {
                var position = new Point(ally.X * ally.Size.X, ally.Y * ally.Size.Y).ApplyCamera(Camera);
                
                var frame = ally.GetAnimationFrame();
                var source = new Point(frame.X * ally.Size.X, frame.Y * ally.Size.Y);
                e.Batch.Draw(_allyTextures[ally.Texture], new Rectangle(position, ally.Size), new Rectangle(source, ally.Size), Color.White);
            }

            DrawPlayer(e);
        }

        private void DrawPlayer(SceneIterationArgument e)
        {
            // Unlike enemies and allies, the player's pixel position passes through
            // _player.Interpolate before the camera shift, and the player is drawn last, over
            // everything else.
            var position = _player.Interpolate(new Point(_player.X * _player.Size.X, _player.Y * _player.Size.Y)).ApplyCamera(Camera);

            var frame = _player.GetAnimationFrame();
            var source = new Point(frame.X * _player.Size.X, frame.Y * _player.Size.Y);
            e.Batch.Draw(_playerTexture, new Rectangle(position, _player.Size), new Rectangle(source, _player.Size), Color.White);
        }

        /// <summary>
        /// True only until the end of the first Update; UpdateCamera hands it to
        /// Camera.Interpolate.
        /// </summary>
        private bool _firstUpdate = true;
        protected override void Update(SceneIterationArgument e)
        {
            foreach (var enemy in _enemies)
            {
                UpdateEnemy(e, enemy);
            }
            foreach (var ally in _allies)
            {
                UpdateAlly(e, ally);
            }
            // Removal waits until after the loops, because removing from a List while foreach
            // enumerates it throws InvalidOperationException. DeleteMark is set by a won battle's
            // WinCallback.
            _enemies.RemoveAll(a => a.DeleteMark);
            
            UpdatePlayer(e);
            UpdateCamera(e);
            
            _firstUpdate = false;

            // This is checked on every Update, so a package with no enemies leads to this story
            // right after its first Update.
            if (_enemies.Any() == false)
            {
                ElrilorGame.Current.Navigate<StoryScene>(new StoryPackage()
                {
                    StoryLink = "Конец",
                    Callback = () =>
                    {
                        ElrilorGame.Current.Load();
                    }
                }, insertHistory: true, clean: true);
            }
        }

        private void UpdateEnemy(SceneIterationArgument e, MapEnemy enemy)
        {
            if (enemy.DeleteMark) 
                return;

            // Each battle starts with a new BattlePlayer at Health 3 and enemies built by this map
            // enemy. A win marks the enemy and navigates back; a loss goes to MenuScene.
            if (enemy.IsNear(_player))
            {
                ElrilorGame.Current.Navigate<BattleScene>(new BattlePackage()
                {
                    Background = _package.Background,
                    Player = new BattlePlayer()
                    {
                        Health = 3
                    },
                    Enemies = enemy.CreateBattleEnemies(),
                    WinCallback = () =>
                    {
                        enemy.DeleteMark = true;
                        ElrilorGame.Current.NavigateBack();
                    },
                    LoseCallback = () =>
                    {
                        ElrilorGame.Current.Navigate<MenuScene>(clean: true, insertHistory: true);
                    }
                }, insertHistory: true, clean: true);
            }
        }

        private void UpdateAlly(SceneIterationArgument e, MapAlly ally)
        {
            if (ally.IsNear(_player))
            {
                ElrilorGame.Current.Navigate<StoryScene>(new StoryPackage()
                {
                    StoryLink = ally.Story,
                    Callback = () =>
                    {
                        ally.CanPlay = false;
                        ElrilorGame.Current.NavigateBack();
                    }
                }, insertHistory: true, clean: true);
            }
        }

        private void UpdatePlayer(SceneIterationArgument e)
        {
            // The four directions are tested one after another against the already moved position.
            // Up and right pressed together can therefore take the player from (13, 26) to (14,
            // 25) in one Update.
            if (e.Control.MoveUpButton.Pressed())
            {
                bool move = false;
                // A step stays inside the grid and lands only on a cell whose tile X is below 1.
                // The first index of _map is the horizontal one.
                if (_player.Y > 0 && _map[_player.X, _player.Y - 1].X < 1)
                {
                    move = true;
                    _player.Y -= 1;
                }
                // The Animate call is made on every press, and move tells it whether the step
                // happened.
                _player.AnimateUp(move);
            }
            if (e.Control.MoveRightButton.Pressed())
            {
                bool move = false;
                if (_player.X < _map.GetUpperBound(0) && _map[_player.X + 1, _player.Y].X < 1)
                {
                    move = true;
                    _player.X += 1;
                }
                _player.AnimateRight(move);
            }
            if (e.Control.MoveDownButton.Pressed())
            {
                bool move = false;
                if (_player.Y < _map.GetUpperBound(1) && _map[_player.X, _player.Y + 1].X < 1)
                {
                    move = true;
                    _player.Y += 1;
                }
                _player.AnimateDown(move);
            }
            if (e.Control.MoveLeftButton.Pressed())
            {
                bool move = false;
                if (_player.X > 0 && _map[_player.X - 1, _player.Y].X < 1)
                {
                    move = true;
                    _player.X -= 1;
                }
                _player.AnimateLeft(move);
            }
        }

        private void UpdateCamera(SceneIterationArgument e)
        {
            // The target is the player's pixel center minus half the screen. For example, cell 13
            // with Size.X 16 gives 13*16 + 8 - 80 = 136.
            var playerPixelX = _player.X * _player.Size.X + _player.Size.X / 2;
            var halfScreenX = e.ScreenSize.X / 2;
            // The largest offset is the map's pixel width minus the screen width. An upper bound
            // of 29 (30 columns) gives 29*16 - 160 + 16 = 320.
            var maximumCameraX = _map.GetUpperBound(0) * 16 - e.ScreenSize.X + 16;
            int cameraX = playerPixelX - halfScreenX;
            // The clamp to 0 comes first and the clamp to the maximum second. On a map narrower
            // than the screen, the camera therefore ends at the negative maximum.
            if (cameraX < 0)
            {
                cameraX = 0;
            }
            if (cameraX > maximumCameraX)
            {
                cameraX = maximumCameraX;
            }
            
            var playerPixelY = _player.Y * _player.Size.Y + _player.Size.Y / 2;
            var halfScreenY = e.ScreenSize.Y / 2;
            var maximumCameraY = _map.GetUpperBound(1) * 16 - e.ScreenSize.Y + 16;
            int cameraY = playerPixelY - halfScreenY;
            if (cameraY < 0)
            {
                cameraY = 0;
            }
            if (cameraY > maximumCameraY)
            {
                cameraY = maximumCameraY;
            }

            // The clamped target goes through Camera.Interpolate rather than being assigned
            // directly.
            Camera = Camera.Interpolate(new Point(cameraX, cameraY), _firstUpdate);
        }
    }
}
