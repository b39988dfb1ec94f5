/*
 * Applies Value1Float to the object's tenth data register, Data[9]: added when Inc is set,
 * subtracted when only Dec is set, otherwise assigned.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
		public class ChangeHandlerUpdateDR10 : IChangeHandler 
		{
				public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
				{
						float addValue = objChangeInst.ObjChangeDef.Value1Float;
						bool inc = objChangeInst.ObjChangeDef.Inc;
						if ( inc == true )
						{
								roomObjInst.ObjectInst.Data[ 9 ] += addValue;
								return;
						}
						// Inc wins if both flags are set: Data[9] 5 with Value1Float 2 becomes 7.
						bool dec = objChangeInst.ObjChangeDef.Dec;
						if ( dec == true )
						{
								roomObjInst.ObjectInst.Data[ 9 ] -= addValue;
								return;
						}
						roomObjInst.ObjectInst.Data[ 9 ] = addValue;
				}
				
				public ChangeHandlerUpdateDR10()
				{
				}
		}
}
