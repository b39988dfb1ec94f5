using System;
using System.Collections.Generic;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	/// <summary>
	/// Turns the object to face the first room object whose name hash matches Value1; with no match
	/// the facing is left unchanged.
	/// </summary>
	public class ChangeHandlerSetFaceToTarget : IChangeHandler
	{
	   public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
	   {
			// get the target instance using the hash given
			List<RoomObjectInstance> targetList = RoomManager.getInstance().getRoomObjectInstanceByNameHash( objChangeInst.ObjChangeDef.Value1StringHash );

			if( null != targetList && targetList.Count > 0 )
			{
				float upX = 0;
				// Up is negative Y, so angles are measured from straight up; normalised, this
				// vector is (0, -1).
				float upY = -50;
				float normalizeVal;
				float normUpX;
				float normUpY;
				
				float radToDegree = (180 / (float)Math.PI);
				normalizeVal = 1/(float)Math.Sqrt(upX*upX+upY*upY);
				normUpX = upX*normalizeVal;
				normUpY = upY*normalizeVal;
				
				RoomObjectInstance targetObject = targetList[0];
				int face = 0;
				
				float curFacingX,curFacingY;
				float normCurFacingX,normCurFacingY;
				float dotProduct;
				float theta;
				float angleDeg;
				float realangleDeg;
				
				//get facing vector
				curFacingX = targetObject.X - roomObjInst.X;
				curFacingY = targetObject.Y - roomObjInst.Y;
				
				//normalize
				normalizeVal = 1/(float)Math.Sqrt(curFacingX*curFacingX+curFacingY*curFacingY);
				normCurFacingX = curFacingX*normalizeVal;
				normCurFacingY = curFacingY*normalizeVal;
				
				dotProduct = normCurFacingX*normUpX+normCurFacingY*normUpY;
				// Acos only gives 0 to 180 degrees, so on its own it can't tell a target on the
				// left from one on the right.
				theta = (float)Math.Acos(dotProduct);
				
				//radians to degree angle
				angleDeg = theta*radToDegree;
				realangleDeg = angleDeg;
				// Targets to the left are mirrored into 180..360 to give a full turn from up. For
				// example, a target straight left gives 90, which becomes 270. The index below is
				// (angle + 22.5) / 45, so 100 degrees gives 2.
				if (curFacingX < 0)
					realangleDeg =  360 - angleDeg;
				
				// split the 360 degrees into 8 ranges of 45 degrees, offset by half a range
				//ok, now convert to index
				face = (int)((realangleDeg+22.5f)*0.0222222222f);
				
				// if we are greater than 7, set the face to back to 0
				if( 7 < face )
				{
					// Angles from 337.5 to 360 give index 8, which is the same sector as 0.
					face = 0;
				}
				
				//set face
				roomObjInst.Face = Direction.getDirFromIndex( face );
				
			}
		}
	}
}
