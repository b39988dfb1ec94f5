/*
 * Moves a room object in a straight line toward its TargetX and TargetY, one unit of distance per
 * step, and checks each step against the room with RoomManager.canMoveTo. Speed comes from the
 * object's Data slots 3 to 5 and becomes a number of steps per frame, with the unspent fraction
 * kept in updateHandlerResidualSpeed for the next frame. The float position and unit direction are
 * cached on the instance and rebuilt by updateMovementDelta when the target changes. A blocked
 * step may turn into a reflection that sets a new target.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class UpdateHandlerMoveToTarget : IUpdateHandler
	{
		/// <summary>
		/// The -1999 cached target makes updateMovementDelta rebuild the position and direction at
		/// once, unless the target is itself (-1999, -1999); the start point is kept as the origin
		/// for reflections.
		/// </summary>
		public void init(RoomObjectInstance roomObjInst)
		{
			roomObjInst.updateHandlerTimeElapsed = 0.0f;
			roomObjInst.updateHandlerResidualSpeed = 0.0f;
			roomObjInst.updateHandlerX = -1999.0f;
			roomObjInst.updateHandlerY = -1999.0f;
			roomObjInst.updateHandlerStartX = roomObjInst.X;
			roomObjInst.updateHandlerStartY = roomObjInst.Y;
			roomObjInst.updateHandlerDeltaX = 0.0f;
			roomObjInst.updateHandlerDeltaY = 0.0f;
			roomObjInst.updateHandlerCachedTargetX = -1999;
			roomObjInst.updateHandlerCachedTargetY = -1999;
			updateMovementDelta(roomObjInst);
		}

		public void handleUpdate(RoomObjectInstance roomObjInst, float deltaTime)
		{
			Profiler.startProfilingStage(16);
			// Data[3] is the base speed, Data[4] its growth per unit of elapsed time, and Data[5]
			// a cap that applies only when positive.
			float moveSpeed = roomObjInst.ObjectInst.Data[3];
			float moveAcceleration = roomObjInst.ObjectInst.Data[4];
			float moveMaxSpeed = roomObjInst.ObjectInst.Data[5];
			roomObjInst.updateHandlerTimeElapsed += deltaTime;
			moveSpeed += moveAcceleration * roomObjInst.updateHandlerTimeElapsed;
			if(moveMaxSpeed > 0.0f && moveSpeed > moveMaxSpeed)moveSpeed = moveMaxSpeed;
			// Converts speed to steps for this frame at 30 per unit of deltaTime and adds last
			// frame's leftover. Example: speed 2, deltaTime 1/60 and leftover 0.4 give 1.4, so one
			// step runs and 0.4 carries over.
			moveSpeed = moveSpeed * (30.0f * deltaTime);
			moveSpeed = moveSpeed + roomObjInst.updateHandlerResidualSpeed;
			updateMovementDelta(roomObjInst);
			while(moveSpeed >= 1.0f)
			{
				roomObjInst.updateHandlerX += roomObjInst.updateHandlerDeltaX;
				roomObjInst.updateHandlerY += roomObjInst.updateHandlerDeltaY;
				float testX = roomObjInst.updateHandlerX;
				float testY = roomObjInst.updateHandlerY;
				// Each axis is tried on its own, with the collision box at the candidate value on
				// that axis and the current value on the other. The check runs whenever the float
				// position differs from the integer one, even when truncation leaves the value
				// unchanged.
				if(testX != roomObjInst.X)
				{
					int collX = (int)testX + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
					int collY = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
					int collW = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
					int collH = roomObjInst.ObjectInst.CurrentStateInst.getCollH();
					if(RoomManager.getInstance().canMoveTo(roomObjInst, collX, collY, collW, collH, true))
					{
						roomObjInst.X = (int)testX;
					}
					else
					{
						// A reflection ends movement for this frame with no leftover. Otherwise
						// the object is still placed at the blocked position and flagged as
						// hitting something solid, and the unspent speed, not reduced for this
						// step, is carried into the next frame.
						if(handleReflection(roomObjInst))
						{
							moveSpeed = 0.0f;
							break;
						}
						else
						{
							roomObjInst.X = (int)testX;
							roomObjInst.hasCollidedSolid = true;
							break;
						}
					}
				}
				if(testY != roomObjInst.Y)
				{
					int collX = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
					int collY = (int)testY + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
					int collW = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
					int collH = roomObjInst.ObjectInst.CurrentStateInst.getCollH();
					if(RoomManager.getInstance().canMoveTo(roomObjInst, collX, collY, collW, collH, true))
					{
						roomObjInst.Y = (int)testY;
					}
					else
					{
						if(handleReflection(roomObjInst))
						{
							moveSpeed = 0.0f;
							break;
						}
						else
						{
							roomObjInst.Y = (int)testY;
							roomObjInst.hasCollidedSolid = true;
							break;
						}
					}
				}
				moveSpeed -= 1.0f;
			}
			// Re-adds the object to the room's quad tree, because its position may have changed.
			RoomManager.getInstance().RoomInstance.addToQuadTree(roomObjInst);
			roomObjInst.updateHandlerResidualSpeed = moveSpeed;
			Profiler.endProfilingStageInc(16);
		}

		/// <summary>
		/// Data[6] counts the remaining reflections and drops by one on every call while it is
		/// positive, whether or not a reflector is found. The bounce comes from the first object in
		/// the room's collision list whose state reflects left-right or up-down and whose Reflect
		/// mask shares a bit with this object's InflictDamageAs.
		/// </summary>
		private bool handleReflection(RoomObjectInstance roomObjInst)
		{
			bool handled = false;
			if(roomObjInst.ObjectInst.Data[6] > 0)
			{
				for(int i = 0; i < RoomManager.getInstance().RoomInstance.ObjInstCollisionList.Count; ++i)
				{
					RoomObjectInstance roomObjInstCurrent = RoomManager.getInstance().RoomInstance.ObjInstCollisionList[i];
					if((roomObjInstCurrent.ObjectInst.CurrentStateInst.ObjStateDef.ReflectLR || roomObjInstCurrent.ObjectInst.CurrentStateInst.ObjStateDef.ReflectUD)
						&& (roomObjInst.RoomObjDef.ObjectDef.InflictDamageAs & roomObjInstCurrent.ObjectInst.CurrentStateInst.ObjStateDef.Reflect) != 0)
					{
						// The new target first continues the travel so far past the current point,
						// then each reflected axis is mirrored. Example: start (0, 0), now at (10,
						// 4), left-right reflection gives TargetX 0 and TargetY 8.
						int TargetDX = roomObjInst.X - roomObjInst.updateHandlerStartX;
						roomObjInst.TargetX = roomObjInst.X + TargetDX;
						int TargetDY = roomObjInst.Y - roomObjInst.updateHandlerStartY;
						roomObjInst.TargetY = roomObjInst.Y + TargetDY;
						if(roomObjInstCurrent.ObjectInst.CurrentStateInst.ObjStateDef.ReflectUD)
						{
							TargetDY = roomObjInst.Y - roomObjInst.updateHandlerStartY;
							roomObjInst.TargetY = roomObjInst.Y - TargetDY;
						}
						if(roomObjInstCurrent.ObjectInst.CurrentStateInst.ObjStateDef.ReflectLR)
						{
							TargetDX = roomObjInst.X - roomObjInst.updateHandlerStartX;
							roomObjInst.TargetX = roomObjInst.X - TargetDX;
						}
						// Restarting from the current point makes the next reflection measure only
						// this new leg; updateMovementDelta picks up the changed target.
						roomObjInst.updateHandlerStartX = roomObjInst.X;
						roomObjInst.updateHandlerStartY = roomObjInst.Y;
						handled = true;
						break;
					}
				}
				roomObjInst.ObjectInst.Data[6] -= 1;
			}
			return handled;
		}

		/// <summary>
		/// Rebuilds only when the target has moved, so the float position keeps its fraction
		/// between frames. Example: a target 3 right and 4 down gives a distance of 5 and a step of
		/// (0.6, 0.8).
		/// </summary>
		private void updateMovementDelta(RoomObjectInstance roomObjInst)
		{
			if(roomObjInst.updateHandlerCachedTargetX != roomObjInst.TargetX
				|| roomObjInst.updateHandlerCachedTargetY != roomObjInst.TargetY)
			{
				roomObjInst.updateHandlerX = roomObjInst.X;
				roomObjInst.updateHandlerY = roomObjInst.Y;
				float deltaX = roomObjInst.TargetX - roomObjInst.X;
				float deltaY = roomObjInst.TargetY - roomObjInst.Y;
				float dist = Math.Max((float)Math.Sqrt(deltaX*deltaX + deltaY*deltaY), 1.0f);	// whole pixels: 0 only on the target, where it stays
				roomObjInst.updateHandlerDeltaX = deltaX/dist;
				roomObjInst.updateHandlerDeltaY = deltaY/dist;
				roomObjInst.updateHandlerCachedTargetX = roomObjInst.TargetX;
				roomObjInst.updateHandlerCachedTargetY = roomObjInst.TargetY;
			}
		}
		
	}
}
