// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Environment): the pad and touch screen are read from
// standard input, one line a frame (see Input.cs); once the input ends, every frame holds nothing.
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Environment
{
	public static class SystemEvents
	{
		public static void CheckEvents()
		{
			GamePad.setFrame(System.Console.In.ReadLine() ?? "");
		}
	}
}
