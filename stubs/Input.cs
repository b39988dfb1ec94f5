// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Input). Each frame's pad and touch come from one line:
// the names of the held buttons, stick values lx= ly= rx= ry= (-1 to 1) and touch=X,Y in frame-buffer pixels.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0,
		Up = 1 << 1,
		Right = 1 << 2,
		Down = 1 << 3,
		Square = 1 << 4,
		Cross = 1 << 5,
		Circle = 1 << 6,
		Triangle = 1 << 7,
		L = 1 << 8,
		R = 1 << 9,
		Start = 1 << 10,
		Select = 1 << 11
	}

	/// <summary>
	/// Carries only the held buttons, ButtonsDown and the four stick axes; the SDK's GamePadData
	/// also reports ButtonsUp, which this stub lacks.
	/// </summary>
	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public GamePadButtons ButtonsDown;
		public float AnalogLeftX;
		public float AnalogLeftY;
		public float AnalogRightX;
		public float AnalogRightY;
	}

	/// <summary>
	/// Only X and Y exist here; the SDK's TouchData also carries an ID and a Status for each touch.
	/// </summary>
	public struct TouchData
	{
		public float X;
		public float Y;
	}

	public static class GamePad
	{
		private static GamePadData m_Data;

		internal static void setFrame(string line)
		{
			GamePadData data = new GamePadData();
			List<TouchData> touches = new List<TouchData>();
			foreach (string word in line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] pair = word.Split('=');
				GamePadButtons button;
				if (1 == pair.Length && Enum.TryParse(word, out button))
					data.Buttons |= button;
				else if ("touch" == pair[0])
				{
					string[] xy = pair[1].Split(',');
					TouchData touch = new TouchData();
					touch.X = parse(xy[0]) / Graphics.FrameBuffer.kWidth - 0.5f;
					touch.Y = parse(xy[1]) / Graphics.FrameBuffer.kHeight - 0.5f;
					touches.Add(touch);
				}
				else if ("lx" == pair[0]) data.AnalogLeftX = parse(pair[1]);
				else if ("ly" == pair[0]) data.AnalogLeftY = parse(pair[1]);
				else if ("rx" == pair[0]) data.AnalogRightX = parse(pair[1]);
				else if ("ry" == pair[0]) data.AnalogRightY = parse(pair[1]);
				else throw new FormatException("unknown input '" + word + "'");
			}
			data.ButtonsDown = data.Buttons & ~m_Data.Buttons;
			m_Data = data;
			Touch.m_Touches = touches;
		}

		private static float parse(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static GamePadData GetData(int deviceIndex)
		{
			return m_Data;
		}
	}

	public static class Touch
	{
		internal static List<TouchData> m_Touches = new List<TouchData>();

		public static List<TouchData> GetData(int deviceIndex)
		{
			return m_Touches;
		}
	}
}
