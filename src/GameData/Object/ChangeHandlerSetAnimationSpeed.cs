using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetAnimationSpeed : IChangeHandler
	{
	   public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
	   {
			// get animation speed and random range
			int speed = objChangeInst.ObjChangeDef.Value1Int;
			int range = objChangeInst.ObjChangeDef.Value2Int;
			// The modulo gives 0 to 2×range, so speed 10 with range 3 yields 7 to 13. A range of 0
			// always yields speed.
			int spd = speed;
			
			// randomize the speed, add +/- range
			spd += -range + RandomNumber.GetRandomInt() % (range*2+1) ;
			
			// set the objects animation speed
			roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.AnimSpeed = spd ;
	   }
	}
}
