/*
 * Moves a room object horizontally by the signed speed in Data[3], one pixel per step, and carries
 * the fractional remainder between frames in updateHandlerResidualSpeed. When a step is blocked,
 * handleReflection may reverse the speed off a reflecting object; if it does not, the object is
 * flagged as having hit something solid. In both cases movement stops for the frame.
 */
using System;
using PSSRockBoshers.GameData.Room;


namespace PSSRockBoshers.GameData.Object
{
    public class UpdateHandlerHorzMove : IUpdateHandler
    {
        public void init(RoomObjectInstance roomObjInst)
        {
            roomObjInst.updateHandlerResidualSpeed = 0.0f;
        }

        public void handleUpdate(RoomObjectInstance roomObjInst, float deltaTime)
        {
            Profiler.startProfilingStage(Profiler.Stages.eUpdateHandlerHorzMove);

            float speed = roomObjInst.ObjectInst.Data[3];

            // Example: a Data[3] of -1.5 at deltaTime 1/30 gives -1.5, so the object takes one
            // step left and keeps -0.5. The next frame reaches -2.0 and takes two steps.
            speed *= 30.0f * deltaTime;
            speed += roomObjInst.updateHandlerResidualSpeed;

            while (speed >= 1.0f || speed <= -1.0f)
            {
                int destX = roomObjInst.X;
                int destY = roomObjInst.Y;

                if (speed <= -1.0f)
                {
                    --destX;
                }

                if (speed >= 1.0f)
                {
                    ++destX;
                }

                {
                    int destCollX = destX + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
                    int destCollY = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
                    int destCollW = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
                    int destCollH = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

                    if (RoomManager.getInstance().canMoveTo(roomObjInst, destCollX, destCollY, destCollW, destCollH, true))
                    {
                        roomObjInst.X = destX;
                    }
                    else if (true == handleReflection(roomObjInst))
                    {
                        speed = 0.0f;
                        break;
                    }
                    else
                    {
                        roomObjInst.hasCollidedSolid = true;
                        speed = 0.0f;
                        break;
                    }
                }

                // Moves speed one unit toward zero for each step taken.
                if (speed >= 1.0f)
                {
                    --speed;
                }
                else if (speed <= -1.0f)
                {
                    ++speed;
                }
            }

            RoomManager.getInstance().RoomInstance.addToQuadTree(roomObjInst);  // Necessary if the position of the RoomObjectInstance changed.

            roomObjInst.updateHandlerResidualSpeed = speed;

            Profiler.endProfilingStageInc(Profiler.Stages.eUpdateHandlerHorzMove);
        }

        // Returns true if the object was reflected.
        private bool handleReflection(RoomObjectInstance roomObjInst)
        {
            // Data[6] counts the remaining reflections, and it is spent on every blocked step
            // while it is positive, even when nothing reflects. Only the first collided object
            // whose Reflect mask shares a bit with this object's InflictDamageAs counts. A
            // left-right reflector negates Data[3]; an up-down-only reflector reports a reflection
            // without changing the speed.
            bool reflected = false;

            if (roomObjInst.ObjectInst.Data[6] > 0)
            {
                for (int i = 0; i < RoomManager.getInstance().RoomInstance.ObjInstCollisionList.Count; ++i)
                {
                    RoomObjectInstance collObjInst = RoomManager.getInstance().RoomInstance.ObjInstCollisionList[i];

                    if (collObjInst.ObjectInst.CurrentStateInst.ObjStateDef.ReflectLR
                        || collObjInst.ObjectInst.CurrentStateInst.ObjStateDef.ReflectUD)
                    {
                        if (0 != (roomObjInst.RoomObjDef.ObjectDef.InflictDamageAs & collObjInst.ObjectInst.CurrentStateInst.ObjStateDef.Reflect))
                        {
                            if (collObjInst.ObjectInst.CurrentStateInst.ObjStateDef.ReflectLR)
                            {
                                roomObjInst.ObjectInst.Data[3] *= -1.0f;
                            }

                            reflected = true;
                            break;
                        }
                    }
                }

                --roomObjInst.ObjectInst.Data[6];
            }

            return reflected;
        }        
    }
}
