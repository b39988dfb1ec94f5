/*
 * Maps an update handler name from object state data to a shared IUpdateHandler, creating each
 * handler on the first request for its name and reusing it afterwards. Names are compared by
 * string hash: the requested name's hash is matched against hashes of fixed names computed when
 * the type initializes, then used as the dictionary key. One instance serves every object that
 * uses a name, so handlers keep per-object state on the room object they are given, as the bullet,
 * conveyor and flee handlers do.
 */
using System;
using System.Collections.Generic;

namespace PSSRockBoshers.GameData.Object
{
    public class UpdateHandlerFactory
    {

        /// <summary>
        /// Hashed at runtime in the same process as the lookups, so comparisons hold even though
        /// string hash codes can differ between runs or runtimes; two names with equal hashes would
        /// select the same branch.
        /// </summary>
        public static int updatehandlerfactoryplayermoveStringHashCode = "PlayerMove".GetHashCode();
        public static int updatehandlerfactorybulletmoveStringHashCode = "BulletMove".GetHashCode();
        public static int updatehandlerfactoryhorzmoveStringHashCode = "HorzMove".GetHashCode();
        public static int updatehandlerfactoryvertmoveStringHashCode = "VertMove".GetHashCode();
        public static int updatehandlerfactorydiagmovedrulStringHashCode = "DiagMoveDRUL".GetHashCode();
        public static int updatehandlerfactorydiagmovedlurStringHashCode = "DiagMoveDLUR".GetHashCode();
        public static int updatehandlerfactoryhomeinStringHashCode = "HomeIn".GetHashCode();
        public static int updatehandlerfactoryconveyorStringHashCode = "Conveyor".GetHashCode();
        public static int updatehandlerfactoryfleeStringHashCode = "Flee".GetHashCode();
        public static int updatehandlerfactoryshownumberStringHashCode = "ShowNumber".GetHashCode();
        public static int updatehandlerfactorymovetotargetStringHashCode = "MoveToTarget".GetHashCode();
        public static int updatehandlerfactoryshowtimerStringHashCode = "ShowTimer".GetHashCode();

        /// <summary>
        /// Cache of created handlers keyed by name hash; getUpdateHandler adds entries and nothing
        /// here removes them.
        /// </summary>
        public static Dictionary<int, IUpdateHandler> updateHandlersList = new Dictionary<int, IUpdateHandler>();

        /// <summary>
        /// Calls GetHashCode on the name directly, so a null name throws instead of returning null.
        /// </summary>
        public static IUpdateHandler getUpdateHandler(string name)
        {
            int nameHash = name.GetHashCode();

            // A zero hash or this fixed value returns null before any branch is tried.
            if (nameHash == 0 || 2433880 == nameHash)
            {
                return null;
            }

            if (updatehandlerfactoryplayermoveStringHashCode == nameHash)
            {
                // Stays null when the handler already exists, which sends the lookup below to the
                // cache; on a first request it holds the new instance and the lookup is skipped.
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    updateHandler = new UpdateHandlerPlayerMove();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    // Second and later PlayerMove requests get the same cached instance.
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactorybulletmoveStringHashCode == nameHash)
            {
                // Same create-once-then-reuse pattern as the PlayerMove branch; supporting a
                // further name takes a hash field above and a branch like this one.
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    updateHandler = new UpdateHandlerBulletMove();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactoryhorzmoveStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    updateHandler = new UpdateHandlerHorzMove();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactoryvertmoveStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    updateHandler = new UpdateHandlerVertMove();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactoryhomeinStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    // HomeIn is the one name whose handler class name differs from its key.
                    updateHandler = new UpdateHandlerHomeInMove();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactoryconveyorStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    // One conveyor instance serves every conveyor object; its init writes speed
                    // and direction onto each room object, not onto the handler.
                    updateHandler = new UpdateHandlerConveyor();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactoryfleeStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    // The direction that Flee's init picks is stored on the room object, so the
                    // shared instance holds none of it.
                    updateHandler = new UpdateHandlerFlee();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactoryshownumberStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    updateHandler = new UpdateHandlerShowNumber();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactorymovetotargetStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    updateHandler = new UpdateHandlerMoveToTarget();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }
            else if (updatehandlerfactoryshowtimerStringHashCode == nameHash)
            {
                IUpdateHandler updateHandler = null;

                if (!updateHandlersList.ContainsKey(nameHash))
                {
                    updateHandler = new UpdateHandlerShowTimer();
                    updateHandlersList.Add(nameHash, updateHandler);
                }

                if (null == updateHandler)
                {
                    updateHandlersList.TryGetValue(nameHash, out updateHandler);
                }

                return updateHandler;
            }

            // Reached for any name whose hash matches no branch above, so unknown names also yield
            // null.
            return null;
        }
    }

}
