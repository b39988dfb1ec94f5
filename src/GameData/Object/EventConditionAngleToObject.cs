/*
 * Fires when the direction from this object to any room object with the event's target name hash
 * falls in the 45-degree sector numbered by Data2Int. The direction is measured from the reference
 * vector (0, -1) and split into eight sectors, 0 to 7. The first matching target marks the event
 * processed, and a single-shot event stops firing after that.
 */
using System;
using System.Collections.Generic;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionAngleToObject : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				List<RoomObjectInstance> targetObjInstList = RoomManager.getInstance().getRoomObjectInstanceByNameHash(objEventInst.ObjEventDef.Data1StringHash);
				int angleTarget = objEventInst.ObjEventDef.Data2Int;
				if(null != targetObjInstList)
				{
					// The reference (0, -50) normalises to (0, -1), so angle 0 points toward
					// negative Y.
					float normalX = 0;
					float normalY = -50;
					float nLen = 1.0f/(float)Math.Sqrt(normalX*normalX+normalY*normalY);
					float unitNormalX = normalX*nLen;
					float unitNormalY = normalY*nLen;
					
					float fromRadiansToDegrees = (float)(180.0/Math.PI);
					float directionsPerDegree = 8/360.0f;
					
					for(int i = 0; i < targetObjInstList.Count; ++i)
					{
						RoomObjectInstance targetObjInst = targetObjInstList[i];
						
						int currentAngleIndex = 0;
						
						float comNormalX = targetObjInst.X - roomObjInst.X;
						float comNormalY = targetObjInst.Y - roomObjInst.Y;
						float cLen = 1.0f / (float) Math.Sqrt(comNormalX * comNormalX + comNormalY * comNormalY);
						float unitComNormalX = comNormalX * cLen;
						float unitComNormalY = comNormalY * cLen;
						
						float dp = (unitNormalX*unitComNormalX + unitNormalY*unitComNormalY);
						// Acos yields only 0 to 180 degrees, so on its own it cannot tell left
						// from right.
						float angleInRadians = (float)Math.Acos(dp);
						float angleInDegrees = angleInRadians * fromRadiansToDegrees;
						
						float angle = angleInDegrees; //degrees
						// Targets with a negative X offset are mirrored into 180..360, so the
						// angle goes once round: an offset of (10, 0) gives 90 and (-10, 0) gives
						// 270.
						if(comNormalX < 0)
						{
							angle = 360.0f - angleInDegrees;
						}
						
						// Adding half a sector centres sector 0 on the reference: 90 degrees gives
						// 112.5/45 = 2.5, index 2; 270 gives 6; 350 gives 8, which is wrapped to 0
						// below.
						currentAngleIndex = (int)((angle + 22.5f) * directionsPerDegree);
						if(currentAngleIndex > 7)
							currentAngleIndex = 0;
						
						if(angleTarget == currentAngleIndex)
						{
							objEventInst.EventProcessed = true;
							return true;
						}
					}
				}
			}
			
			return false;
		}
	}
}
