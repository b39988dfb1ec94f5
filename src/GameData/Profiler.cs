using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace PSSRockBoshers.GameData
{
	public class Profiler
	{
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

		public static void setPoolAmount( int index, long amount, long max )
		{
		}

		public static void render( Renderer renderer )
		{
		}
	}
}
