using System;
using System.Linq;
using PSSRockBoshers.GameData.Collision;
using PSSRockBoshers.GameData.Room;



namespace PSSRockBoshers.GameData.Object
{
	/// <summary>
	/// Moves an object vertically one pixel at a time and carries the fractional remainder over to
	/// the next frame in updateHandlerResidualSpeed.
	/// </summary>
	public class UpdateHandlerVertMove : IUpdateHandler
	{
		public UpdateHandlerVertMove ()
		{
		}
		
		public void init(RoomObjectInstance roomObjInst)
		{
			roomObjInst.updateHandlerResidualSpeed = 0.0f;
		}
		
		public void handleUpdate( RoomObjectInstance roomObjInst, float deltaTime )
		{
			Profiler.startProfilingStage( 20 );
			
			// Data[3] is a speed per 1/30 second, so scaling by 30 * deltaTime keeps movement
			// independent of frame rate. For example, Data[3] = 2 at deltaTime = 1/60 gives 1.0
			// pixel, plus whatever residual was left over.
			float distance = roomObjInst.ObjectInst.Data[3];
			distance *= (30.0f * deltaTime);
			distance += roomObjInst.updateHandlerResidualSpeed;
			
			// Only whole pixels are moved. A remainder between -1 and 1 stays in distance and is
			// stored as the residual at the end.
			while ((distance >= 1.0f) || (distance <= -1.0f))
			{
                // try a pixel at a time until not allowed to move any further in Y to determine exact amount left to move (may be zero) in next frame continue from there
                int topLeftX = roomObjInst.X;
                int topLeftY = roomObjInst.Y;
                
                if (distance <= -1.0f)
                {
                    topLeftY -= 1;
                }
                if (distance >= 1.0f )
                {
                    topLeftY += 1;
                }
                
                // The collision rectangle is the current state's collision offset and size,
                // applied to the candidate position one pixel up or down.
                int amendedX = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
                int amendedY = topLeftY + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
                int amendedW = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
                int amendedH = roomObjInst.ObjectInst.CurrentStateInst.getCollH();
                
                
            
                if (RoomManager.getInstance().canMoveTo(roomObjInst, amendedX, amendedY, amendedW, amendedH, true) ) 
                {
   					// move here and contineu whilst the distance is >= 1.0f
   					roomObjInst.Y = topLeftY;
                }
			
				else if (handleReflection( roomObjInst ))
				{
					distance = 0.0f;
				}
				
		       	else
				{
					// The object is blocked with no reflection, so it is flagged and the residual
					// is cleared, which means the next frame starts from whole speed only.
					roomObjInst.hasCollidedSolid = true;
					// we could not move back to start, a blockage! so stop or get blocked!			
					distance = 0.0f;
					break;
				}
	       		
	       		if (distance >= 1.0f)
	       		{
	       			// moving down
	       			distance -= 1.0f; // one pixel at a time
	       		}
	       		else
	       		{
	       			if ((distance <= -1.0f))
	       			{
	       				// moving up
		       			distance += 1.0f; // one pixel at a time
	       			}
	       		}
	       		
	       	}
	    
            // we changed directions or a change of animation in under X settings this frame so we need to re-add ourselves to the quad tree
            // to refresh our collision rectangle
         // avoid removal and subsequent add on collision rectangle, just add with add only method
         RoomManager.getInstance().RoomInstance.addToQuadTree( roomObjInst );
			
			// This is in the range -1 to 1 after a full loop, or 0 after a reflection or a block.
			roomObjInst.updateHandlerResidualSpeed = distance;
			Profiler.endProfilingStageInc( 20 );
		}
    
    /// <summary>
    /// Reflection is only considered while the cooldown in Data[6] is above zero, and every call
    /// that gets that far decrements it, whether or not a reflection is found. The result is true
    /// for the first collision-list object with ReflectLR or ReflectUD whose Reflect flags share a
    /// bit with our InflictDamageAs. Only ReflectUD reverses Data[3]. ReflectLR still returns true,
    /// which halts this frame's vertical movement.
    /// </summary>
    private bool handleReflection( RoomObjectInstance roomObjInst )
    {
        bool reflectionDetectedInCollision = false;
        if (roomObjInst.ObjectInst.Data[6]>0) // are we in a collision cooldown?
        {
        	for (int idx=0; idx< RoomManager.getInstance().RoomInstance.ObjInstCollisionList.Count ; idx++)
        	{
        		// we need to reflect the object and it was caused by the reflectLR / reflectUD rule not being able to move, or by an immediate solid room collision 
        		RoomObjectInstance collObj = RoomManager.getInstance().RoomInstance.ObjInstCollisionList[ idx ];
        		if (collObj.ObjectInst.CurrentStateInst.ObjStateDef.ReflectLR ||
        			collObj.ObjectInst.CurrentStateInst.ObjStateDef.ReflectUD)	// strings are converted to flags on load, just compare as ints here
				{
					if (GameObjectCollisionFlag.CollStateNone != (roomObjInst.RoomObjDef.ObjectDef.InflictDamageAs & collObj.ObjectInst.CurrentStateInst.ObjStateDef.Reflect))
					{
						if (collObj.ObjectInst.CurrentStateInst.ObjStateDef.ReflectUD )
						{
							// up and down reflection, we can handle this within the updater as velocity up or down as indicates animation type
							// whereas reflectLR is measured against actual animation left and right and needs to handle animation change (see tidyspike updater)
							roomObjInst.ObjectInst.Data[3] *= -1.0f;
						}
                    	reflectionDetectedInCollision = true;
                   		break;	// reflect only works if in range of the first object, we dont need >1 objects to reflect us!
                	}
                }
            }
            roomObjInst.ObjectInst.Data[6]-=1;	// reduce the cooldown counter so we dont fluctuate all around corners and subsequent frames afterwards
        }
        return reflectionDetectedInCollision;
    }
	
	}
}
