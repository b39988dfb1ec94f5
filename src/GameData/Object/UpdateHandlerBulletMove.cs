/*
 * Moves a bullet-like room object one pixel at a time along its facing. Its speed grows from a
 * start value by an acceleration over the time since init, and an optional maximum caps it. init
 * resets the elapsed time and the carried sub-pixel fraction, both kept on the room object, and
 * handleUpdate reads the speed settings from the object's Data slots each frame. When an axis step
 * is blocked, handleReflection may flip the facing. If it doesn't, the bullet steps into the
 * obstacle, is flagged as having hit something solid and stops moving for that frame.
 */
using System;

namespace PSSRockBoshers.GameData.Object {
	internal class UpdateHandlerBulletMove : IUpdateHandler {

		public void init(Room.RoomObjectInstance roomObjInst) {
			roomObjInst.updateHandlerTimeElapsed = 0.0f;
			roomObjInst.updateHandlerResidualSpeed = 0.0f;
		}

		public void handleUpdate(Room.RoomObjectInstance roomObjInst, float deltaTime) {
			Profiler.startProfilingStage(Profiler.Stages.eUpdateHandlerBulletMove);

			// Speed this frame is Data[3] plus Data[4] times the total time since init, so a start
			// of 2 with acceleration 1 is at speed 3 after one unit of elapsed time.
			float residual = roomObjInst.ObjectInst.Data[3];
			float acceleration = roomObjInst.ObjectInst.Data[4];
			float maxSpeed = roomObjInst.ObjectInst.Data[5];

			roomObjInst.updateHandlerTimeElapsed += deltaTime;
			residual += acceleration * roomObjInst.updateHandlerTimeElapsed;

			// Clamp to the maximum speed when one is set
			if(maxSpeed > 0.0f && residual > maxSpeed) {
				residual = maxSpeed;
			}

			// Converts speed to pixels at 30 per time unit and adds last frame's leftover
			// fraction: speed 2 with deltaTime 1/60 gives 1.0, plus a stored 0.3 makes 1.3, so one
			// pixel is stepped and 0.3 is carried.
			residual *= 30.0f * deltaTime;
			residual += roomObjInst.updateHandlerResidualSpeed;

			while( residual >= 1.0f ) {
				int newX = roomObjInst.X;
				int newY = roomObjInst.Y;

				switch(Direction.getDirAsIndex(roomObjInst.Face)) {
				case 0:
					newY -= 1;
					break;
				case 1:
					newX += 1;
					newY -= 1;
					break;
				case 2:
					newX += 1;
					break;
				case 3:
					newX += 1;
					newY += 1;
					break;
				case 4:
					newY += 1;
					break;
				case 5:
					newX -= 1;
					newY += 1;
					break;
				case 6:
					newX -= 1;
					break;
				case 7:
					newX -= 1;
					newY -= 1;
					break;
				}

				if(newX != roomObjInst.X) {
					int newXOffset = newX + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
					int newYOffset = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
					int newWidth = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
					int newHeight = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

					if(Room.RoomManager.getInstance().canMoveTo(roomObjInst, newXOffset, newYOffset, newWidth, newHeight, true)) {
						roomObjInst.X = newX;

					} else if(!handleReflection(roomObjInst)) {
						roomObjInst.X = newX;
						roomObjInst.hasCollidedSolid = true;
						break;
					}
				}

				if(newY != roomObjInst.Y) {
					int newXOffset = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
					int newYOffset = newY + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
					int newWidth = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
					int newHeight = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

					if(Room.RoomManager.getInstance().canMoveTo(roomObjInst, newXOffset, newYOffset, newWidth, newHeight, true)) {
						roomObjInst.Y = newY;

					} else if(!handleReflection(roomObjInst)) {
						roomObjInst.Y = newY;
						roomObjInst.hasCollidedSolid = true;
						break;
					}
				}

				residual--;
			}

			Room.RoomManager.getInstance().RoomInstance.addToQuadTree(roomObjInst);

			roomObjInst.updateHandlerResidualSpeed = residual;

			Profiler.endProfilingStageInc(Profiler.Stages.eUpdateHandlerBulletMove);
		}

		/// <summary>
		/// Uses the first object in the room's collision list whose state reflects on some axis and
		/// whose Reflect mask shares a bit with the bullet's InflictDamageAs mask. It returns
		/// whether a reflection happened. Data[6] counts reflections left and drops by one on each
		/// call while positive, whether or not a reflector was found.
		/// </summary>
		private bool handleReflection(Room.RoomObjectInstance roomObjInst) {
			bool reflected = false;

			// Only reflect while the bullet has reflections left
			if(roomObjInst.ObjectInst.Data[6] > 0.0f) {

				for(int i = 0; i < Room.RoomManager.getInstance().RoomInstance.ObjInstCollisionList.Count; i++) {
					Room.RoomObjectInstance otherRoomObj = Room.RoomManager.getInstance().RoomInstance.ObjInstCollisionList[i];

					if(!otherRoomObj.ObjectInst.CurrentStateInst.ObjStateDef.ReflectLR && !otherRoomObj.ObjectInst.CurrentStateInst.ObjStateDef.ReflectUD) {
						continue;
					}

					if(0 == (roomObjInst.RoomObjDef.ObjectDef.InflictDamageAs & otherRoomObj.ObjectInst.CurrentStateInst.ObjStateDef.Reflect)) {
						continue;
					}

					if(otherRoomObj.ObjectInst.CurrentStateInst.ObjStateDef.ReflectUD) {
						if(Direction.Directions.Up == (roomObjInst.Face & Direction.Directions.Up)) {
							roomObjInst.Face &= ~Direction.Directions.Up;
							roomObjInst.Face |= Direction.Directions.Down;
						} else if(Direction.Directions.Down == (roomObjInst.Face & Direction.Directions.Down)) {
							roomObjInst.Face &= ~Direction.Directions.Down;
							roomObjInst.Face |= Direction.Directions.Up;
						}
					}

					if(otherRoomObj.ObjectInst.CurrentStateInst.ObjStateDef.ReflectLR) {
						if(Direction.Directions.Left == (roomObjInst.Face & Direction.Directions.Left)) {
							roomObjInst.Face &= ~Direction.Directions.Left;
							roomObjInst.Face |= Direction.Directions.Right;
						} else if(Direction.Directions.Right == (roomObjInst.Face & Direction.Directions.Right)) {
							roomObjInst.Face &= ~Direction.Directions.Right;
							roomObjInst.Face |= Direction.Directions.Left;
						}
					}

					reflected = true;
					break;
				}

				roomObjInst.ObjectInst.Data[6]--;
			}

			return reflected;
		}
	}
}
