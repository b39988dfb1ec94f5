/*
 * Boots the game, plays a timed loading sequence while the game data loads, then runs the update
 * and render loop. Initialize starts LoadGameData on a second thread, which parses the game XML
 * and raises the volatile loadStage counter after each manager is deserialised. The main thread
 * waits on that counter and finishes each manager's deferred asset loads, mostly one item per
 * drawn frame, while DisplayLoader draws the loader animation and plays its sounds. After loading,
 * the loader stays up until a button or touch ends it or its 120-second clock runs out, then frees
 * its resources and sets the default room. Main then repeats Update, which turns pad and touch
 * state into GameState input, and Render, which draws borders, the room and profiler overlays,
 * until GameState reports quit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using PSSRockBoshers.GameData;
using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sprite;
using PSSRockBoshers.GameData.Object;
using PSSRockBoshers.GameData.Background;
using PSSRockBoshers.GameData.Sound;

using System.Xml.Linq;

namespace PSSRockBoshers
{
	/// <summary>
	/// Every member is static, so the shown code uses the class without creating an instance.
	/// </summary>
	public class AppMain
	{
		private static GraphicsContext graphics;
		private static ShaderProgram m_Effect;
		/// <summary>
		/// Left and right side-strip textures for the margins beside the game area; filled only at
		/// the end of Initialize, so the list is empty while the loader runs.
		/// </summary>
		private static IList<Texture2D> m_Borders = new List<Texture2D>();

		private static Renderer m_Renderer = null;
  		/// <summary>
  		/// Defaults only; Initialize overwrites both with the real frame buffer size.
  		/// </summary>
  		private static int m_DisplayWidth = 854;
		private static int m_DisplayHeight = 480;

		/// <summary>
		/// Digit glyph strips with each digit 5x8 source pixels at u = 5 * digit; the first serves
		/// DisplayClock and DisplayStat's bGood false case, the second DisplayStat's bGood true
		/// case, and both are handed to Profiler.
		/// </summary>
		private static Texture2D m_NumberSprites = null;
		private static Texture2D m_NumberSprites2 = null;
		/// <summary>
		/// Per-stage durations for indexes 0 to 39; the matching flag marks that an entry has been
		/// set or added to at least once.
		/// </summary>
		private static long[] m_StageDuration = new long[40];
		private static bool[] m_StageDurationValid = new bool[40];

		/// <summary>
		/// Seconds in the last frame; starts at one thirtieth and is recomputed on each pass of
		/// Main's loop.
		/// </summary>
		private static float m_fDeltaTime = 1.0f / 30.0f;
		/// <summary>
		/// Frames since touch input was last read; Update clears the touch position once this
		/// passes 10.
		/// </summary>
		private static int  m_TouchElapsedCount = 0;

		/// <summary>
		/// Overwrites the duration at index and marks it valid; index must lie within 0 to 39 or
		/// the array access throws.
		/// </summary>
		public static void setStageDuration(int index, long duration)
		{
			m_StageDuration[index] = duration;
			m_StageDurationValid[index] = true;
		}

		/// <summary>
		/// Adds to the stored duration, which starts at 0 for untouched entries, e.g. calls with
		/// 300 and then 200 leave 500.
		/// </summary>
		public static void incStageDuration(int index, long duration)
		{
			m_StageDuration[index] += duration;
			m_StageDurationValid[index] = true;
		}
		
		public static void Main (string[] args)
		{
			Initialize ();

			while (!GameState.getInstance().isQuitApp())
			{
				// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds, e.g. 333,333
				// ticks give 0.0333 s. On the first pass prevTime still holds 0, because
				// Initialize tracks time in its own local, so the result is huge and is clamped
				// below.
				long time = DateTime.Now.Ticks;
				m_fDeltaTime = (time - prevTime) / 10000000.0f;
				prevTime = time;

				// Caps a step at 0.1 s so a stall, or the first frame, cannot make Update advance
				// the game by one large jump.
				if (m_fDeltaTime > 0.1f)
					m_fDeltaTime = 0.1f;

				// Platform events are polled once per frame, before the game update.
				SystemEvents.CheckEvents ();

				Profiler.startProfilingUpdate();
				Update (m_fDeltaTime);
				Profiler.endProfilingUpdate();

				Profiler.startProfilingRender();
				Render ();
				Profiler.endProfilingRender();				
				

				graphics.SwapBuffers ();
				
			}
			
			// Reached only after GameState reports quit; the shader is released before the
			// graphics context it was created for.
			m_Effect.Dispose ();
			graphics.Dispose ();
		}
		
		// Load resources
		private static Texture2D startTape = null;
		
		// Initializes the scene.
		public static void Initialize ()
		{
			// Set up the graphics system
			graphics = new GraphicsContext ();
			
			// Replaces the 854x480 defaults with the actual frame buffer size.
			m_DisplayWidth = graphics.GetFrameBuffer().Width;
			m_DisplayHeight = graphics.GetFrameBuffer().Height;

			m_Effect = new ShaderProgram ("/Application/shaders/Texture.cgx");

			m_Renderer = new Renderer(m_Effect, graphics);
			// Integer scale of the game area to the screen height, e.g. 480 / 240 = 2; any
			// remainder is dropped, so 544 / 240 is also 2.
			Renderer.m_ScaleFactor = m_DisplayHeight/240;
			// Centres the scaled game area by splitting the leftover width and height into equal
			// margins; the left margin is also the width of each border strip in Render.
			Renderer.m_XOffset = (m_DisplayWidth - Renderer.ScreenSizeW * Renderer.m_ScaleFactor)/2;
			Renderer.m_YOffset = (m_DisplayHeight - Renderer.ScreenSizeH * Renderer.m_ScaleFactor)/2;
			m_NumberSprites = TextureLoader.Load("font_numbers01_red.png");
			m_NumberSprites2 = TextureLoader.Load("font_numbers01_green.png");
			Profiler.setTextures(m_NumberSprites2, m_NumberSprites);
			
			startTape = TextureLoader.Load("start_tape.png");

			// LoadGameData runs on this thread and publishes its progress through loadStage, which
			// the loops below wait on.
			Thread loadThread = new Thread(LoadGameData);
			loadThread.Priority = ThreadPriority.Highest;
			loadThread.Start ();

			// frameCount picks the asset tickLoader creates, and timeElapsed is the loader's own
			// clock in seconds that drives DisplayLoader's timeline.
			int frameCount = 0;
			long prevTime = DateTime.Now.Ticks;
			long now = 0;
			long duration = 0;

			float timeElapsed = 0.0f;

			// Runs at least 15 frames so tickLoader reaches cases 0 to 14 and every loader texture
			// and sound exists, and keeps going until the sound data has been parsed, stage 1.
			while (loadStage < 1 || frameCount < 15)
			{
				SystemEvents.CheckEvents ();

				now = DateTime.Now.Ticks;
				duration = now - prevTime;
				timeElapsed = timeElapsed + (duration) / 10000000.0f;
				prevTime = now;

				tickLoader(frameCount);
				m_Renderer.beginFrame();
				// timeElapsed goes by ref because DisplayLoader may pull it back 5 s when the
				// timeline ends; the frame duration feeds the countdown clock.
				DisplayLoader(ref timeElapsed, (duration / 10000000.0f));
				frameCount++;
				m_Renderer.endFrame();
				graphics.SwapBuffers ();
			}

			// Finishes one sound's deferred load per frame, drawing a loader frame before each, so
			// the animation keeps moving through a long list.
			int nNumItems = SoundManager.getInstance().m_ItemList.Count;
			for (int n = 0; n < nNumItems; n++)
			{
				SystemEvents.CheckEvents ();

				now = DateTime.Now.Ticks;
				duration = now - prevTime;
				timeElapsed = timeElapsed + (duration) / 10000000.0f;
				prevTime = now;

				m_Renderer.beginFrame();
				DisplayLoader(ref timeElapsed, (duration / 10000000.0f));
				frameCount++;
				m_Renderer.endFrame();
				graphics.SwapBuffers ();

				SoundDefinition soundDef = SoundManager.getInstance().m_ItemList[n] as SoundDefinition;
				soundDef.deferredLoadAsset();
			}

			// Busy-waits without drawing until the loader thread has parsed sprites; loadStage is
			// volatile, so each read sees the other thread's latest write.
			while (loadStage < 2)
			{
			}

			// Items handled per drawn frame; with 1, the inner loop loads exactly one sprite per
			// frame, and the i + n check keeps a larger value from reading past the list.
			const int NUM_THREADS = 1;

			nNumItems = SpriteManager.getInstance().m_ItemList.Count;
			for (int i = 0; i < nNumItems; i += NUM_THREADS)
			{
				Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();

				now = DateTime.Now.Ticks;
				duration = now - prevTime;
				timeElapsed = timeElapsed + (duration) / 10000000.0f;
				prevTime = now;

				m_Renderer.beginFrame();
				DisplayLoader(ref timeElapsed, (duration / 10000000.0f));
				frameCount++;
				m_Renderer.endFrame();
				graphics.SwapBuffers ();

				for (int n = 0; n < NUM_THREADS; n++)
				{
					if (i + n < nNumItems)
					{
						int index = i + n;
						SpriteDefinition spriteDef = SpriteManager.getInstance().m_ItemList[index] as SpriteDefinition;
						spriteDef.deferredLoadAsset();
					}
				}
			}

			// Waits, again without drawing, until backgrounds have been parsed.
			while (loadStage < 3)
			{
			}

			nNumItems = BackgroundManager.getInstance().m_ItemList.Count;
			for (int i = 0; i < nNumItems; i += NUM_THREADS)
			{
				Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();

				now = DateTime.Now.Ticks;
				duration = now - prevTime;
				timeElapsed = timeElapsed + (duration) / 10000000.0f;
				prevTime = now;

				m_Renderer.beginFrame();
				DisplayLoader(ref timeElapsed, (duration / 10000000.0f));
				frameCount++;
				m_Renderer.endFrame();
				graphics.SwapBuffers ();

				for (int n = 0; n < NUM_THREADS; n++)
				{
					if (i + n < nNumItems)
					{
						int index = i + n;
						BackgroundDefinition backgroundDef = BackgroundManager.getInstance().m_ItemList[index] as BackgroundDefinition;
						backgroundDef.deferredLoadAsset();
					}
				}
			}

			// Stage 4, objects, has no deferred loads here, so the wait goes straight to 5, which
			// is set after rooms are parsed.
			while (loadStage < 5)
			{
			}

			Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();

			now = DateTime.Now.Ticks;
			duration = now - prevTime;
			timeElapsed = timeElapsed + (duration) / 10000000.0f;
			prevTime = now;

			// A single loader frame is drawn, then every room finishes its deferred load within
			// this frame with no drawing between them.
			m_Renderer.beginFrame();
			DisplayLoader(ref timeElapsed, (duration / 10000000.0f));
			frameCount++;
			m_Renderer.endFrame();
			graphics.SwapBuffers ();

			nNumItems = RoomManager.getInstance().m_ItemList.Count;
			for (int n = 0; n < nNumItems; n++)
			{
				RoomDefinition roomDef = RoomManager.getInstance().m_ItemList[n] as RoomDefinition;
				roomDef.deferredLoadAsset();
			}

			// Now wait for key press before closing...
			int nButtonDown = 0;
			// A press of one of the listed buttons, or any touch, is recorded first; escape
			// follows on a later frame once ButtonsDown is 0 or no touch remains.
			int nKeyPress = 0;
			bool bEscape = false;
			// DisplayLoader shows skipLoad in place of loadTitleTime from now on.
			canSkipLoad = true;

			// loaderTimer drops only inside DisplayClock, which runs only once the timeline passes
			// about 26.03 s, so the wait lasts until escape or 120 s of those clock phases.
			while (!bEscape && loaderTimer > 0.0f)
			{
				Sce.PlayStation.Core.Environment.SystemEvents.CheckEvents();

				GamePadData gamePadData = GamePad.GetData(0);
				if ((gamePadData.ButtonsDown & (GamePadButtons.Square | GamePadButtons.Triangle | GamePadButtons.Circle | GamePadButtons.Cross | GamePadButtons.L | GamePadButtons.R)) != 0 && 0 == nKeyPress)
					nKeyPress = 1;
				if (gamePadData.ButtonsDown == 0 && 0 != nKeyPress)
					bEscape = true;

				IList<TouchData> touchData = Touch.GetData(0);
				if (touchData.Count > 0 && 0 == nButtonDown)
					nButtonDown = 1;
				if (touchData.Count == 0 && 0 != nButtonDown)
					bEscape = true;

				now = DateTime.Now.Ticks;
				duration = now - prevTime;
				timeElapsed = timeElapsed + (duration) / 10000000.0f;
				prevTime = now;

				m_Renderer.beginFrame();
				DisplayLoader(ref timeElapsed, (duration / 10000000.0f));
				frameCount++;
				m_Renderer.endFrame();
				graphics.SwapBuffers ();
			}

			// As an admitted kludge, let's unlock that last level at least once we're done loading
			if (loaderTimer <= 0)
			{
				// Only when the countdown ran out, not when the loader was skipped, level 99 is
				// marked unlocked.
				GameState.getInstance().setLevelUnlocked(99, 1);
			}

			// Stops every loader sound, skipping players that are null.
			if (null != load01Player)
				load01Player.Stop();
			if (null != load02Player)
				load02Player.Stop();
			if (null != load03Player)
				load03Player.Stop();
			if (null != load04Player)
				load04Player.Stop();
			if (null != load05Player)
				load05Player.Stop();
			if (null != load06Player)
				load06Player.Stop();

			// The loader is done with its sounds and pictures
			IDisposable[] loaderResources = { load01Player, load01, load02Player, load02, load03Player, load03, load04Player, load04, load05Player, load05, load06Player, load06,
				startTape, startBlink, noiseUpSmooth01, program, noiseJig01, slatReveal, loadTitle, loadTitleTime, downSmooth, skipLoad };
			foreach (IDisposable loaderResource in loaderResources)
			{
				if (null != loaderResource)
					loaderResource.Dispose();
			}

			// Side strips for Render's margins, loaded only after the loader resources are gone.
			m_Borders.Add(TextureLoader.Load("xnaborder_720L.png"));
			m_Borders.Add(TextureLoader.Load("xnaborder_720R.png"));

			PathFinder.getInstance().LoadDebugSprite("coll_08", "coll_16");

			// Global objects are set up once every room asset has loaded, then the room named
			// default is set as the next room.
			RoomManager.getInstance().initialiseGlobalObjects();
			GameState.getInstance().setNextRoom("default");
		}

		public static void Update (float deltaTime)
		{
			// The level timer advances by the clamped frame delta.
			GameState.getInstance().incLevelTime(deltaTime);

			// Builds an input bitmask: each inputData entry that reports pressed ORs in its flag,
			// so several actions combine, e.g. d-pad left plus Start gives Left | Pause.
			int flags = 0;
			GamePadData gamePadData = GamePad.GetData(0);

			for (int i = 0; i < inputData.Length; ++i)
			{
				GameInput input = inputData[i];

				if (input.isInputPressed(gamePadData))
				{
					flags = flags | input.actionFlag;
				}
			}

			GameState.getInstance().Input = flags;

			// Touch pad
			if (GameState.getInstance().shouldReadTouchInput())
			{
				// Only the first touch counts; the values from GameInput are multiplied by display
				// width and height, e.g. 0.5 on an 854-wide screen gives 427.
				IList<TouchData> data = Touch.GetData(0);
				if (data.Count > 0)
				{
					TouchData touch = data[0];
					GameState.getInstance().TouchX = (int)(GameInput.getTouchX(touch) * m_DisplayWidth);
					GameState.getInstance().TouchY = (int)(GameInput.getTouchY(touch) * m_DisplayHeight);
				}
				else
				{
					// -1 in both coordinates marks no touch.
					GameState.getInstance().TouchX = -1;
					GameState.getInstance().TouchY = -1;
				}

				// Clears the request, so the next read waits until GameState asks again.
				GameState.getInstance().resetShouldReadTouchInput();
				m_TouchElapsedCount = 0;
			}
			else
			{
				// Counts frames without a read; on the eleventh the stored position is cleared to
				// -1 so a stale touch is not kept.
				m_TouchElapsedCount++;
				if (10 < m_TouchElapsedCount)
				{
					GameState.getInstance().TouchX = -1;
					GameState.getInstance().TouchY = -1;
				}
			}

			// Reset path finder tiles in use flags
			PathFinder.getInstance().resetForFrame();

			// Profiler stage 0 times the GameState update and the room update together.
			Profiler.startProfilingStage(0);
			GameState.getInstance().update();

			RoomManager.getInstance().updateRoom(deltaTime);
			Profiler.endProfilingStage(0);
		}
		
		// Load resources
		private static Texture2D startBlink = null;
		/// <summary>
		/// Loader textures, each created by tickLoader on its own early frame and disposed at the
		/// end of Initialize.
		/// </summary>
		private static Texture2D noiseUpSmooth01 = null;
		private static Texture2D program = null;
		private static Texture2D noiseJig01 = null;

		/// <summary>
		/// Each loader sound has a player and a played flag; DisplayLoader plays it when its phase
		/// starts and uses the flag to avoid restarting it every frame.
		/// </summary>
		private static Sound load01 = null;
		private static SoundPlayer load01Player = null;
		static bool bPlayedLoad1 = false;

		private static Sound load02 = null;
		private static SoundPlayer load02Player = null;
		static bool bPlayedLoad2 = false;

		private static Sound load03 = null;
		private static SoundPlayer load03Player = null;
		static bool bPlayedLoad3 = false;

		private static Texture2D slatReveal = null;
		private static Texture2D loadTitle = null;
		private static Texture2D loadTitleTime = null;

		private static Sound load04 = null;
		private static SoundPlayer load04Player = null;
		static bool bPlayedLoad4 = false;

		private static Sound load05 = null;
		private static SoundPlayer load05Player = null;
		static bool bPlayedLoad5 = false;

		private static Sound load06 = null;
		private static SoundPlayer load06Player = null;
		static bool bPlayedLoad6 = false;

		private static Texture2D downSmooth = null;

		private static Texture2D skipLoad = null;

		/// <summary>
		/// Countdown in seconds shown by DisplayClock; 120 shows as 02:00.
		/// </summary>
		private static float loaderTimer = 120.0f;

		/// <summary>
		/// Last tick count for Main's delta; Initialize keeps its own local and leaves this at 0.
		/// </summary>
		static long prevTime = 0;
		/// <summary>
		/// Set once every asset has loaded; swaps the loader's title image for the skip image.
		/// </summary>
		static bool canSkipLoad = false;

		/// <summary>
		/// Root element of the parsed game file, passed to each manager's deserialise.
		/// </summary>
		private static XElement rootNode = null;

		/// <summary>
		/// Loading progress written by the loader thread and polled by Initialize: 1 sounds, 2
		/// sprites, 3 backgrounds, 4 objects, 5 rooms.
		/// </summary>
		private static volatile int loadStage = 0;

		/// <summary>
		/// Parses the game file and deserialises the managers in order, raising loadStage after
		/// each so Initialize can start that manager's deferred loads on the main thread.
		/// </summary>
		public static void LoadGameData()
		{
			// The other asset systems will throw an exception if you try to access the elements
			// in the game xml before this has finished loading.
			try
			{

			// Load in the data from the GE Data file
			XDocument gameDoc =  XDocument.Load("/Application/resources/t/test.GE");
			
				rootNode = gameDoc.Root;

				// Deserialise the sound manager first as some of the items may have game event effects
				// that refer to sounds that must be registered.
				SoundManager.getInstance().deserialise( rootNode );
				loadStage = 1;

				SpriteManager.getInstance().deserialise( rootNode );
				loadStage = 2;
				BackgroundManager.getInstance().deserialise( rootNode );
				loadStage = 3;

				ObjectManager.getInstance().deserialise( rootNode );
				loadStage = 4;
				RoomManager.getInstance().deserialise( rootNode );

				// Set last, after rooms; the empty catch below swallows any exception, so a
				// failure leaves loadStage at the last stage reached.
				loadStage = 5;			

			}
			catch(Exception e)
			{
			}
		}
		
		/// <summary>
		/// Creates one loader asset per frame for frames 0 to 14, so no single frame pays for all
		/// of them; any other frame count does nothing. Each sound gets its player in the same
		/// step.
		/// </summary>
		private static void tickLoader(int frameCount)
		{
			switch (frameCount)
			{
			case 0:
				startBlink = TextureLoader.Load("start_blink.png");
				break;
			case 1:
				noiseUpSmooth01 = TextureLoader.Load("noise_upsmooth01.png");
				break;
			case 2:
				load01 = new Sound("/Application/sound/Fx_load01.wav");
				load01Player = load01.CreatePlayer();
				break;
			case 3:
				program = TextureLoader.Load("program.png");
				break;
			case 4:
				load02 = new Sound("/Application/sound/Fx_load02.wav");
				load02Player = load02.CreatePlayer();
				break;
			case 5:
				noiseJig01 = TextureLoader.Load("noise_jig01.png");
				break;
			case 6:
				load03 = new Sound("/Application/sound/Fx_load03.wav");
				load03Player = load03.CreatePlayer();
				break;
			case 7:
				slatReveal = TextureLoader.Load("slatreveal.png");
				break;
			case 8:
				loadTitle = TextureLoader.Load("loadtitle.png");
				break;
			case 9:
				loadTitleTime = TextureLoader.Load("loadtitle_time.png");
				break;
			case 10:
				load04 = new Sound ("/Application/sound/Fx_load04.wav");
				load04Player = load04.CreatePlayer();
				break;
			case 11:
				load05 = new Sound ("/Application/sound/Fx_load05.wav");
				load05Player = load05.CreatePlayer();
				break;
			case 12:
				load06 = new Sound ("/Application/sound/Fx_load06.wav");
				load06Player = load06.CreatePlayer();
				break;
			case 13:
				downSmooth = TextureLoader.Load("downsmooth.png");
				break;
			case 14:
				skipLoad = TextureLoader.Load("skipload.png");
				break;
			default:
				break;
			}
		}

		
		/// <summary>
		/// Draws the loader by a timeline: timeCheck walks forward by each phase's length, and a
		/// phase draws only while timeElapsed lies in its window, e.g. 3.0 s falls in the noise
		/// phase from 2.5 to 5.5 s. Full-screen draws map a 320x240 source onto the scaled game
		/// area, and animation frames sit side by side in a strip at u = frame * 320.
		/// </summary>
		private static void DisplayLoader(ref float timeElapsed, float duration)
		{
			float timeCheck = 0.0f;

			// black
			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 0.5f)
			{
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, startTape);
			}
			timeCheck += 0.5f;

			// empty leader blinking
			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, startTape);

				// Two-frame blink switching every 1.1 s of total time, e.g. 1.0 s gives frame 0
				// and 1.2 s gives frame 1.
				int frame = (int)(timeElapsed / 1.1f) % 2;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, startBlink);
			}
			timeCheck += 2.0f;

			// Noises
			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 3.0f)
			{
				// The flag is never cleared in the shown code, so this sound plays only once.
				if (!bPlayedLoad1)
				{
					if (null != load01Player)
					{
						load01Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
						load01Player.Play();
					}
					bPlayedLoad1 = true;
				}

				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, startTape);

				const float noiseInterval = 0.033333f;
				// Six noise frames at about 30 per second, e.g. 3.0 / 0.033333 rounds down to 90,
				// and 90 % 6 = 0.
				int frame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, noiseUpSmooth01);
			}
			timeCheck += 3.0f;

			// "program" blinking
			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, program);

				int frame = (int)(timeElapsed / 1.1f) % 2;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, startBlink);
			}
			timeCheck += 2.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 1.0f)
			{
				if (!bPlayedLoad2)
				{
					if (null != load02Player)
					{
						load02Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
						load02Player.Play();
					}
					bPlayedLoad2 = true;
				}

				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, program);

				const float noiseInterval = 0.033333f;
				int frame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, noiseUpSmooth01);
			}
			timeCheck += 1.0f;

			// prog
			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 1.0f)
			{
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, program);

				const float noiseInterval = 0.033333f;
				int frame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, noiseJig01);
			}
			timeCheck += 1.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				int frame = (int)(timeElapsed / 1.1f) % 2;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, startBlink);
			}
			timeCheck += 2.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				if (!bPlayedLoad3)
				{
					if (null != load03Player)
					{
						load03Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
						load03Player.Play();
					}
					bPlayedLoad3 = true;
				}

				const float noiseInterval = 0.033333f;
				int frame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, noiseUpSmooth01);
			}
			timeCheck += 2.0f;

			// Longest phase, running from 13.5 s to about 20.83 s.
			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 7.3333f)
			{
				const float noiseInterval = 0.033333f;
				int frame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, frame*320, 0, 320, 240, 0, noiseJig01);
			}
			timeCheck += 7.3333f;

			// "Loaded!"
			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 3.2f)
			{
				// Starts at about 20.83 s and lasts 3.2 s.
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, loadTitle);

				const float stepInterval = 0.03333f;
				// Slat reveal: 24 strips 8 units high from y 24 to 216; strip s starts 4 steps
				// after the one above and shifts right 64 units per step of about 1/30 s, trimming
				// its width to match. E.g. 0.1 s in gives 3 steps, so strip 0 sits at x 192 with
				// width 128 while strip 1 clamps to 0 and stays full width.
				for (int step = 0; step < 24; ++step)
				{
					float timeStep = timeElapsed - timeCheck;
					int numSteps = ((int)(timeStep / stepInterval));
					int frame = numSteps - 4 * step;
					if (frame < 0)
						frame = 0;
					frame *= 64;
					int y = (24 + step*8) * Renderer.m_ScaleFactor;
					m_Renderer.addUnScaled(Renderer.m_XOffset + frame * Renderer.m_ScaleFactor, Renderer.m_YOffset + y, (Renderer.ScreenSizeW-frame) * Renderer.m_ScaleFactor, 8 * Renderer.m_ScaleFactor, 0, 0, 320-frame, 8, 0, slatReveal);
				}

				const float noiseInterval = 0.033333f;
				int noiseFrame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, noiseFrame*320, 0, 320, 240, 0, noiseJig01);
			}
			timeCheck += 3.2f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, loadTitle);
			}
			timeCheck += 2.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				// From about 26.03 s the clock is drawn and counts down.
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, canSkipLoad ? skipLoad : loadTitleTime);

				DisplayClock(duration);
			}
			timeCheck += 2.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, canSkipLoad ? skipLoad : loadTitleTime);
				DisplayClock(duration);

				int clockFrame = (int)(timeElapsed / 1.1f) % 2;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, clockFrame*320, 0, 320, 240, 0, startBlink);
			}
			timeCheck += 2.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				if (!bPlayedLoad4)
				{
					if (null != load04Player)
					{
						load04Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
						load04Player.Play();
					}
					bPlayedLoad4 = true;
				}

				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, canSkipLoad ? skipLoad : loadTitleTime);
				DisplayClock(duration);

				const float noiseInterval = 0.033333f;
				int noiseFrame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, noiseFrame*320, 0, 320, 240, 0, noiseUpSmooth01);
			}
			timeCheck += 2.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 1.0f)
			{
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, canSkipLoad ? skipLoad : loadTitleTime);
				DisplayClock(duration);

				const float noiseInterval = 0.033333f;
				int noiseFrame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, noiseFrame*320, 0, 320, 240, 0, noiseJig01);
			}
			timeCheck += 1.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 3.0f)
			{
				// Entering this phase stops load04 and clears its flag.
				if (bPlayedLoad4)
				{
					load04Player.Stop();
					bPlayedLoad4 = false;
				}

				if (!bPlayedLoad5)
				{
					if (null != load05Player)
					{
						load05Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
						// load05 loops until the next phase stops it.
						load05Player.Loop = true;
						load05Player.Play();
					}
					bPlayedLoad5 = true;
				}

				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, canSkipLoad ? skipLoad : loadTitleTime);
				DisplayClock(duration);

				const float noiseInterval = 0.033333f;
				int noiseFrame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, noiseFrame*320, 0, 320, 240, 0, noiseJig01);
			}
			timeCheck += 3.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 2.0f)
			{
				// Entering this phase stops the looping load05 and clears its flag so the later
				// phase can start it again.
				if (bPlayedLoad5)
				{
					if (null != load05Player)
						load05Player.Stop();
					bPlayedLoad5 = false;
				}

				if (!bPlayedLoad6)
				{					
					if (null != load06Player)
					{
						load06Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
						load06Player.Play();
					}
					bPlayedLoad6 = true;
				}

				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, canSkipLoad ? skipLoad : loadTitleTime);
				DisplayClock(duration);

				const float noiseInterval = 0.033333f;
				int noiseFrame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, noiseFrame*320, 0, 320, 240, 0, downSmooth);
			}
			timeCheck += 2.0f;

			if (timeElapsed >= timeCheck && timeElapsed < timeCheck + 3.0f)
			{
				if (bPlayedLoad6)
				{
					if (null != load06Player)
						load06Player.Stop();
					bPlayedLoad6 = false;
				}

				// load05 starts looping again after load06 is stopped.
				if (!bPlayedLoad5)
				{
					if (null != load05Player)
					{
						load05Player.Volume = 0.2f * GameState.getInstance().getSFXVolume();
						load05Player.Loop = true;
						load05Player.Play();
					}
					bPlayedLoad5 = true;
				}

				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, canSkipLoad ? skipLoad : loadTitleTime);
				DisplayClock(duration);

				const float noiseInterval = 0.033333f;
				int noiseFrame = (int)(timeElapsed / noiseInterval) % 6;
				m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, noiseFrame*320, 0, 320, 240, 0, noiseJig01);
			}
			timeCheck += 3.0f;

			// Loop
			if (timeElapsed >= timeCheck)
			{
				// Past about 41.03 s the time is pulled back 5 s and the loader redrawn, landing
				// near 36.03 s, so the last two phases, load06 with downSmooth then looping load05
				// with noise, repeat every 5 s while their flags swap on each pass.
				timeElapsed = timeElapsed - 5.0f;
				DisplayLoader(ref timeElapsed, duration);				
			}
		}
		
		/// <summary>
		/// Draws one 320x240 image over the whole scaled game area.
		/// </summary>
		private static void DisplaySplash(Texture2D loadingScreen)
		{
			m_Renderer.addUnScaled(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.ScreenSizeW * Renderer.m_ScaleFactor, Renderer.ScreenSizeH * Renderer.m_ScaleFactor, 0, 0, 320, 240, 0, loadingScreen);
		}
		
		/// <summary>
		/// Draws number as 10 digits right to left with leading zeros, each 5x8 glyph stretched to
		/// 10x16 screen pixels with no game-area offset; digits beyond ten are dropped. E.g. 42 at
		/// x 0 shows 0000000042, the 2 at x 100 and the leading 0 at x 10.
		/// </summary>
		private static void DisplayStat(int x, int y, long number, bool bGood)
		{
			int numDigits = 10;
			
			x += 10 * numDigits;
			
			for (int k = numDigits; k > 0; k--)
			{
				int v = (int)(number % 10);
				m_Renderer.addUnScaled(x, y, 10, 16, 5 * v, 0, 5, 8, 0, bGood ? m_NumberSprites2 : m_NumberSprites);
				x -= 10;
				number /= 10;
			}
		}
		
		private static void DisplayClock(float duration)
		{
			// mins
			int number = ((int)loaderTimer) / 60;
			// Minutes as two digits, ones at x 248 then tens at 243 in game units; seconds
			// likewise at 280 and 275. E.g. 95.7 s gives 01 and 35.
			int x = 248;
			int y = 208;
			for (int k=2; k>0; --k)
			{
				int digit = (number % 10);
				m_Renderer.addUnScaled(Renderer.m_XOffset + x * Renderer.m_ScaleFactor, Renderer.m_YOffset + y * Renderer.m_ScaleFactor, 5 * Renderer.m_ScaleFactor, 8 * Renderer.m_ScaleFactor, 5 * digit, 0, 5, 8, 0, m_NumberSprites);
				x -= 5;
				number /= 10;
			}
			// secs
			number = ((int)loaderTimer) % 60;
			x = 280;
			y = 208;
			for (int k=2; k>0; --k)
			{
				int digit = (number % 10);
				m_Renderer.addUnScaled(Renderer.m_XOffset + x * Renderer.m_ScaleFactor, Renderer.m_YOffset + y * Renderer.m_ScaleFactor, 5 * Renderer.m_ScaleFactor, 8 * Renderer.m_ScaleFactor, 5 * digit, 0, 5, 8, 0, m_NumberSprites);
				x -= 5;
				number /= 10;
			}
			// Counts down by this frame's duration and stops at 0, which ends Initialize's wait
			// loop.
			loaderTimer -= duration;
			if (loaderTimer < 0.0f)
				loaderTimer = 0.0f;
		}


		/// <summary>
		/// Draws one game frame: border strips in both side margins, the room, the object pool
		/// counters and the profiler, then ends the frame with a scissor enabled around endFrame.
		/// </summary>
		public static void Render()
		{
			m_Renderer.beginFrame();

			// Add vertical backing strips
			int offset = 0;
			// The first strip goes at x 0 and the second at display width minus the margin, e.g. a
			// margin of 100 on an 854-wide screen puts it at 754.
			for (int i = 0; i < m_Borders.Count; ++i)
			{
				Texture2D borderTex = m_Borders[i];
				m_Renderer.addUnScaled(offset, 0, Renderer.m_XOffset, m_DisplayHeight, 0, 0, borderTex.Width, borderTex.Height, 0, borderTex);
				offset = offset + (m_DisplayWidth - Renderer.m_XOffset);
			}

			RoomManager.getInstance().renderRoom(m_Renderer);
			
			// update the spritebatch pool debug rectangles
			Profiler.setPoolAmount(0, RoomInstance.getNumFreeObjects(), RoomInstance.getTotalNumObjects());
			// Slots 0 to 7 each report one pool's free and total counts to the profiler overlay.
			Profiler.setPoolAmount(1, RoomObjectDefinition.getNumFreeObjects(), RoomObjectDefinition.getTotalNumObjects());
			Profiler.setPoolAmount(2, RoomObjectInstance.getNumFreeObjects(), RoomObjectInstance.getTotalNumObjects());
			Profiler.setPoolAmount(3, SpriteInstance.getNumFreeObjects(), SpriteInstance.getTotalNumObjects());
			Profiler.setPoolAmount(4, ObjectChangeInstance.getNumFreeObjects(), ObjectChangeInstance.getTotalNumObjects());
			Profiler.setPoolAmount(5, ObjectEventInstance.getNumFreeObjects(), ObjectEventInstance.getTotalNumObjects());
			Profiler.setPoolAmount(6, ObjectInstance.getNumFreeObjects(), ObjectInstance.getTotalNumObjects());
			Profiler.setPoolAmount(7, ObjectStateInstance.getNumFreeObjects(), ObjectStateInstance.getTotalNumObjects());
			
			Profiler.render (m_Renderer);
			
			// The scissor is on only while endFrame runs, so it clips what endFrame draws; its
			// rectangle starts at the game area's corner, XOffset and YOffset.
			graphics.Enable(EnableMode.ScissorTest);
			graphics.SetScissor(Renderer.m_XOffset, Renderer.m_YOffset, Renderer.m_XOffset*2 + Renderer.ScreenSizeW*Renderer.m_ScaleFactor, Renderer.ScreenSizeH*Renderer.m_ScaleFactor-1);

			m_Renderer.endFrame();

			graphics.Disable(EnableMode.ScissorTest);
		}

		#region Input helper class
		/// <summary>
		/// Input table read by Update every frame; an entry sets its flag when
		/// GameInput.isInputPressed reports its d-pad direction, stick axis past 0.5 either way, or
		/// button. Cross appears twice, so one press sets both SkipDialog and ItemSelected.
		/// </summary>
		private static GameInput[] inputData = new GameInput[]
		{
			new GameInput()
			{
				dpad = GameInput.dpadinp.dpad_left,
				leftThumbX = -0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagLeft
			},

			new GameInput()
			{
				dpad = GameInput.dpadinp.dpad_right,
				leftThumbX = 0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagRight
			},

			new GameInput()
			{
				dpad = GameInput.dpadinp.dpad_up,
				leftThumbY = 0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagUp
			},

			new GameInput()
			{
				dpad = GameInput.dpadinp.dpad_down,
				leftThumbY = -0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagDown
			},

			new GameInput()
			{
				rightThumbX = -0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagStrafeLeft
			},

			new GameInput()
			{
				rightThumbX = 0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagStrafeRight
			},

			new GameInput()
			{
				rightThumbY = 0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagStrafeUp
			},

			new GameInput()
			{
				rightThumbY = -0.5f,
				actionFlag = (int)GameState.EInputFlags.eInputFlagStrafeDown
			},

			new GameInput()
			{
				button = GamePadButtons.Start,
				actionFlag = (int)GameState.EInputFlags.eInputFlagPause
			},

			new GameInput()
			{
				button = GamePadButtons.Cross,
				actionFlag = (int)GameState.EInputFlags.eInputFlagSkipDialog
			},

			new GameInput()
			{
				button = GamePadButtons.Cross,
				actionFlag = (int)GameState.EInputFlags.eInputFlagItemSelected
			},
			
			new GameInput()
			{
				button = GamePadButtons.R,
				actionFlag = (int)GameState.EInputFlags.eInputFlagCycleWeapon1
			},

			new GameInput()
			{
				button = GamePadButtons.L,
				actionFlag = (int)GameState.EInputFlags.eInputFlagCycleWeapon2
			}
		};
		#endregion
	}
}
