using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PSSRockBoshers;
using PSSRockBoshers.GameData;
using PSSRockBoshers.GameData.Background;
using PSSRockBoshers.GameData.Object;
using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sound;
using PSSRockBoshers.GameData.Sprite;
using System.Threading.Tasks;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as AppMain does: GE data read by the managers, then frames of pad input through AppMain.Update.
static class Game
{
	/// <summary>
	/// Four levels up from the test binary's folder is where Application/resources/t/test.GE is
	/// looked for.
	/// </summary>
	public static readonly string Top = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
	public static readonly string Documents = Path.Combine(Path.GetTempPath(), "pssrockboshers-tests");
	/// <summary>
	/// Each frame() advances the game by this fixed step, whatever the wall-clock time.
	/// </summary>
	public const float kFrameTime = 1.0f / 30.0f;

	// The trace of the program's start, which sets the screen up for every later frame as the device does
	public static readonly string[] StartTrace;
	public static readonly bool MainEnded;

	// Mounts /Application and /Documents as the launcher does, then runs AppMain.Main: a touch held through the
	// loading frames, released to skip the wait; then Down to "quit" and Cross to select it
	static Game()
	{
		Directory.CreateDirectory(Documents);
		mount("/Application", Path.Combine(Top, "Application"));
		mount("/Documents", Documents);
		bool ended = false;
		StartTrace = traced(() =>
		{
			Console.SetIn(new StringReader(string.Concat(Enumerable.Repeat("touch=480,272\n", 40)) + "\n\n\nDown\n\nCross\n"));
			// MainEnded stays false if Main has not returned within 30 s, rather than hanging the
			// test run.
			ended = Task.Run(() => AppMain.Main(new string[0])).Wait(TimeSpan.FromSeconds(30));
		});
		MainEnded = ended;
	}

	// What the stand-in traces while the action runs
	static int m_NumTraces = 0;

	public static string[] traced(Action action)
	{
		// The counter gives each call a new file, and the delete clears one left by an earlier
		// run, so no earlier trace is read back.
		string trace = Path.Combine(Documents, "test" + m_NumTraces++ + ".trace");
		File.Delete(trace);
		Environment.SetEnvironmentVariable("PSM_TRACE", trace);
		action();
		Environment.SetEnvironmentVariable("PSM_TRACE", null);
		// When the action wrote no trace, this gives an empty array rather than throwing.
		return File.Exists(trace) ? File.ReadAllLines(trace) : new string[0];
	}

	static GraphicsContext m_Graphics = new GraphicsContext();
	static Renderer m_Renderer = new Renderer(new ShaderProgram("/Application/shaders/Texture.cgx"), m_Graphics);

	// The room drawn as a frame: each quad as its texture's file name and x,y,w,h in frame-buffer pixels
	public static string render()
	{
		return traced(() =>
		{
			m_Renderer.beginFrame();
			RoomManager.getInstance().renderRoom(m_Renderer);
			m_Renderer.endFrame();
			m_Graphics.SwapBuffers();
		})[0];
	}

	static void mount(string path, string target)
	{
		FileSystemInfo link = new FileInfo(path);
		if (link.Exists || Directory.Exists(path))
		{
			// An existing link to the same target is kept; anything else at the path is replaced.
			if (link.LinkTarget == target || new DirectoryInfo(path).LinkTarget == target)
				return;
			File.Delete(path);
		}
		File.CreateSymbolicLink(path, target);
	}

	// test.GE's sounds, sprites and backgrounds, with the objects and rooms given, and the items of any more lists
	// such as <SpriteList><Sprite ... /></SpriteList>
	public static void load(string objects, string rooms, string more = "")
	{
		XElement root = XElement.Load(Path.Combine(Top, "Application/resources/t/test.GE"));
		foreach (XElement extra in XElement.Parse("<l>" + more + "</l>").Elements())
		{
			XElement list = root.Element(extra.Name);
			list.Add(extra.Elements());
			// num is kept equal to the item count after the extra items are added.
			list.SetAttributeValue("num", list.Elements().Count());
		}
		root.Element("ObjectList").ReplaceWith(XElement.Parse(nested("ObjectList", objects)));
		root.Element("RoomList").ReplaceWith(XElement.Parse(nested("RoomList", rooms)));
		SoundManager.getInstance().deserialise(root);
		SpriteManager.getInstance().deserialise(root);
		BackgroundManager.getInstance().deserialise(root);
		ObjectManager.getInstance().deserialise(root);
		RoomManager.getInstance().deserialise(root);
		foreach (SoundDefinition soundDef in SoundManager.getInstance().m_ItemList) soundDef.deferredLoadAsset();
		foreach (SpriteDefinition spriteDef in SpriteManager.getInstance().m_ItemList) spriteDef.deferredLoadAsset();
		foreach (BackgroundDefinition bgDef in BackgroundManager.getInstance().m_ItemList) bgDef.deferredLoadAsset();
		foreach (RoomDefinition roomDef in RoomManager.getInstance().m_ItemList) roomDef.deferredLoadAsset();
	}

	// Loads the objects and starts the first room, as the program does, in a first frame
	public static void start(string objects, string rooms, string input = "", string more = "")
	{
		load(objects, rooms, more);
		// The first Room given is the one started.
		begin(XElement.Parse("<l>" + rooms + "</l>").Elements().First().Attribute("name").Value, input);
	}

	public static void begin(string roomName, string input = "")
	{
		GameState.getInstance().resetFromDeletedGameSave();
		GameState.getInstance().LevelTime = 0.0f;
		GameState.getInstance().setSFXVolume(5);
		GameState.getInstance().setMusicVolume(5);
		GameState.getInstance().resetTouch();
		GameState.getInstance().resetShouldReadTouchInput();
		// This clears any pad bits still held from an earlier test before the first frame reads
		// input.
		GameState.getInstance().Input = 0;
		// The room is entered during the frame that follows, not here.
		GameState.getInstance().setNextRoom(roomName);
		frame(input);
	}

	// One frame: the pad and touch line the stand-in reads, then AppMain's update
	public static void frame(string input = "")
	{
		// The trailing newline ends exactly one line for this frame, and an empty input means
		// nothing is pressed.
		Console.SetIn(new StringReader(input + "\n"));
		SystemEvents.CheckEvents();
		AppMain.Update(kFrameTime);
	}

	public static void frames(int count, string input = "")
	{
		for (int i = 0; i < count; i++)
			frame(input);
	}

	public static List<RoomObjectInstance> all(string objectName)
	{
		// Instances are looked up by the hash of the lower-cased name. No instance gives an empty
		// list, so find() gives null, which tests assert on after a destroy.
		return RoomManager.getInstance().getRoomObjectInstanceByNameHash(objectName.ToLower().GetHashCode()) ?? new List<RoomObjectInstance>();
	}

	public static RoomObjectInstance find(string objectName)
	{
		return all(objectName).FirstOrDefault();
	}

	public static string stateOf(string objectName)
	{
		return find(objectName).ObjectInst.CurrentStateInst.ObjStateDef.Name;
	}

	public static float data(string objectName, int register)
	{
		// Registers are numbered from 1: data1 is Data[0].
		return find(objectName).ObjectInst.Data[register - 1];
	}

	// An object whose states are given; its first state is the initial one, and its life is 1 unless data1 says
	public static string obj(string name, string states, string attributes = "")
	{
		string first = XElement.Parse("<l>" + states + "</l>").Elements().First().Attribute("name").Value;
		// data1 defaults to 1 only when the attributes do not set it.
		return "<Object name=\"" + name + "\" initialstate=\"" + first + "\" " + (attributes.Contains("data1=") ? "" : "data1=\"1\" ") + attributes + ">" + nested("states", states) + "</Object>";
	}

	// A state with its events
	public static string state(string name, string events, string attributes = "", string sprite = "wall")
	{
		return "<State name=\"" + name + "\" spritename=\"" + sprite + "\" " + attributes + ">" + nested("events", events) + "</State>";
	}

	// An event with its changes
	public static string ev(string condition, string changes, string attributes = "")
	{
		return "<Event condition=\"" + condition + "\" " + attributes + ">" + nested("changes", changes) + "</Event>";
	}

	static string nested(string name, string items)
	{
		// num counts only top-level elements. For example, two states give num="2", and an empty
		// string gives num="0".
		return "<" + name + " num=\"" + XElement.Parse("<l>" + items + "</l>").Elements().Count() + "\">" + items + "</" + name + ">";
	}

	public static string change(string type, string value1 = "", string value2 = "", string objectName = "", string more = "")
	{
		return "<Change type=\"" + type + "\" objectname=\"" + objectName + "\" value1=\"" + value1 + "\" value2=\"" + value2 + "\" " + more + " />";
	}

	public static string room(string name, string objects, string more = "")
	{
		return "<Room name=\"" + name + "\" backgroundname=\"level_bg\" " + more + ">" + nested("objects", objects) + "</Room>";
	}

	public static string at(string objectName, int x, int y)
	{
		return "<RoomObject objectname=\"" + objectName + "\" xpos=\"" + x + "\" ypos=\"" + y + "\" />";
	}
}
