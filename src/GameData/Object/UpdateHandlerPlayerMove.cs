/*
 * Moves the player one pixel per step from the held direction inputs and nudges it around corners.
 * It then turns strafe inputs into shots with the selected weapon and handles weapon cycling. Ammo
 * counts and the selected weapon index live in the GameState singleton, and timers on the
 * RoomObjectInstance decide whether a firing flag is raised; ammo is spent here. animate runs last
 * and faces the player toward the shot direction when firing, or toward the movement direction
 * otherwise.
 */
using System;
using PSSRockBoshers.GameData.Room;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;


namespace PSSRockBoshers.GameData.Object
{
    public class UpdateHandlerPlayerMove : IUpdateHandler
    {
        /// <summary>
        /// Resets facing, the frame counter and the residual, so the first update starts at frame 0
        /// facing Up.
        /// </summary>
        public void init(RoomObjectInstance roomObjInst)
        {
            roomObjInst.Face = Direction.Directions.Up;

            // Animation variables
            roomObjInst.updateHandlerFrameNumber = 0;
            roomObjInst.updateHandlerResidualSpeed = 0.0f;
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.Animating = false;
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(0, 0);
        }

        public void handleUpdate(RoomObjectInstance roomObjInst, float deltaTime)
        {
            Profiler.startProfilingStage(Profiler.Stages.eUpdateHandlerPlayerMove);

            int destX = roomObjInst.X;
            int destY = roomObjInst.Y;
            Direction.Directions moveDir = Direction.Directions.None;
            // Player speed is fixed at one pixel per 1/30 second, and the residual carries the
            // fraction. At 60 updates a second, steps happen every other frame: 0.5, then 1.0.
            float speed = 1.0f;

            speed *= 30.0f * deltaTime;
            speed += roomObjInst.updateHandlerResidualSpeed;
            while (speed >= 1.0f)
            {
                // Held inputs are sampled on each step. destX, destY and moveDir persist across
                // steps, so holding Left and Right nets no motion but sets both direction bits.
                if ((int)GameState.EInputFlags.eInputFlagLeft == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagLeft))
                {
                    --destX;
                    moveDir |= Direction.Directions.Left;
                }
                if ((int)GameState.EInputFlags.eInputFlagRight == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagRight))
                {
                    ++destX;
                    moveDir |= Direction.Directions.Right;
                }
                if ((int)GameState.EInputFlags.eInputFlagUp == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagUp))
                {
                    --destY;
                    moveDir |= Direction.Directions.Up;
                }
                if ((int)GameState.EInputFlags.eInputFlagDown == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagDown))
                {
                    ++destY;
                    moveDir |= Direction.Directions.Down;
                }

                bool triedX = false;
                // X is tried first, with the box at the new X and the old Y. triedX records the
                // attempt so the Y branch below does not also nudge X during the same step.
                if (roomObjInst.X != destX)
                {
                    triedX = true;

                    int tx = destX + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
                    int ty = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
                    int w = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
                    int h = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

                    if (RoomManager.getInstance().canMoveTo(roomObjInst, tx, ty, w, h, false))
                    {
                        roomObjInst.X = destX;
                    }
                    else
                    {
                        // Slightly adjust Y axis to make it easier to slip by a doorway.
                        if (roomObjInst.Y == destY)
                        {
                            // Runs only when there is no vertical input. At each distance from 1
                            // to 5 pixels, the box is tested above and then below. On the first
                            // fit the player moves just 1 pixel that way and destY follows, so the
                            // Y branch skips this step and further steps keep edging toward the
                            // gap.
                            int diff = 1;

                            for (; diff < 6; ++diff)
                            {
                                if (RoomManager.getInstance().canMoveTo(roomObjInst, tx, ty - diff, w, h, false))
                                {
                                    --roomObjInst.Y;
                                    --destY;
                                    break;
                                }
                                else if (RoomManager.getInstance().canMoveTo(roomObjInst, tx, ty + diff, w, h, false))
                                {
                                    ++roomObjInst.Y;
                                    ++destY;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Y is tried from the X that was just settled.
                if (roomObjInst.Y != destY)
                {
                    int tx = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
                    int ty = destY + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
                    int w = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
                    int h = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

                    // Slightly adjust X axis to make it easier to slip by a doorway.
                    if (RoomManager.getInstance().canMoveTo(roomObjInst, tx, ty, w, h, false))
                    {
                        roomObjInst.Y = destY;
                    }
                    else if( false == triedX )
                    {
                        // The same nudge along X, testing left first, but only when no horizontal
                        // move was tried this step, so pushing diagonally into a wall never nudges
                        // on both axes.
                        int diff = 1;

                        for (; diff < 6; ++diff)
                        {
                            if (RoomManager.getInstance().canMoveTo(roomObjInst, tx - diff, ty, w, h, false))
                            {
                                --roomObjInst.X;
                                --destX;
                                break;
                            }
                            else if (RoomManager.getInstance().canMoveTo(roomObjInst, tx + diff, ty, w, h, false))
                            {
                                ++roomObjInst.X;
                                ++destX;
                                break;
                            }
                        }
                    }
                }

                --speed;
            }

            RoomManager.getInstance().RoomInstance.addToQuadTree(roomObjInst);  // Necessary if the position of the RoomObjectInstance changed.

            // The fraction is kept for the next frame.
            roomObjInst.updateHandlerResidualSpeed = speed;

            // Strafe inputs aim fire independently of movement; any of them requests a shot in the
            // combined direction.
            bool fire = false;
            Direction.Directions fireDir = Direction.Directions.None;

            if ((int)GameState.EInputFlags.eInputFlagStrafeLeft == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagStrafeLeft))
            {
                fireDir |= Direction.Directions.Left;
                fire = true;
            }
            if ((int)GameState.EInputFlags.eInputFlagStrafeRight == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagStrafeRight))
            {
                fireDir |= Direction.Directions.Right;
                fire = true;
            }
            if ((int)GameState.EInputFlags.eInputFlagStrafeUp == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagStrafeUp))
            {
                fireDir |= Direction.Directions.Up;
                fire = true;
            }
            if ((int)GameState.EInputFlags.eInputFlagStrafeDown == (GameState.getInstance().Input & (int)GameState.EInputFlags.eInputFlagStrafeDown))
            {
                fireDir |= Direction.Directions.Down;
                fire = true;
            }
            if (fire)
            {
                // Index -1 means no weapon is selected, 0 is the pistol and 1 to 3 are the other
                // weapons. An ammo count of -1 is nonzero and never decremented, so it never runs
                // out. While a weapon's timer is running, no shot is taken and no ammo is spent.
                if (-1 != GameState.getInstance().getSelectedWeaponIndex())
                {
                    if (0 == GameState.getInstance().getSelectedWeaponIndex())
                    {
                        if (0 != GameState.getInstance().getPistolAmmo())
                        {
                            if (false == roomObjInst.TimerRunning[(int)RoomObjectInstance.Timers.Pistol])
                            {
                                roomObjInst.isFiringA = true;

                                if (-1 != GameState.getInstance().getPistolAmmo())
                                {
                                    GameState.getInstance().setPistolAmmo(GameState.getInstance().getPistolAmmo() - 1);
                                }
                            }
                        }
                    }
                    else
                    {
                        bool hasAmmo = false;

                        // Subtracting 1 maps indexes 1, 2 and 3 to rocket, laser and zombie mine.
                        // The first switch only checks ammo; the second checks that weapon's
                        // timer, raises its firing flag and spends one round.
                        switch (GameState.getInstance().getSelectedWeaponIndex() - 1)
                        {
                            case 0:
                                hasAmmo = (0 != GameState.getInstance().getRocketAmmo());
                                break;

                            case 1:
                                hasAmmo = (0 != GameState.getInstance().getLaserAmmo());
                                break;

                            case 2:
                                hasAmmo = (0 != GameState.getInstance().getZombieMineAmmo());
                                break;
                        }

                        if (hasAmmo)
                        {
                            switch (GameState.getInstance().getSelectedWeaponIndex() - 1)
                            {
                                case 0:
                                    if (false == roomObjInst.TimerRunning[(int)RoomObjectInstance.Timers.Rocket])
                                    {
                                        roomObjInst.isFiringBRocket = true;

                                        if (-1 != GameState.getInstance().getRocketAmmo())
                                        {
                                            GameState.getInstance().setRocketAmmo(GameState.getInstance().getRocketAmmo() - 1);
                                        }
                                    }
                                    break;

                                case 1:
                                    if (false == roomObjInst.TimerRunning[(int)RoomObjectInstance.Timers.Laser])
                                    {
                                        roomObjInst.isFiringBLaser = true;

                                        if (-1 != GameState.getInstance().getLaserAmmo())
                                        {
                                            GameState.getInstance().setLaserAmmo(GameState.getInstance().getLaserAmmo() - 1);
                                        }
                                    }
                                    break;

                                case 2:
                                    if (false == roomObjInst.TimerRunning[(int)RoomObjectInstance.Timers.ZombieMine])
                                    {
                                        roomObjInst.isFiringBZombieMine = true;

                                        if (-1 != GameState.getInstance().getZombieMineAmmo())
                                        {
                                            GameState.getInstance().setZombieMineAmmo(GameState.getInstance().getZombieMineAmmo() - 1);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            if ((int)GameState.EInputFlags.eInputFlagCycleWeapon1 == (GameState.getInstance().InputPressed & (int)GameState.EInputFlags.eInputFlagCycleWeapon1)
                || (int)GameState.EInputFlags.eInputFlagCycleWeapon2 == (GameState.getInstance().InputPressed & (int)GameState.EInputFlags.eInputFlagCycleWeapon2))
            {
                // If every ammo count is 0, the selection becomes -1. Otherwise the search steps
                // forward from the current index, wrapping from 3 to 0, and stops at the first
                // weapon with nonzero ammo, which can be the current weapon when it is the only
                // one left. From -1, the first index tried is 0. The loop always ends because at
                // least one count is nonzero.
                if ((0 == GameState.getInstance().getPistolAmmo()
                    && 0 == GameState.getInstance().getRocketAmmo()
                    && 0 == GameState.getInstance().getLaserAmmo()
                    && 0 == GameState.getInstance().getZombieMineAmmo()))
                {
                    GameState.getInstance().setSelectedWeaponIndex(-1);
                }
                else
                {
                    bool stop = true;
                    int index = GameState.getInstance().getSelectedWeaponIndex();

                    do
                    {
                        ++index;
                        if (index > 3)
                        {
                            index = 0;
                        }

                        switch (index)
                        {
                            case 0:
                                stop = (0 == GameState.getInstance().getPistolAmmo());
                                break;

                            case 1:
                                stop = (0 == GameState.getInstance().getRocketAmmo());
                                break;

                            case 2:
                                stop = (0 == GameState.getInstance().getLaserAmmo());
                                break;

                            case 3:
                                stop = (0 == GameState.getInstance().getZombieMineAmmo());
                                break;
                        }
                    } while (stop);

                    GameState.getInstance().setSelectedWeaponIndex(index);
                }
            }

            // Called after firing so that fireDir can set the facing.
            animate(roomObjInst, moveDir, fireDir);

            Profiler.endProfilingStageInc(Profiler.Stages.eUpdateHandlerPlayerMove);
        }

        /// <summary>
        /// While moving, the frame counter advances by one per call with no timer and wraps to 0.
        /// moveDir comes from input, so the walk cycle plays even when walls block the move, and it
        /// holds on frames that took no step. A fire direction overrides facing, so the player
        /// faces where it shoots while walking another way.
        /// </summary>
        private void animate(RoomObjectInstance roomObjInst, Direction.Directions moveDir, Direction.Directions fireDir)
        {
            int numDirs = roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.NumDirs;

            if (0 == numDirs)
            {
                numDirs = 1;
            }

            int numFrames = roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.MaxFrames / numDirs;

            if (Direction.Directions.None != moveDir)
            {
                ++roomObjInst.updateHandlerFrameNumber;

                if (roomObjInst.updateHandlerFrameNumber >= numFrames)
                {
                    roomObjInst.updateHandlerFrameNumber = 0;
                }
            }

            if (Direction.Directions.None != fireDir)
            {
                moveDir = fireDir;
            }
            if (Direction.Directions.None != moveDir)
            {
                roomObjInst.Face = moveDir;
            }

            // Selects the frame block for the direction Face points in. With NumDirs 8, each of
            // the 8 direction indexes has its own block; with NumDirs 2, indexes 0 to 3 share
            // block 0 and indexes 4 to 7 share block 1.
            int numIncrements = 8 / numDirs;
            int dirIndex = Direction.getDirAsIndex(roomObjInst.Face) / numIncrements;
            int animIndex = (dirIndex * numFrames);
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(0, animIndex + roomObjInst.updateHandlerFrameNumber);
        }
    }
}
