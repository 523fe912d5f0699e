/*
 * Defines a map enemy that is near a player within one cell on both axes. CreateBattleEnemies
 * builds Difficulty battle enemies on distinct cells of a 3 by 2 grid, so at most six distinct
 * positions exist.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Elrilor.Drawables
{
	public class MapEnemy : DrawableBase
	{
		private static readonly Random Random = new Random();

		public byte X;
		public byte Y;
		public int Texture;
		public int Difficulty;
		public bool DeleteMark;
		public override Point Size => new Point(16);

		public bool IsNear(MapPlayer p)
		{
			if (Math.Abs(X - p.X) > 1) return false;

			if (Math.Abs(Y - p.Y) > 1) return false;

			return true;
		}

		public BattleEnemy[] CreateBattleEnemies()
		{
			var enemies = new BattleEnemy[Difficulty];

			for (int i = 0; i < Difficulty; i++)
			{
				byte x;
				byte y;

				// no doubles
				do
				{
					x = (byte)Random.Next(0, 3);
					y = (byte)Random.Next(0, 2);
				} while (enemies.Where(a => a != null).Any(a => x == a.X && y == a.Y));

				var enemy = new BattleEnemy
				{
					X = x,
					Y = y,
					Health = Random.Next(2 + Difficulty, 4 + Difficulty),
					Texture = Texture,
					ShootingChance = Random.Next(2 + Difficulty, 4 + Difficulty * Difficulty)
				};

				enemies[i] = enemy;
			}

			return enemies;
		}
	}
}
