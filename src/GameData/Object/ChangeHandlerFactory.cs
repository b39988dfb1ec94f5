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
			Int32 hashCodeForInputString = name.GetHashCode();

			if (hashCodeForInputString == changehandlerfactorystateStringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					returnChangeHandler = new ChangeHandlerState();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister1StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
					returnChangeHandler = new ChangeHandlerUpdateDR1();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}
			else
			if (hashCodeForInputString == changehandlerfactoryupdatedataregister2StringHashCode)
			{
				IChangeHandler returnChangeHandler = null;
				if(!(changeHandlersList.ContainsKey(hashCodeForInputString)))
				{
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
					returnChangeHandler = new ChangeHandlerStopAllLoopingSounds();
					changeHandlersList.Add(hashCodeForInputString, returnChangeHandler);
				}

				if(null == returnChangeHandler)
				{
					changeHandlersList.TryGetValue(hashCodeForInputString, out returnChangeHandler);
				}

				return returnChangeHandler;
			}

			return null;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////
		// change handler definitions . hash codes of the change handler names that are looked up above
		///////////////////////////////////////////////////////////////////////////////////////////////////////////

		public 
		static Int32 changehandlerfactorystateStringHashCode = ((object)"State").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister1StringHashCode = ((object)"Update Data Register 1").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister2StringHashCode = ((object)"Update Data Register 2").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister3StringHashCode = ((object)"Update Data Register 3").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister4StringHashCode = ((object)"Update Data Register 4").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister5StringHashCode = ((object)"Update Data Register 5").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister6StringHashCode = ((object)"Update Data Register 6").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister7StringHashCode = ((object)"Update Data Register 7").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister8StringHashCode = ((object)"Update Data Register 8").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister9StringHashCode = ((object)"Update Data Register 9").GetHashCode();

		public 
		static Int32 changehandlerfactoryupdatedataregister10StringHashCode = ((object)"Update Data Register 10").GetHashCode();

		public 
		static Int32 changehandlerfactorycreateStringHashCode = ((object)"Create").GetHashCode();

		public 
		static Int32 changehandlerfactorydestroyStringHashCode = ((object)"Destroy").GetHashCode();

		public 
		static Int32 changehandlerfactorystarttimerStringHashCode = ((object)"StartTimer").GetHashCode();

		public 
		static Int32 changehandlerfactorystoptimerStringHashCode = ((object)"StopTimer").GetHashCode();

		public 
		static Int32 changehandlerfactoryresumetimerStringHashCode = ((object)"ResumeTimer").GetHashCode();

		public 
		static Int32 changehandlerfactoryfacedirectionStringHashCode = ((object)"Face Direction").GetHashCode();

		public 
		static Int32 changehandlerfactorysetpausedStringHashCode = ((object)"SetPaused").GetHashCode();

		public 
		static Int32 changehandlerfactorysetvisibleStringHashCode = ((object)"SetVisible").GetHashCode();

		public 
		static Int32 changehandlerfactorysetlevelcompleteStringHashCode = ((object)"SetLevelComplete").GetHashCode();

		public 
		static Int32 changehandlerfactorysetgameoverStringHashCode = ((object)"SetGameOver").GetHashCode();

		public 
		static Int32 changehandlerfactorysetgamecompleteStringHashCode = ((object)"SetGameComplete").GetHashCode();

		public 
		static Int32 changehandlerfactorysetgamemodeStringHashCode = ((object)"SetGameMode").GetHashCode();

		public 
		static Int32 changehandlerfactorysetnextroomStringHashCode = ((object)"SetNextRoom").GetHashCode();

		public 
		static Int32 changehandlerfactorypushnextroomStringHashCode = ((object)"PushNextRoom").GetHashCode();

		public 
		static Int32 changehandlerfactorypoplastroomStringHashCode = ((object)"PopLastRoom").GetHashCode();

		public 
		static Int32 changehandlerfactoryclearlastroomsStringHashCode = ((object)"ClearLastRooms").GetHashCode();

		public 
		static Int32 changehandlerfactorysetpositionStringHashCode = ((object)"SetPosition").GetHashCode();

		public 
		static Int32 changehandlerfactoryresettopreviouspositionStringHashCode = ((object)"ResetToPreviousPosition").GetHashCode();

		public 
		static Int32 changehandlerfactorysettargetpositionStringHashCode = ((object)"SetTargetPosition").GetHashCode();

		public 
		static Int32 changehandlerfactorysetfacetotargetStringHashCode = ((object)"SetFaceToTarget").GetHashCode();

		public 
		static Int32 changehandlerfactorysetanimationspeedStringHashCode = ((object)"SetAnimationSpeed").GetHashCode();

		public 
		static Int32 changehandlerfactorydeletesavegameStringHashCode = ((object)"DeleteSaveGame").GetHashCode();

		public 
		static Int32 changehandlerfactoryloadsavegameStringHashCode = ((object)"LoadSaveGame").GetHashCode();

		public 
		static Int32 changehandlerfactorysavesavegameStringHashCode = ((object)"SaveSaveGame").GetHashCode();

		public 
		static Int32 changehandlerfactoryquitappStringHashCode = ((object)"QuitApp").GetHashCode();

		public 
		static Int32 changehandlerfactoryplaymusicStringHashCode = ((object)"PlayMusic").GetHashCode();

		public 
		static Int32 changehandlerfactorystopmusicStringHashCode = ((object)"StopMusic").GetHashCode();

		public 
		static Int32 changehandlerfactorypausemusicStringHashCode = ((object)"PauseMusic").GetHashCode();

		public 
		static Int32 changehandlerfactoryresumemusicStringHashCode = ((object)"ResumeMusic").GetHashCode();

		public 
		static Int32 changehandlerfactorysetlevelglobalStringHashCode = ((object)"SetLevelGlobal").GetHashCode();

		public 
		static Int32 changehandlerfactorysetgameglobalStringHashCode = ((object)"SetGameGlobal").GetHashCode();

		public 
		static Int32 changehandlerfactorysetbestleveltimeifbetterStringHashCode = ((object)"SetBestLevelTimeIfBetter").GetHashCode();

		public 
		static Int32 changehandlerfactoryforcespriteframeStringHashCode = ((object)"ForceSpriteFrame").GetHashCode();

		public 
		static Int32 changehandlerfactorystopallloopingsoundsStringHashCode = ((object)"StopAllLoopingSounds").GetHashCode();

		public
		static Dictionary<Int32, IChangeHandler> changeHandlersList = new Dictionary<Int32, IChangeHandler>();
	}
}
