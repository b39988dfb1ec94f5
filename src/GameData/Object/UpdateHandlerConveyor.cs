/*
 * Acts as a conveyor, pushing each conveyable object that overlaps its collision box one pixel at
 * a time in a fixed direction every frame. init reads the direction index and speed from the
 * state's UpdateData1 and UpdateData2 text; a value that fails to parse leaves zero. Each pushed
 * object keeps its own carried fraction in ConveyorResidualSpeed, apart from the fraction its own
 * movement handler uses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PSSRockBoshers.GameData.Object {
	public class UpdateHandlerConveyor : IUpdateHandler {

		public void init(Room.RoomObjectInstance roomObjInst) {
			int dirIndex;
			int.TryParse(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData1, out dirIndex);
			roomObjInst.updateHandlerMovementDirection = Direction.getDirFromIndex(dirIndex);

			float speed;
			float.TryParse(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2, CultureInfo.InvariantCulture, out speed);
			roomObjInst.updateHandlerSpeed = speed;
		}

		public void handleUpdate(Room.RoomObjectInstance roomObjInst, float deltaTime) {
			Profiler.startProfilingStage(Profiler.Stages.eUpdateHandlerConveyor);

			int collX = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
			int collY = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
			int collWidth = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
			int collHeight = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

			List<Room.RoomObjectInstance> roInsts = Room.RoomManager.getInstance().getRoomObjectInstanceByOverlap(collX, collY, collWidth, collHeight);

			for(int i = 0; i < roInsts.Count; i++) {
				Room.RoomObjectInstance conveyedRoomObj = roInsts[i];

				// Skip the conveyor itself and anything that can't be conveyed
				if(conveyedRoomObj == roomObjInst || 0.0f == conveyedRoomObj.ObjectInst.ObjDef.Data[8]) {
					continue;
				}

				conveyedRoomObj.Conveyed = true;

				float residual = roomObjInst.updateHandlerSpeed;

				residual *= 30.0f * deltaTime;
				residual += conveyedRoomObj.ConveyorResidualSpeed;

				// Unlike the bullet, a diagonal step is checked as one move against the full box,
				// so a blocked step moves neither axis. The pixel is still consumed, so an object
				// held by a wall loses that distance rather than saving it.
				while( residual >= 1.0f ) {
					int newX = conveyedRoomObj.X;
					int newY = conveyedRoomObj.Y;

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

					int newXOffset = newX + conveyedRoomObj.ObjectInst.CurrentStateInst.getCollX();
					int newYOffset = newY + conveyedRoomObj.ObjectInst.CurrentStateInst.getCollY();
					int newWidth = conveyedRoomObj.ObjectInst.CurrentStateInst.getCollW();
					int newHeight = conveyedRoomObj.ObjectInst.CurrentStateInst.getCollH();

					if(Room.RoomManager.getInstance().canMoveTo(conveyedRoomObj, newXOffset, newYOffset, newWidth, newHeight, false)) {
						conveyedRoomObj.X = newX;
						conveyedRoomObj.Y = newY;
					}

					residual--;
				}

				// Stored on the conveyed object, so two conveyors pushing the same object share
				// one carried fraction.
				conveyedRoomObj.ConveyorResidualSpeed = residual;

				Room.RoomManager.getInstance().RoomInstance.addToQuadTree(conveyedRoomObj);
			}

			Profiler.endProfilingStageInc(Profiler.Stages.eUpdateHandlerConveyor);
		}
	}
}
