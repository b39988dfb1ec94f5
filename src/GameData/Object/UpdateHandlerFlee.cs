/*
 * Moves an object in a straight line away from a parent object found by name, one pixel at a time
 * at a constant speed, and steps its sprite animation to match. init picks the direction once. It
 * uses the signs of the offset from the first matching object, or a random direction when none
 * exists. It also resets the frame counter and the carried fraction. handleUpdate moves along that
 * direction each frame, then animate picks the sprite frame from the facing and a per-update frame
 * counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PSSRockBoshers.GameData.Object {

	public class UpdateHandlerFlee : IUpdateHandler {

		public void init(Room.RoomObjectInstance roomObjInst) {
			roomObjInst.Face = Direction.Directions.Up;
			roomObjInst.updateHandlerFrameNumber = 0;
			// Automatic animation is switched off; animate sets the frame itself on each update.
			roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.Animating = false;
			roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(0, 0);
			roomObjInst.updateHandlerResidualSpeed = 0.0f;

			List<Room.RoomObjectInstance> roInsts = Room.RoomManager.getInstance().getRoomObjectInstanceByNameHash(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData1Hash);

			// No parent object, choose a random direction to move
			if(null == roInsts || 0 == roInsts.Count){
				roomObjInst.updateHandlerMovementDirection = Direction.getDirFromIndex(RandomNumber.GetRandomInt() % 8);

			// Otherwise work out a direction away from parent
			} else {
				Room.RoomObjectInstance parentRoomObj = roInsts.ElementAt(0);
				// Only the signs matter: at offset (5, -3) from its parent the object flees
				// UpRight, and at (0, 0) it flees Up.
				int xFactor = roomObjInst.X - parentRoomObj.X;
				int yFactor = roomObjInst.Y - parentRoomObj.Y;

				if(0 == xFactor) {
					if(yFactor < 0) {
						roomObjInst.updateHandlerMovementDirection = (Direction.Directions.Up);
					} else if(yFactor > 0) {
						roomObjInst.updateHandlerMovementDirection = (Direction.Directions.Down);
					} else {
						roomObjInst.updateHandlerMovementDirection = Direction.Directions.Up;
					}

				} else if(xFactor > 0){

					if(yFactor < 0) {
						roomObjInst.updateHandlerMovementDirection = (Direction.Directions.UpRight);
					} else if(yFactor > 0) {
						roomObjInst.updateHandlerMovementDirection = (Direction.Directions.DownRight);
					} else {
						roomObjInst.updateHandlerMovementDirection = Direction.Directions.Right;
					}


				} else if(xFactor < 0){

					if(yFactor < 0) {
						roomObjInst.updateHandlerMovementDirection = (Direction.Directions.UpLeft);
					} else if(yFactor > 0) {
						roomObjInst.updateHandlerMovementDirection = (Direction.Directions.DownLeft);
					} else {
						roomObjInst.updateHandlerMovementDirection = (Direction.Directions.Left);
					}

				}
			}

		}

		public void handleUpdate(Room.RoomObjectInstance roomObjInst, float deltaTime) {
			Profiler.startProfilingStage(Profiler.Stages.eUpdateHandlerFlee);

			float residual = roomObjInst.ObjectInst.Data[3];

			// Speed is the constant Data[3]; as in the other movers, it becomes pixels through 30
			// times deltaTime plus the stored fraction.
			residual *= 30.0f * deltaTime;
			residual += roomObjInst.updateHandlerResidualSpeed;

			while( residual >= 1.0f ) {
				int newX = roomObjInst.X;
				int newY = roomObjInst.Y;

				switch(Direction.getDirAsIndex(roomObjInst.updateHandlerMovementDirection)) {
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

					if(Room.RoomManager.getInstance().canMoveTo(roomObjInst, newXOffset, newYOffset, newWidth, newHeight, false)) {
						roomObjInst.X = newX;

					} else {
						// A blocked axis is flagged but the loop goes on, so the other axis of a
						// diagonal can keep sliding along the obstacle.
						roomObjInst.hasCollidedSolid = true;	
					}
				}

				if(newY != roomObjInst.Y) {
					int newXOffset = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
					int newYOffset = newY + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
					int newWidth = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
					int newHeight = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

					if(Room.RoomManager.getInstance().canMoveTo(roomObjInst, newXOffset, newYOffset, newWidth, newHeight, false)) {
						roomObjInst.Y = newY;

					} else {
						roomObjInst.hasCollidedSolid = true;	
					}
				}

				residual--;
			}

			Room.RoomManager.getInstance().RoomInstance.addToQuadTree(roomObjInst);

			animate(roomObjInst, roomObjInst.updateHandlerMovementDirection);

			roomObjInst.updateHandlerResidualSpeed = residual;

			Profiler.endProfilingStageInc(Profiler.Stages.eUpdateHandlerFlee);
			
		}

		/// <summary>
		/// Frames per direction are MaxFrames divided by the sprite's direction count, with zero
		/// treated as one, and the facing's 0 to 7 index is scaled down to a direction row. For
		/// example, MaxFrames 16 with 4 directions gives 4 frames each. A facing of index 3 maps to
		/// row 3 / 2 = 1, so frame number 2 shows sprite frame 1 * 4 + 2 = 6.
		/// </summary>
		private void animate(Room.RoomObjectInstance roomObjInst, Direction.Directions moveDir) {
			int numDirs = roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.NumDirs;

			if(0 == numDirs) {
				numDirs = 1;
			}

			int frames = (roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.MaxFrames / numDirs);

			if(Direction.Directions.None != moveDir) {
				// Advances once per update, not per unit of time, and wraps to 0 at the frame
				// count.
				roomObjInst.updateHandlerFrameNumber += 1;


				if(roomObjInst.updateHandlerFrameNumber >= frames){
					roomObjInst.updateHandlerFrameNumber = 0;
				}
				
				}

				if(Direction.Directions.None != moveDir){
					roomObjInst.Face = moveDir;
				}

				int dir = (Direction.getDirAsIndex(roomObjInst.Face) / (8 / numDirs)) * frames;

				roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(0, dir + roomObjInst.updateHandlerFrameNumber);
		}
	}
}
