/*
 * Offers the game a static profiling interface. Integer ids in Stages name timed sections, start
 * and end calls mark the bounds of stages, updates and renders, and setPoolAmount and render take
 * pool and display data. Every method body here is empty, so calls have no effect and keep no
 * state.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData
{
	public class Profiler
	{
		/// <summary>
		/// Stage ids run from 1 to 13 with no gaps. Callers pass them as the index argument of the
		/// stage methods.
		/// </summary>
		public static class Stages
		{
			public const int eRoomInstance_Update1 = 1;
			public const int eRoomInstance_Update1_collisionTest = 2;
			public const int eRoomInstance_Update2 = 3;
			public const int eRoomInstance_CollisionTest = 4;
			public const int eRoomInstance_GetRoomObjectInstanceByName = 5;
			public const int eProfileLevelA = 6;
			public const int eProfileLevelB = 7;
			public const int eUpdateHandlerPlayerMove = 8;
			public const int eUpdateHandlerHorzMove = 9;
			public const int eUpdateHandlerHomeInMove = 10;
			public const int eUpdateHandlerBulletMove = 11;
			public const int eUpdateHandlerConveyor = 12;
			public const int eUpdateHandlerFlee = 13;
		}

		public static void setTextures( Texture2D goodFont, Texture2D badFont )
		{
		}

		public static void setStageDuration( int index, long duration )
		{
		}

		public static void incStageDuration( int index, long duration )
		{
		}

		public static void startProfilingStage( int index )
		{
		}

		public static void endProfilingStage( int index )
		{
		}

		public static void endProfilingStageInc( int index )
		{
		}

		public static void startProfilingUpdate()
		{
		}

		public static void endProfilingUpdate()
		{
		}

		public static void startProfilingRender()
		{
		}

		public static void endProfilingRender()
		{
		}

		/// <summary>
		/// Takes a current amount and its maximum as longs. Nothing is stored.
		/// </summary>
		public static void setPoolAmount( int index, long amount, long max )
		{
		}

		public static void render( Renderer renderer )
		{
		}
	}
}
