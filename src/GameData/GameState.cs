/*
 * Holds the process-wide game state in one lazily created object: edge-detected button and touch
 * input, pause and level/game flags, level timing, per-level progress and counters for up to 100
 * levels, ammo, weapon choice, volumes, a deferred room switch with a back stack, and the
 * background music player. The input and touch setters shift the old value into a previous slot,
 * so the pressed and released queries compare each sample with the one before it. Room changes are
 * only requested by setNextRoom, pushNextRoom and popLastRoom; update() applies them and then
 * resets per-room state. The static ...StringHashCode fields are integer keys computed once from
 * fixed strings, and nothing in this class reads them.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Audio;

namespace PSSRockBoshers.GameData
{
	public class GameState
	{
		/// <summary>
		/// Bit flags combined into the Input mask; each member has its own bit, from 1 to 16, so
		/// several can be held at once and tested with a bitwise AND.
		/// </summary>
		public enum EInputFlags
		{
			eInputFlagLeft			= (1<<1),
			eInputFlagRight		= (1<<2),
			eInputFlagUp			= (1<<3),
			eInputFlagDown			= (1<<4),
			eInputFlagFireA		= (1<<5),
			eInputFlagFireB		= (1<<6),
			eInputFlagStrafeLeft 	= (1<<7),
			eInputFlagStrafeRight 	= (1<<8),
			eInputFlagStrafeUp 	= (1<<9),
			eInputFlagStrafeDown	= (1<<10),
			eInputFlagStrafing		= (1<<11),
			eInputFlagPause		= (1<<12),
			eInputFlagSkipDialog	= (1<<13),
			eInputFlagItemSelected = (1<<14),
			eInputFlagCycleWeapon1	= (1<<15),
            eInputFlagCycleWeapon2 = (1 << 16),
		}

		private int m_Input = 0;
		/// <summary>
		/// Each assignment moves the old mask into m_PrevInput, so Input should be set exactly once
		/// per frame; a second assignment in the same frame makes the edges compare against that
		/// frame's earlier value.
		/// </summary>
		public int Input
		{
			get
			{
				return m_Input;
			}
			set
			{
				m_PrevInput = m_Input;
				m_Input = value;
			}
		}
		
		private int m_PrevInput = 0;
		/// <summary>
		/// Bits held now but not in the previous sample. Example: previous 0b0110 and current
		/// 0b0011 give pressed 0b0001, and InputReleased gives 0b0100.
		/// </summary>
		public int InputPressed
		{
			get
			{
				return m_Input & ~m_PrevInput;
			}
		}
		
		/// <summary>
		/// Bits held in the previous sample but not now; see the example on InputPressed.
		/// </summary>
		public int InputReleased
		{
			get
			{
				return ~m_Input & m_PrevInput; 
			}
		}

		/// <summary>
		/// Set by either touch query and cleared only by resetShouldReadTouchInput, so it records
		/// whether any code has asked about touch since the last reset.
		/// </summary>
		private bool m_bShouldReadTouch = false;
		public bool shouldReadTouchInput()
		{
			return m_bShouldReadTouch;
		}
		public void resetShouldReadTouchInput()
		{
			m_bShouldReadTouch = false;
		}

		/// <summary>
		/// -1 on both axes means no touch; the current and previous samples together give the press
		/// and release edges.
		/// </summary>
		private int m_TouchX = -1;
		private int m_TouchY = -1;
		private int m_PrevTouchX = -1;
		private int m_PrevTouchY = -1;
		/// <summary>
		/// With all four at -1, neither touch query can return true until new samples arrive.
		/// </summary>
		public void resetTouch()
		{
			m_TouchX = -1;
			m_TouchY = -1;
			m_PrevTouchX = -1;
			m_PrevTouchY = -1;
		}
		/// <summary>
		/// Write-only; like Input, each set shifts the current value into the previous one, so X
		/// and Y should each be set once per sample to keep the two pairs in step.
		/// </summary>
		public int TouchX
		{
			set
			{
				m_PrevTouchX = m_TouchX;
				m_TouchX = value;
			}
		}
		public int TouchY
		{
			set
			{
				m_PrevTouchY = m_TouchY;
				m_TouchY = value;
			}
		}

		/// <summary>
		/// True only on the first sample of a touch: the previous sample must be empty and the
		/// current point inside the rectangle, edges included.
		/// </summary>
		public bool isTouchPressed(int x, int y, int w, int h)
		{
			m_bShouldReadTouch = true;
			// The rectangle is scaled and shifted by Renderer's factor and offsets so it is
			// compared in the same space as the stored touch points. Example: factor 2, offsets
			// (10, 0) and rectangle (5, 5, 10, 10) give x from 20 to 40 and y from 10 to 30.
			x *= Renderer.m_ScaleFactor;
			y *= Renderer.m_ScaleFactor;
			w *= Renderer.m_ScaleFactor;
			h *= Renderer.m_ScaleFactor;
			x += Renderer.m_XOffset;
			y += Renderer.m_YOffset;
			if(-1 == m_PrevTouchX && -1 == m_PrevTouchY)
			{
				if(-1 != m_TouchX && -1 != m_TouchY)
				{
					if(m_TouchX >= x && m_TouchX <= x + w)
					{
						if(m_TouchY >= y && m_TouchY <= y + h)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True on the sample where a touch ends: the current point must be empty, the previous
		/// point present, and that previous point inside the rectangle, edges included.
		/// </summary>
		public bool isTouchReleased(int x, int y, int w, int h)
		{
			m_bShouldReadTouch = true;
			x *= Renderer.m_ScaleFactor;
			y *= Renderer.m_ScaleFactor;
			w *= Renderer.m_ScaleFactor;
			h *= Renderer.m_ScaleFactor;
			x += Renderer.m_XOffset;
			y += Renderer.m_YOffset;
			// Any current coordinate other than -1 means the touch is still down.
			if(-1 != m_TouchX || -1 != m_TouchY)
			{
				return false;
			}
			if(-1 == m_PrevTouchX || -1 == m_PrevTouchY)
			{
				return false;
			}
			if(m_PrevTouchX >= x && m_PrevTouchX <= x + w)
			{
				if(m_PrevTouchY >= y && m_PrevTouchY <= y + h)
				{
					return true;
				}
			}
			return false;
		}

		private bool m_Paused = false;
		public bool Paused
		{
			get
			{
				return m_Paused;
			}
			set
			{
				m_Paused = value;
			}
		}

		private bool m_LevelComplete = false;
		public bool LevelComplete
		{
			get
			{
				return m_LevelComplete;
			}
			set
			{
				m_LevelComplete = value;
			}
		}

		private bool m_GameOver = false;
		public bool GameOver
		{
			get
			{
				return m_GameOver;
			}
			set
			{
				m_GameOver = value;
			}
		}

		private bool m_GameComplete = false;
		public bool GameComplete
		{
			get
			{
				return m_GameComplete;
			}
			set
			{
				m_GameComplete = value;
			}
		}

		private int m_GameMode = 0;
		public int GameMode
		{
			get
			{
				return m_GameMode;
			}
			set
			{
				m_GameMode = value;
			}
		}
		

		private string m_CurrentRoom = null;
		private List<string> m_RoomStack = new List<string>();

		private float m_LevelTime = 0.0f;
		public float LevelTime
		{
			get
			{
				return m_LevelTime;
			}
			set
			{
				m_LevelTime = value;
			}
		}
		public void resetLevelTime()
		{
			m_LevelTime = 0.0f;
		}
		/// <summary>
		/// Time does not advance while Paused is set.
		/// </summary>
		public void incLevelTime(float value)
		{
			if(!m_Paused)m_LevelTime += value;
		}
		public static int gamestateleveltimeStringHashCode = "gamestateleveltime".GetHashCode();

		/// <summary>
		/// Per-level arrays have 100 slots, so level numbers run from 0 to 99; the setters and
		/// getters do no checking, and any other index throws IndexOutOfRangeException.
		/// </summary>
		private float[] m_BestLevelTime = new float[100];
		public void setBestLevelTime(int levelNum, float bestTime)
		{
			m_BestLevelTime[levelNum] = bestTime;
		}
		public float getBestLevelTime(int levelNum)
		{
			return m_BestLevelTime[levelNum];
		}

		private int[] m_IsBestLevelTime = new int[100];
		public void setIsBestLevelTime(int levelNum, int isBestLevelTime)
		{
			m_IsBestLevelTime[levelNum] = isBestLevelTime;
		}
		public int getIsBestLevelTime(int levelNum)
		{
			return m_IsBestLevelTime[levelNum];
		}

		private int[] m_LevelUnlocked = new int[100];
		public void setLevelUnlocked(int levelNum, int unlocked)
		{
			m_LevelUnlocked[levelNum] = unlocked;
		}
		public int getLevelUnlocked(int levelNum)
		{
			return m_LevelUnlocked[levelNum];
		}

		private int[] m_SpecialPickup1 = new int[100];
		public void setSpecialPickUp1(int levelNum, int pickup1)
		{
			m_SpecialPickup1[levelNum] = pickup1;
		}
		public int getSpecialPickUp1(int levelNum)
		{
			return m_SpecialPickup1[levelNum];
		}

		private int[] m_SpecialPickup2 = new int[100];
		public void setSpecialPickUp2(int levelNum, int pickup2)
		{
			m_SpecialPickup2[levelNum] = pickup2;
		}
		public int getSpecialPickUp2(int levelNum)
		{
			return m_SpecialPickup2[levelNum];
		}

		private int[] m_SpecialPickup3 = new int[100];
		public void setSpecialPickUp3(int levelNum, int pickup3)
		{
			m_SpecialPickup3[levelNum] = pickup3;
		}
		public int getSpecialPickUp3(int levelNum)
		{
			return m_SpecialPickup3[levelNum];
		}
		
		private int[] m_LevelFinished = new int[100];
		public void setLevelFinished(int levelNum, int finished)
		{
			m_LevelFinished[levelNum] = finished;
		}
		public int getLevelFinished(int levelNum)
		{
			return m_LevelFinished[levelNum];
		}

		private int m_FirstPlayThrough = 0;
		public void setFirstPlayThrough(int playedThrough)
		{
			m_FirstPlayThrough = playedThrough;
		}
		public int getFirstPlayThrough()
		{
			return m_FirstPlayThrough;
		}
		public static int gamestategame1stplaythroughStringHashCode = "gamestategame1stplaythrough".GetHashCode();
		
		private int m_CompletedGame = 0;
		public void setCompletedGame(int completedGame)
		{
			m_CompletedGame = completedGame;
		}
		public int getCompletedGame()
		{
			return m_CompletedGame;
		}
		public static int gamestategamefinishedStringHashCode = "gamestategamefinished".GetHashCode();

		/// <summary>
		/// Volumes default to 5; the music setter maps a level to player volume as 0.2 times the
		/// level, so 5 gives 1.0.
		/// </summary>
		private int m_SFXVolume = 5;
		public void setSFXVolume(int vol)
		{
			m_SFXVolume = vol;
		}
		public int getSFXVolume()
		{
			return m_SFXVolume;
		}
		public static int gamestategamesfxvolumeStringHashCode = "gamestategamesfxvolume".GetHashCode();

		private int m_MusicVolume = 5;
		public void setMusicVolume(int vol)
		{
			m_MusicVolume = vol;
			// Applies at once to a track that is already loaded; otherwise playMusic uses the
			// stored level when it creates the next player.
			if(null != m_MusicPlayer)
			{
				m_MusicPlayer.Volume = 0.2f * m_MusicVolume;
			}
		}
		public int getMusicVolume()
		{
			return m_MusicVolume;
		}
		public static int gamestategamemusicvolumeStringHashCode = "gamestategamemusicvolume".GetHashCode();
		
		// track ammo
		private int m_RocketAmmo = -1;
		/// <summary>
		/// Ammo starts at -1 and resetFromDeletedGameSave restores -1, while reset() sets all four
		/// counts to 0, so the two resets leave different values.
		/// </summary>
		public void setRocketAmmo(int ammo)
		{
			m_RocketAmmo = ammo;
		}
		public int getRocketAmmo()
		{
			return m_RocketAmmo;
		}
		public static int gamestategamerocketammoStringHashCode = "gamestategamerocketammo".GetHashCode();

		private int m_LaserAmmo = -1;
		public void setLaserAmmo(int ammo)
		{
			m_LaserAmmo = ammo;
		}
		public int getLaserAmmo()
		{
			return m_LaserAmmo;
		}
		public static int gamestategamelaserammoStringHashCode = "gamestategamelaserammo".GetHashCode();

		private int m_PistolAmmo = -1;
		public void setPistolAmmo(int ammo)
		{
			m_PistolAmmo = ammo;
		}
		public int getPistolAmmo()
		{
			return m_PistolAmmo;
		}
		public static int gamestategamepistolammoStringHashCode = "gamestategamepistolammo".GetHashCode();

		private int m_ZombieMineAmmo = -1;
		public void setZombieMineAmmo(int ammo)
		{
			m_ZombieMineAmmo = ammo;
		}
		public int getZombieMineAmmo()
		{
			return m_ZombieMineAmmo;
		}
		public static int gamestategamezombiemineammoStringHashCode = "gamestategamezombiemineammo".GetHashCode();

		// track weapon selection
		private int m_SelectedWeaponIndex = -1;
		public void setSelectedWeaponIndex(int index)
		{
			m_SelectedWeaponIndex = index;
		}
		public int getSelectedWeaponIndex()
		{
			return m_SelectedWeaponIndex;
		}
		public static int gamestategameselectedweaponindexStringHashCode = "gamestategameselectedweaponindex".GetHashCode();

		// track counters
		private int[] m_Counter = new int[10];
		/// <summary>
		/// The ten game counters are slots 0 to 9 of one array, with one setter and one getter per
		/// slot; reset() leaves them alone and resetFromDeletedGameSave clears them.
		/// </summary>
		public void setGameCounter1(int value)
		{
			m_Counter[0] = value;
		}
		public void setGameCounter2(int value)
		{
			m_Counter[1] = value;
		}
		public void setGameCounter3(int value)
		{
			m_Counter[2] = value;
		}
		public void setGameCounter4(int value)
		{
			m_Counter[3] = value;
		}
		public void setGameCounter5(int value)
		{
			m_Counter[4] = value;
		}
		public void setGameCounter6(int value)
		{
			m_Counter[5] = value;
		}
		public void setGameCounter7(int value)
		{
			m_Counter[6] = value;
		}
		public void setGameCounter8(int value)
		{
			m_Counter[7] = value;
		}
		public void setGameCounter9(int value)
		{
			m_Counter[8] = value;
		}
		public void setGameCounter10(int value)
		{
			m_Counter[9] = value;
		}

		public int getGameCounter1()
		{
			return m_Counter[0];
		}
		public int getGameCounter2()
		{
			return m_Counter[1];
		}
		public int getGameCounter3()
		{
			return m_Counter[2];
		}
		public int getGameCounter4()
		{
			return m_Counter[3];
		}
		public int getGameCounter5()
		{
			return m_Counter[4];
		}
		public int getGameCounter6()
		{
			return m_Counter[5];
		}
		public int getGameCounter7()
		{
			return m_Counter[6];
		}
		public int getGameCounter8()
		{
			return m_Counter[7];
		}
		public int getGameCounter9()
		{
			return m_Counter[8];
		}
		public int getGameCounter10()
		{
			return m_Counter[9];
		}

		public static int gamestategamecounter1StringHashCode = "gamestategamecounter1".GetHashCode();
		public static int gamestategamecounter2StringHashCode = "gamestategamecounter2".GetHashCode();
		public static int gamestategamecounter3StringHashCode = "gamestategamecounter3".GetHashCode();
		public static int gamestategamecounter4StringHashCode = "gamestategamecounter4".GetHashCode();
		public static int gamestategamecounter5StringHashCode = "gamestategamecounter5".GetHashCode();
		public static int gamestategamecounter6StringHashCode = "gamestategamecounter6".GetHashCode();
		public static int gamestategamecounter7StringHashCode = "gamestategamecounter7".GetHashCode();
		public static int gamestategamecounter8StringHashCode = "gamestategamecounter8".GetHashCode();
		public static int gamestategamecounter9StringHashCode = "gamestategamecounter9".GetHashCode();
		public static int gamestategamecounter10StringHashCode = "gamestategamecounter10".GetHashCode();

		
		public static int gamestatelevelbesttimeStringHashCode = "gamestatelevelbesttime".GetHashCode();
		public static int gamestatelevelisbesttimeStringHashCode = "gamestatelevelisbesttime".GetHashCode();
		public static int gamestatelevelunlockedStringHashCode = "gamestatelevelunlocked".GetHashCode();
		public static int gamestatelevelspecialpickup1StringHashCode = "gamestatelevelspecialpickup1".GetHashCode();
		public static int gamestatelevelspecialpickup2StringHashCode = "gamestatelevelspecialpickup2".GetHashCode();
		public static int gamestatelevelspecialpickup3StringHashCode = "gamestatelevelspecialpickup3".GetHashCode();
		public static int gamestatelevelfinishedStringHashCode = "gamestatelevelfinished".GetHashCode();
		
		/// <summary>
		/// Ten parallel per-level counter tables, each indexed by level 0 to 99; reset() zeroes
		/// them in place, and resetFromDeletedGameSave replaces them with new zeroed arrays.
		/// </summary>
		private int[] m_LevelCounter1 = new int[100];
		private int[] m_LevelCounter2 = new int[100];
		private int[] m_LevelCounter3 = new int[100];
		private int[] m_LevelCounter4 = new int[100];
		private int[] m_LevelCounter5 = new int[100];
		private int[] m_LevelCounter6 = new int[100];
		private int[] m_LevelCounter7 = new int[100];
		private int[] m_LevelCounter8 = new int[100];
		private int[] m_LevelCounter9 = new int[100];
		private int[] m_LevelCounter10 = new int[100];

		public void setLevelCounter1(int level, int value)
		{
			m_LevelCounter1[level] = value;
		}
		public void setLevelCounter2(int level, int value)
		{
			m_LevelCounter2[level] = value;
		}
		public void setLevelCounter3(int level, int value)
		{
			m_LevelCounter3[level] = value;
		}
		public void setLevelCounter4(int level, int value)
		{
			m_LevelCounter4[level] = value;
		}
		public void setLevelCounter5(int level, int value)
		{
			m_LevelCounter5[level] = value;
		}
		public void setLevelCounter6(int level, int value)
		{
			m_LevelCounter6[level] = value;
		}
		public void setLevelCounter7(int level, int value)
		{
			m_LevelCounter7[level] = value;
		}
		public void setLevelCounter8(int level, int value)
		{
			m_LevelCounter8[level] = value;
		}
		public void setLevelCounter9(int level, int value)
		{
			m_LevelCounter9[level] = value;
		}
		public void setLevelCounter10(int level, int value)
		{
			m_LevelCounter10[level] = value;
		}

		public int getLevelCounter1(int level)
		{
			return m_LevelCounter1[level];
		}
		public int getLevelCounter2(int level)
		{
			return m_LevelCounter2[level];
		}
		public int getLevelCounter3(int level)
		{
			return m_LevelCounter3[level];
		}
		public int getLevelCounter4(int level)
		{
			return m_LevelCounter4[level];
		}
		public int getLevelCounter5(int level)
		{
			return m_LevelCounter5[level];
		}
		public int getLevelCounter6(int level)
		{
			return m_LevelCounter6[level];
		}
		public int getLevelCounter7(int level)
		{
			return m_LevelCounter7[level];
		}
		public int getLevelCounter8(int level)
		{
			return m_LevelCounter8[level];
		}
		public int getLevelCounter9(int level)
		{
			return m_LevelCounter9[level];
		}
		public int getLevelCounter10(int level)
		{
			return m_LevelCounter10[level];
		}

		public static int gamestatelevelcounter1StringHashCode = "gamestatelevelcounter1".GetHashCode();
		public static int gamestatelevelcounter2StringHashCode = "gamestatelevelcounter2".GetHashCode();
		public static int gamestatelevelcounter3StringHashCode = "gamestatelevelcounter3".GetHashCode();
		public static int gamestatelevelcounter4StringHashCode = "gamestatelevelcounter4".GetHashCode();
		public static int gamestatelevelcounter5StringHashCode = "gamestatelevelcounter5".GetHashCode();
		public static int gamestatelevelcounter6StringHashCode = "gamestatelevelcounter6".GetHashCode();
		public static int gamestatelevelcounter7StringHashCode = "gamestatelevelcounter7".GetHashCode();
		public static int gamestatelevelcounter8StringHashCode = "gamestatelevelcounter8".GetHashCode();
		public static int gamestatelevelcounter9StringHashCode = "gamestatelevelcounter9".GetHashCode();
		public static int gamestatelevelcounter10StringHashCode = "gamestatelevelcounter10".GetHashCode();

		private static GameState m_Instance = null;

		private bool m_bQuitApp = false;
		public void setQuitApp()
		{
			m_bQuitApp = true;
		}
		
		public bool isQuitApp()
		{
			return m_bQuitApp;
		}

		/// <summary>
		/// Private, so getInstance is the only way to obtain the object.
		/// </summary>
		private GameState()
		{
		}

		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards; nothing
		/// replaces or clears it.
		/// </summary>
		public static GameState getInstance()
		{
			if(null == m_Instance)
			{
				m_Instance = new GameState();
			}
			return m_Instance;
		}

		
		/// <summary>
		/// Returns saved progress to its starting values: flags off, game mode 0, per-level tables
		/// and game counters reallocated as zeros, play-through and completion at 0, and ammo and
		/// weapon index at -1. Input, touch, level time, volumes, the room stack, music and the
		/// quit flag are left as they are.
		/// </summary>
		public void resetFromDeletedGameSave()
		{
			m_Paused = false;
			m_LevelComplete = false;
			m_GameOver = false;
			m_GameComplete = false;
			m_GameMode = 0;

			m_BestLevelTime = new float[100];
			m_IsBestLevelTime = new int[100];
			m_LevelUnlocked = new int[100];
			m_SpecialPickup1 = new int[100];
			m_SpecialPickup2 = new int[100];
			m_SpecialPickup3 = new int[100];
			m_LevelFinished = new int[100];
			
			m_FirstPlayThrough = 0;
			m_CompletedGame = 0;
			
			m_RocketAmmo = -1;
			
			m_LaserAmmo = -1;
			
			m_PistolAmmo = -1;
				
			m_ZombieMineAmmo = -1;
			
			m_SelectedWeaponIndex = -1;
			
			m_Counter = new int[10];
			
			m_LevelCounter1 = new int[100];
			m_LevelCounter2 = new int[100];
			m_LevelCounter3 = new int[100];
			m_LevelCounter4 = new int[100];
			m_LevelCounter5 = new int[100];
			m_LevelCounter6 = new int[100];
			m_LevelCounter7 = new int[100];
			m_LevelCounter8 = new int[100];
			m_LevelCounter9 = new int[100];
			m_LevelCounter10 = new int[100];
		}



		/// <summary>
		/// Clears only per-room state: the four flags, ammo set to 0, and the per-level counters
		/// zeroed. Game mode, best times, unlocks, pickups, game counters, the weapon index and
		/// volumes are kept. update() calls it after each successful room switch.
		/// </summary>
		public void reset()
		{
			m_Paused = false;
			m_LevelComplete = false;
			m_GameOver = false;
			m_GameComplete = false;
			
			m_PistolAmmo = 0;
			m_RocketAmmo = 0;
			m_LaserAmmo = 0;
			m_ZombieMineAmmo = 0;

			for(int i = 0; i < 100; ++i)
			{
				m_LevelCounter1[i] = 0;
				m_LevelCounter2[i] = 0;
				m_LevelCounter3[i] = 0;
				m_LevelCounter4[i] = 0;
				m_LevelCounter5[i] = 0;
				m_LevelCounter6[i] = 0;
				m_LevelCounter7[i] = 0;
				m_LevelCounter8[i] = 0;
				m_LevelCounter9[i] = 0;
				m_LevelCounter10[i] = 0;
			}
		}

		/// <summary>
		/// Applies a pending room request. The name is cleared whether initialisation succeeds or
		/// not, so a failed room is not retried; only on success does the current room change and
		/// per-room state and level time reset.
		/// </summary>
		public void update()
		{
			if(null != m_NextRoomName)
			{
				bool ok = Room.RoomManager.getInstance().initialiseRoom(m_NextRoomName);
				if(ok)
				{
					m_CurrentRoom = m_NextRoomName;
					reset();
					resetLevelTime();
				}
				m_NextRoomName = null;
			}
		}

		private string m_NextRoomName = null;

		/// <summary>
		/// Only records the name, and the switch happens on the next update(). It always returns
		/// true.
		/// </summary>
		public bool setNextRoom(string room)
		{
			m_NextRoomName = room;
			return true;
		}

		/// <summary>
		/// Saves the room current at the time of the call, which may be null before any switch, so
		/// popLastRoom can go back to it. Because m_CurrentRoom only changes in update(), two
		/// pushes before one update both save the same room.
		/// </summary>
		public void pushNextRoom(string room)
		{
			string lastRoom = m_CurrentRoom;
			if(setNextRoom(room))
			{
				m_RoomStack.Add(lastRoom);
			}
		}

		/// <summary>
		/// Schedules the most recently pushed room for the next update(); with an empty stack
		/// nothing happens.
		/// </summary>
		public void popLastRoom()
		{
			if(m_RoomStack.Count > 0)
			{
				string lastRoom = m_RoomStack[m_RoomStack.Count - 1];
				m_RoomStack.RemoveAt(m_RoomStack.Count - 1);
				setNextRoom(lastRoom);
			}
		}

		/// <summary>
		/// Drops all saved rooms without changing the current or the pending room.
		/// </summary>
		public void clearLastRooms()
		{
			m_RoomStack.Clear();
		}

		// music player
		private Sce.PlayStation.Core.Audio.Bgm m_Music = null;
		private Sce.PlayStation.Core.Audio.BgmPlayer m_MusicPlayer = null;
		/// <summary>
		/// Releases the previous track and its player before loading the new file from the
		/// application's sound folder, then plays it looping at the stored volume.
		/// </summary>
		public void playMusic(string filename)
		{
			if(null != m_Music)
			{
				if(null != m_MusicPlayer)
				{
					m_MusicPlayer.Stop();
					m_MusicPlayer.Dispose();
					m_MusicPlayer = null;
				}
				m_Music.Dispose();
				m_Music = null;
			}
			m_Music = new Sce.PlayStation.Core.Audio.Bgm("/Application/sound/" + filename);
			m_MusicPlayer = m_Music.CreatePlayer();
			m_MusicPlayer.Volume = 0.2f*m_MusicVolume;
			m_MusicPlayer.Loop = true;
			m_MusicPlayer.Play();
		}
		/// <summary>
		/// Pause, resume and stop do nothing when no track has been started.
		/// </summary>
		public void pauseMusic()
		{
			if(null != m_MusicPlayer)
			{
				m_MusicPlayer.Pause();
			}
		}
		public void resumeMusic()
		{
			if(null != m_MusicPlayer)
			{
				m_MusicPlayer.Resume();
			}
		}
		/// <summary>
		/// Stops without disposing; the next playMusic releases the player and its track.
		/// </summary>
		public void stopMusic()
		{
			if(null != m_MusicPlayer)
			{
				m_MusicPlayer.Stop();
			}
		}

	}
}
