/*
 * Maps a handler name string to one shared IChangeHandler object, building each handler lazily the
 * first time its name is asked for. getChangeHandler hashes the incoming name once and compares
 * that integer against a set of public static fields, each holding the hash of one fixed name. The
 * first equal field picks which concrete handler class to construct. Built handlers are cached in
 * the static changeHandlersList dictionary under that same hash, so later calls with the same name
 * get the same object back. Names that match no field yield null, and all state lives in static
 * fields shared by every caller in the process.
 */
using System;



using System.Collections.Generic;

using PSSRockBoshers.GameData;

namespace PSSRockBoshers.GameData.Object
{
	///
	/// Summary description for ChangeHandlerFactory.
	///
	public class ChangeHandlerFactory
	{
		//
		//		This class is used to dynamically assign change handlers based on variable      
		//    change handler names. 
		//
		//		Instances are created on demand, the first time a change handler name is requested.
		//		We store every newly instantiated change handler within the change handler list
		//		for future reference.
		//    
		public 
			static IChangeHandler getChangeHandler (
			string name)
		{ 
			// The name is hashed only once, and the integer serves both to pick a branch and as
			// the cache key. A null name throws NullReferenceException here before any lookup. An
			// unlisted name falls through every branch to the final null return.
			Int32 hashCodeForInputString = name.GetHashCode();

			// Matching compares hash codes only, never the strings themselves. The input must
			// therefore be spelled exactly as in the field initializers below, including case and
			// spaces, to be sure of reaching its branch. Any string whose hash equals one of these
			// values is served that branch's handler. Branches are tested top to bottom and the
			// first equal one wins.
			if (hashCodeForInputString == changehandlerfactorystateStringHashCode)
			{
				// Starts null on purpose. It doubles as a flag telling whether this call built the
				// handler, which decides whether the cache read below is needed.
				IChangeHandler returnChangeHandler = null;
				// Checking first keeps Dictionary.Add from throwing ArgumentException for a key
				// that is already stored.
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Runs only on the first request for this name while the entry is absent. For
					// example, the first getChangeHandler("State") constructs here and stores the
					// object; a second call skips this block, so returnChangeHandler stays null.
					returnChangeHandler = new ChangeHandlerState();
					// Stored under the hash, not the name, so the cache and the branch tests share
					// one key space.
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				// True only when the handler already existed before this call. An object built
				// just above is returned directly, with no second dictionary lookup.
				if(null == returnChangeHandler)
				{
					// Fetches the cached instance for a key that ContainsKey just reported
					// present. TryGetValue would set the out argument to null if the key were
					// missing.
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				// Every caller asking for "State" gets this same instance, so whatever a handler
				// keeps between calls is seen by all of them.
				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister1StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Each "Update Data Register N" name has its own handler class and its own
					// cache slot, so register 1 and register 2 never share an instance.
					returnChangeHandler = new ChangeHandlerUpdateDR1();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				// Same lookup, create-on-miss and return sequence as the "State" branch above,
				// with a different hash and class.
				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister2StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Register 2 follows the same pattern. The only difference from the branch
					// above is the field compared and the class constructed.
					returnChangeHandler = new ChangeHandlerUpdateDR2();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister3StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// The register number lives only inside the name string, so "Update Data
					// Register 3" and "Update Data Register 30" are unrelated entries. Only the
					// first has a branch.
					returnChangeHandler = new ChangeHandlerUpdateDR3();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister4StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Register 4 gets its own singleton, built on first request and cached under
					// its own hash.
					returnChangeHandler = new ChangeHandlerUpdateDR4();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister5StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Register 5 follows the same create-once pattern.
					returnChangeHandler = new ChangeHandlerUpdateDR5();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister6StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Register 6 follows the same create-once pattern.
					returnChangeHandler = new ChangeHandlerUpdateDR6();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister7StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Register 7 follows the same create-once pattern.
					returnChangeHandler = new ChangeHandlerUpdateDR7();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister8StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Register 8 follows the same create-once pattern.
					returnChangeHandler = new ChangeHandlerUpdateDR8();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister9StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Register 9 follows the same create-once pattern.
					returnChangeHandler = new ChangeHandlerUpdateDR9();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister10StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Adding another register takes three matching edits: a new hash field, a new
					// handler class and a new branch like this one. Missing any one leaves the
					// name returning null.
					returnChangeHandler = new ChangeHandlerUpdateDR10();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorycreateStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Single-word names such as "Create" and "Destroy" have no spaces, unlike
					// "Update Data Register 1" and "Face Direction". Callers must use the exact
					// form each field was built from.
					returnChangeHandler = new ChangeHandlerCreate();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorydestroyStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// "Destroy" gets its own cached instance, separate from the "Create" handler.
					returnChangeHandler = new ChangeHandlerDestroy();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorystarttimerStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// The three timer names map to three distinct handler classes, each cached
					// separately. Starting, stopping and resuming a timer therefore go through
					// three different singleton objects.
					returnChangeHandler = new ChangeHandlerStartTimer();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorystoptimerStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "StopTimer" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerStopTimer();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryresumetimerStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "ResumeTimer" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerResumeTimer();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryfacedirectionStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// The lookup string is "Face Direction", with a space, while the class is
					// ChangeHandlerFaceDir. The class name cannot be derived from the string, so
					// this mapping exists only in this branch.
					returnChangeHandler = new ChangeHandlerFaceDir();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetpausedStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// "SetPaused" resolves to one shared ChangeHandlerSetPaused for the whole
					// process.
					returnChangeHandler = new ChangeHandlerSetPaused();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetvisibleStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// "SetVisible" resolves to one shared ChangeHandlerSetVisible for the whole
					// process.
					returnChangeHandler = new ChangeHandlerSetVisible();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetlevelcompleteStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// The level-complete, game-over and game-complete names each have their own
					// class and cache slot. The factory does not relate them to one another.
					returnChangeHandler = new ChangeHandlerSetLevelComplete();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetgameoverStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetGameOver" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSetGameOver();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetgamecompleteStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetGameComplete" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSetGameComplete();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetgamemodeStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetGameMode" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSetGameMode();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetnextroomStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// SetNextRoom, PushNextRoom, PopLastRoom and ClearLastRooms each get a
					// separate handler and cache entry. This factory only creates them and imposes
					// no order on their use.
					returnChangeHandler = new ChangeHandlerSetNextRoom();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorypushnextroomStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "PushNextRoom" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerPushNextRoom();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorypoplastroomStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "PopLastRoom" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerPopLastRoom();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryclearlastroomsStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Requested as "ClearLastRooms", plural, unlike the singular room names above.
					// Dropping the final s would miss this branch.
					returnChangeHandler = new ChangeHandlerClearLastRooms();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetpositionStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetPosition" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSetPosition();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryresettopreviouspositionStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Requested as "ResetToPreviousPosition" but constructs
					// ChangeHandlerResetPosition. This is another case where the string and the
					// class name differ.
					returnChangeHandler = new ChangeHandlerResetPosition();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysettargetpositionStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Requested as "SetTargetPosition" but builds ChangeHandlerSetTarget.
					returnChangeHandler = new ChangeHandlerSetTarget();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetfacetotargetStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetFaceToTarget" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSetFaceToTarget();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetanimationspeedStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetAnimationSpeed" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSetAnimationSpeed();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorydeletesavegameStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Delete, load and save of the save game are three separate handlers, each
					// created lazily and cached under its own hash.
					returnChangeHandler = new ChangeHandlerDeleteSaveGame();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryloadsavegameStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "LoadSaveGame" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerLoadSaveGame();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysavesavegameStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SaveSaveGame" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSaveSaveGame();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryquitappStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "QuitApp" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerQuitApp();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryplaymusicStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// The four music names map one-to-one onto four handler classes. Play, stop,
					// pause and resume never share an instance.
					returnChangeHandler = new ChangeHandlerPlayMusic();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorystopmusicStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "StopMusic" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerStopMusic();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorypausemusicStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "PauseMusic" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerPauseMusic();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryresumemusicStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "ResumeMusic" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerResumeMusic();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetlevelglobalStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// The level-scoped and game-scoped global names are separate entries with
					// separate classes.
					returnChangeHandler = new ChangeHandlerSetLevelGlobal();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetgameglobalStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetGameGlobal" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerSetGameGlobal();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorysetbestleveltimeifbetterStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "SetBestLevelTimeIfBetter" request. The whole phrase must
					// be supplied as one string with no spaces.
					returnChangeHandler = new ChangeHandlerSetBestLevelTimeIfBetter();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryforcespriteframeStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Built on the first "ForceSpriteFrame" request and reused afterwards.
					returnChangeHandler = new ChangeHandlerForceSpriteFrame();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactorystopallloopingsoundsStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					// Last branch tested. A new handler added after it is checked only once every
					// earlier hash has failed to match.
					returnChangeHandler = new ChangeHandlerStopAllLoopingSounds();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}

			// Reached when no field's hash equals the input. Nothing is cached in this case, so
			// repeating an unknown name compares it against every branch again and returns null
			// each time.
			return null;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		// change handler definitions . hash codes of the change handler names that are looked up above
		///////////////////////////////////////////////////////////////////////////////////////////////////////////

		public 
		static Int32 changehandlerfactorystateStringHashCode = "State".GetHashCode();

		/// <summary>
		/// These hashes are computed during type initialization, which finishes before
		/// getChangeHandler's first line runs, so every comparison above sees initialized values.
		/// </summary>
		public 
		static Int32 changehandlerfactoryupdatedataregister1StringHashCode = "Update Data Register 1".GetHashCode();

		/// <summary>
		/// Each field is public and writable. Assigning a new value changes which input reaches the
		/// matching branch, and a handler already cached under the old value stays in the
		/// dictionary under that old key.
		/// </summary>
		public 
		static Int32 changehandlerfactoryupdatedataregister2StringHashCode = "Update Data Register 2".GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister3StringHashCode = "Update Data Register 3".GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister4StringHashCode = "Update Data Register 4".GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister5StringHashCode = "Update Data Register 5".GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister6StringHashCode = "Update Data Register 6".GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister7StringHashCode = "Update Data Register 7".GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister8StringHashCode = "Update Data Register 8".GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister9StringHashCode = "Update Data Register 9".GetHashCode();

		/// <summary>
		/// The string here, "Update Data Register 10", is the exact text a caller must pass to
		/// reach the tenth register branch.
		/// </summary>
		public 
		static Int32 changehandlerfactoryupdatedataregister10StringHashCode = "Update Data Register 10".GetHashCode();

		/// <summary>
		/// Built from "Create"; the value is the only link between this field and the branch that
		/// builds ChangeHandlerCreate.
		/// </summary>
		public 
		static Int32 changehandlerfactorycreateStringHashCode = "Create".GetHashCode();

		public 
		static Int32 changehandlerfactorydestroyStringHashCode = "Destroy".GetHashCode();

		public 
		static Int32 changehandlerfactorystarttimerStringHashCode = "StartTimer".GetHashCode();

		public 
		static Int32 changehandlerfactorystoptimerStringHashCode = "StopTimer".GetHashCode();

		public 
		static Int32 changehandlerfactoryresumetimerStringHashCode = "ResumeTimer".GetHashCode();

		/// <summary>
		/// Built from "Face Direction" with a single space; the branch using this field constructs
		/// ChangeHandlerFaceDir.
		/// </summary>
		public 
		static Int32 changehandlerfactoryfacedirectionStringHashCode = "Face Direction".GetHashCode();

		public 
		static Int32 changehandlerfactorysetpausedStringHashCode = "SetPaused".GetHashCode();

		public 
		static Int32 changehandlerfactorysetvisibleStringHashCode = "SetVisible".GetHashCode();

		public 
		static Int32 changehandlerfactorysetlevelcompleteStringHashCode = "SetLevelComplete".GetHashCode();

		public 
		static Int32 changehandlerfactorysetgameoverStringHashCode = "SetGameOver".GetHashCode();

		public 
		static Int32 changehandlerfactorysetgamecompleteStringHashCode = "SetGameComplete".GetHashCode();

		public 
		static Int32 changehandlerfactorysetgamemodeStringHashCode = "SetGameMode".GetHashCode();

		public 
		static Int32 changehandlerfactorysetnextroomStringHashCode = "SetNextRoom".GetHashCode();

		public 
		static Int32 changehandlerfactorypushnextroomStringHashCode = "PushNextRoom".GetHashCode();

		public 
		static Int32 changehandlerfactorypoplastroomStringHashCode = "PopLastRoom".GetHashCode();

		public 
		static Int32 changehandlerfactoryclearlastroomsStringHashCode = "ClearLastRooms".GetHashCode();

		public 
		static Int32 changehandlerfactorysetpositionStringHashCode = "SetPosition".GetHashCode();

		/// <summary>
		/// The text here is the full "ResetToPreviousPosition", not the shorter form used in the
		/// handler class name.
		/// </summary>
		public 
		static Int32 changehandlerfactoryresettopreviouspositionStringHashCode = "ResetToPreviousPosition".GetHashCode();

		/// <summary>
		/// The text here is "SetTargetPosition", while its branch constructs
		/// ChangeHandlerSetTarget.
		/// </summary>
		public 
		static Int32 changehandlerfactorysettargetpositionStringHashCode = "SetTargetPosition".GetHashCode();

		public 
		static Int32 changehandlerfactorysetfacetotargetStringHashCode = "SetFaceToTarget".GetHashCode();

		public 
		static Int32 changehandlerfactorysetanimationspeedStringHashCode = "SetAnimationSpeed".GetHashCode();

		public 
		static Int32 changehandlerfactorydeletesavegameStringHashCode = "DeleteSaveGame".GetHashCode();

		public 
		static Int32 changehandlerfactoryloadsavegameStringHashCode = "LoadSaveGame".GetHashCode();

		public 
		static Int32 changehandlerfactorysavesavegameStringHashCode = "SaveSaveGame".GetHashCode();

		public 
		static Int32 changehandlerfactoryquitappStringHashCode = "QuitApp".GetHashCode();

		public 
		static Int32 changehandlerfactoryplaymusicStringHashCode = "PlayMusic".GetHashCode();

		public 
		static Int32 changehandlerfactorystopmusicStringHashCode = "StopMusic".GetHashCode();

		public 
		static Int32 changehandlerfactorypausemusicStringHashCode = "PauseMusic".GetHashCode();

		public 
		static Int32 changehandlerfactoryresumemusicStringHashCode = "ResumeMusic".GetHashCode();

		public 
		static Int32 changehandlerfactorysetlevelglobalStringHashCode = "SetLevelGlobal".GetHashCode();

		public 
		static Int32 changehandlerfactorysetgameglobalStringHashCode = "SetGameGlobal".GetHashCode();

		/// <summary>
		/// The longest name in the table. Like all others it is compared only through its hash.
		/// </summary>
		public 
		static Int32 changehandlerfactorysetbestleveltimeifbetterStringHashCode = "SetBestLevelTimeIfBetter".GetHashCode();

		public 
		static Int32 changehandlerfactoryforcespriteframeStringHashCode = "ForceSpriteFrame".GetHashCode();

		/// <summary>
		/// Hash for the final branch in getChangeHandler.
		/// </summary>
		public 
		static Int32 changehandlerfactorystopallloopingsoundsStringHashCode = "StopAllLoopingSounds".GetHashCode();

		/// <summary>
		/// Keyed by the same hashes as the fields above. It starts empty and gains one entry per
		/// handler the first time that handler's name is requested. It is declared after the hash
		/// fields, but all static initializers complete before getChangeHandler runs, so the order
		/// does not affect lookups. Being public and static, it can also be read or changed by code
		/// outside this class.
		/// </summary>
		public
		static Dictionary<Int32, IChangeHandler> changeHandlersList = new Dictionary<Int32, IChangeHandler>();
	}
}
