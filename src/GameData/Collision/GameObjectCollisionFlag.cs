namespace PSSRockBoshers.GameData.Collision
{
	public class GameObjectCollisionFlag
	{
		// no collision group bits
		public const int CollStateNone = 0;
	}
}
