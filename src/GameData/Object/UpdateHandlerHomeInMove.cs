/*
 * Moves a room object toward a target object found by name hash, one pixel per step, following a
 * tile path when it has one and heading straight at the target when it does not. init resets the
 * per-instance state kept on RoomObjectInstance: path, path index, residual speed and animation
 * counters. handleUpdate reads and writes that same state every frame, so init must run before the
 * first update. Each frame, handleUpdate turns speed into whole pixel steps, rebuilds the path
 * through PathFinder when it is empty, and tests each axis with RoomManager.canMoveTo. It then
 * passes the stored movement direction to animate, which picks the sprite frame from Face and a
 * time-driven frame counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PSSRockBoshers.GameData.Room;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;

namespace PSSRockBoshers.GameData.Object
{
    public class UpdateHandlerHomeInMove : IUpdateHandler
    {
        public void init(RoomObjectInstance roomObjInst)
        {
            roomObjInst.Face = Direction.Directions.Up;

            // Animation variables
            roomObjInst.updateHandlerFrameNumber = 0;
            roomObjInst.updateHandlerSpriteAnimTime = 0.0f;
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.Animating = false;
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(0, 0);

            roomObjInst.updateHandlerResidualSpeed = 0.0f;
            // Data[3] is the base speed and Data[4] the size of a random bonus; calcSpeed below
            // recomputes updateHandlerSpeed from both, so this assignment is overwritten at once.
            roomObjInst.updateHandlerSpeed = roomObjInst.ObjectInst.Data[3];
            roomObjInst.updateHandlerRandomSpeedModifier = roomObjInst.ObjectInst.Data[4];

            calcSpeed(roomObjInst);

            // Cleared so the first path request ignores DontOverlap; the flag is set only after a
            // blocked move.
            roomObjInst.updateHandlerIncludeOtherOverlaps = false;
            roomObjInst.updateHandlerPath.Clear();
            roomObjInst.updateHandlerPathIndex = 0;
            roomObjInst.updateHandlerMovementDirection = Direction.Directions.Up;
        }

        /// <summary>
        /// Rerolls updateHandlerSpeed as Data[3] plus a random share of
        /// updateHandlerRandomSpeedModifier; with no positive modifier the result is just Data[3].
        /// It is called whenever a new path is taken or a node is reached, so the speed varies
        /// along the way.
        /// </summary>
        private void calcSpeed(RoomObjectInstance roomObjInst)
        {
            roomObjInst.updateHandlerSpeed = roomObjInst.ObjectInst.Data[3];

            if (roomObjInst.updateHandlerRandomSpeedModifier > 0.0f)
            {
                roomObjInst.updateHandlerSpeed += (RandomNumber.GetRandomFloat() * roomObjInst.updateHandlerRandomSpeedModifier);
            }
        }

        public void handleUpdate(RoomObjectInstance roomObjInst, float deltaTime)
        {
            Profiler.startProfilingStage(Profiler.Stages.eUpdateHandlerHomeInMove);

            int startX = roomObjInst.X;
            int startY = roomObjInst.Y;
            int destX = roomObjInst.X;
            int destY = roomObjInst.Y;
            float speed = roomObjInst.updateHandlerSpeed;
            // Holds the target found during this frame. It keeps its value across loop iterations,
            // and it stays null while a path left from an earlier frame is being followed, which
            // also keeps the straight-line branch idle.
            RoomObjectInstance snapObjInst = null;

            // Converts speed into pixel steps for this frame and adds the fraction left from the
            // last frame. Example: updateHandlerSpeed 1.5 at deltaTime 1/30 gives 1.5; with a
            // residual of 0.7 that is 2.2, so the loop takes two steps and keeps 0.2.
            speed *= 30.0f * deltaTime;
            speed += roomObjInst.updateHandlerResidualSpeed;
            // Remembered so the stand-still check after the loop only applies to frames that tried
            // at least one step.
            bool stepping = speed >= 1.0f;

            while (speed >= 1.0f)
            {
                List<RoomObjectInstance> aheadObjList;

                Direction.Directions moveDir = Direction.Directions.None;

                // A path is searched for only when none is held. The target is the first instance
                // named by UpdateData1Hash, or by UpdateData2Hash when no instance has the first
                // name.
                if (0 == roomObjInst.updateHandlerPath.Count)
                {
                    aheadObjList = RoomManager.getInstance().getRoomObjectInstanceByNameHash(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData1Hash);

                    if (null == aheadObjList || 0 == aheadObjList.Count)
                    {
                        aheadObjList = RoomManager.getInstance().getRoomObjectInstanceByNameHash(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                    }

                    if (null != aheadObjList && aheadObjList.Count > 0 )
                    {
                        snapObjInst = aheadObjList.ElementAt(0);
                    }

                    if (null != snapObjInst)
                    {
                        // Pixel positions are divided by 8 to give tile coordinates. DontOverlap
                        // is passed only after a blocked move has set
                        // updateHandlerIncludeOtherOverlaps, and the flag is cleared right after,
                        // so only that one request uses it.
                        bool gotPath = PathFinder.getInstance().buildPath(roomObjInst.X / 8, roomObjInst.Y / 8,
                                                                          snapObjInst.X / 8, snapObjInst.Y / 8,
                                                                          roomObjInst.updateHandlerIncludeOtherOverlaps ? roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.DontOverlap : 0,
                                                                          roomObjInst,
                                                                          roomObjInst.updateHandlerPath,
                                                                          roomObjInst.updateHandlerPathNodes,
                                                                          RoomObjectInstance.updateHandlerMaxNumPathNodes);

                        roomObjInst.updateHandlerIncludeOtherOverlaps = false;

                        // On success the walk starts at the first node and the speed is rerolled.
                        // If the path list is still empty afterwards, the straight-line branch
                        // below moves toward the target instead.
                        if (gotPath)
                        {
                            roomObjInst.updateHandlerPathIndex = 0;
                            calcSpeed(roomObjInst);
                        }
                    }
                }

                // Move along path.
                if (roomObjInst.updateHandlerPath.Count > 0)
                {
                    // Nodes are tiles, so multiplying by 8 gives the pixel position to reach.
                    // destX and destY keep the position the loop aims at across steps.
                    int pathX = roomObjInst.updateHandlerPath[roomObjInst.updateHandlerPathIndex].X * 8;
                    int pathY = roomObjInst.updateHandlerPath[roomObjInst.updateHandlerPathIndex].Y * 8;

                    // On the step that reaches a node, only the index moves on. pathX and pathY
                    // still hold the reached node, so neither axis changes until the next step.
                    if (pathX == destX && pathY == destY)
                    {
                        ++roomObjInst.updateHandlerPathIndex;

                        // Only nodes 0 and 1 are ever walked: reaching node 1 makes the index 2
                        // and clears the path, so the next search replans from the new spot.
                        // Setting speed to 1 makes the decrement at the end of the loop leave 0,
                        // which ends this frame's movement and drops any residual.
                        if (roomObjInst.updateHandlerPathIndex >= roomObjInst.updateHandlerPath.Count
                            || roomObjInst.updateHandlerPathIndex > 1)
                        {
                            roomObjInst.updateHandlerPath.Clear();
                            speed = 1.0f;  // Break out of while.
                        }

                        calcSpeed(roomObjInst);
                    }

                    // Each axis moves at most one pixel per step, so a diagonal node is approached
                    // on both axes at once, with flags such as Left and Up combined. Because dest
                    // changes before the opposite test, only one test of each pair can fire.
                    if (pathX < destX)
                    {
                        --destX;
                        moveDir |= Direction.Directions.Left;
                    }

                    if (pathX > destX)
                    {
                        ++destX;
                        moveDir |= Direction.Directions.Right;
                    }

                    if (pathY < destY)
                    {
                        --destY;
                        moveDir |= Direction.Directions.Up;
                    }

                    if (pathY > destY)
                    {
                        ++destY;
                        moveDir |= Direction.Directions.Down;
                    }
                }
                else
                {
                    // Move towards target.
                    if (null != snapObjInst)
                    {
                        // Without a path, the instance heads straight at the target's pixel
                        // position and rerolls its speed every step; only the collision tests
                        // below stop it.
                        int targetX = snapObjInst.X;
                        int targetY = snapObjInst.Y;

                        calcSpeed(roomObjInst);

                        if (targetX < destX)
                        {
                            --destX;
                            moveDir |= Direction.Directions.Left;
                        }

                        if (targetX > destX)
                        {
                            ++destX;
                            moveDir |= Direction.Directions.Right;
                        }

                        if (targetY < destY)
                        {
                            --destY;
                            moveDir |= Direction.Directions.Up;
                        }

                        if (targetY > destY)
                        {
                            ++destY;
                            moveDir |= Direction.Directions.Down;
                        }
                    }
                }

                // A step with no move keeps the last direction, so pausing on a node does not stop
                // the walk animation.
                if (Direction.Directions.None != moveDir)
                {
                    roomObjInst.updateHandlerMovementDirection = moveDir;
                }

                // Make sure the instance is always looking in the direction it is going.
                if (Direction.Directions.None != moveDir)
                {
                    roomObjInst.Face = moveDir;
                }


                // X is tried first, with the collision box at the new X and the old Y. Y is then
                // tried from whatever X resulted, so a blocked axis does not prevent sliding along
                // the other.
                if (roomObjInst.X != destX)
                {
                    int tx = destX + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
                    int ty = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
                    int w = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
                    int h = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

                    if (RoomManager.getInstance().canMoveTo(roomObjInst, tx, ty, w, h, true))
                    {
                        roomObjInst.X = destX;
                    }
                    else
                    {
                        // When the move is blocked while heading for node 0 and a node 1 exists,
                        // node 0 is skipped. Otherwise the path is dropped, and the next search
                        // passes DontOverlap to the path finder.
                        if (roomObjInst.updateHandlerPath.Count > 0
                            && 0 == roomObjInst.updateHandlerPathIndex
                            && roomObjInst.updateHandlerPathIndex + 1 < roomObjInst.updateHandlerPath.Count )
                        {
                            ++roomObjInst.updateHandlerPathIndex;
                        }
                        else
                        {
                            roomObjInst.updateHandlerIncludeOtherOverlaps = true;
                            roomObjInst.updateHandlerPath.Clear();
                        }
                    }
                }

                if (roomObjInst.Y != destY)
                {
                    int tx = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
                    int ty = destY + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
                    int w = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
                    int h = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

                    if (RoomManager.getInstance().canMoveTo(roomObjInst, tx, ty, w, h, true))
                    {
                        roomObjInst.Y = destY;
                    }
                    else
                    {
                        if (roomObjInst.updateHandlerPath.Count > 0
                            && 0 == roomObjInst.updateHandlerPathIndex
                            && roomObjInst.updateHandlerPathIndex + 1 < roomObjInst.updateHandlerPath.Count)
                        {
                            ++roomObjInst.updateHandlerPathIndex;
                        }
                        else
                        {
                            roomObjInst.updateHandlerIncludeOtherOverlaps = true;
                            roomObjInst.updateHandlerPath.Clear();
                        }
                    }
                }

                --speed;
            }

            RoomManager.getInstance().RoomInstance.addToQuadTree(roomObjInst);  // Necessary if the position of the RoomObjectInstance changed.

            // An instance that steps and stays where it was stands still, and its walk animation stops until it moves again.
            if (stepping && roomObjInst.X == startX && roomObjInst.Y == startY)
            {
                roomObjInst.updateHandlerMovementDirection = Direction.Directions.None;
            }

            // The stored direction drives the animation rather than this frame's moveDir, so the
            // animation keeps playing on frames too slow to take a step.
            animate(roomObjInst, roomObjInst.updateHandlerMovementDirection, deltaTime);

            // The fraction under one pixel carries over to the next frame; it is 0 after the
            // path-end break.
            roomObjInst.updateHandlerResidualSpeed = speed;

            Profiler.endProfilingStageInc(Profiler.Stages.eUpdateHandlerHomeInMove);
        }

        /// <summary>
        /// While moveDir is not None, the walk frame advances on a timer of 1/AnimSpeed seconds, at
        /// most one frame per call, and the leftover time is kept. hasAnimFinished is set each time
        /// the frames wrap to 0.
        /// </summary>
        private void animate(RoomObjectInstance roomObjInst, Direction.Directions moveDir, float deltaTime)
        {
            int numDirs = roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.NumDirs;
            int numFrames;
            float frameSpeed;

            if (0 == numDirs)
            {
                numDirs = 1;
            }

            // MaxFrames holds every direction's frames back to back; a sheet with a NumDirs of 0
            // is treated as having one direction.
            numFrames = roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.MaxFrames / numDirs;

            if (Direction.Directions.None != moveDir)
            {
                roomObjInst.updateHandlerSpriteAnimTime += deltaTime;

                frameSpeed = 1.0f / roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.AnimSpeed;

                if (roomObjInst.updateHandlerSpriteAnimTime >= frameSpeed)
                {
                    roomObjInst.updateHandlerSpriteAnimTime -= frameSpeed;

                    ++roomObjInst.updateHandlerFrameNumber;

                    if (roomObjInst.updateHandlerFrameNumber >= numFrames)
                    {
                        roomObjInst.hasAnimFinished = true;
                        roomObjInst.updateHandlerFrameNumber = 0;
                    }
                }
            }

            // Maps the eight-way index of Face onto the sheet's directions and selects that
            // direction's block. Example: NumDirs 4 and MaxFrames 16 give 4 frames per direction
            // and 2 indexes per direction, so a direction index of 5 selects block 2, which is
            // frame 8 plus the counter.
            int numIncrements = 8 / numDirs;
            int dirIndex = Direction.getDirAsIndex(roomObjInst.Face) / numIncrements;
            int animIndex = (dirIndex * numFrames);
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(0, animIndex + roomObjInst.updateHandlerFrameNumber);
        }
    }
}
