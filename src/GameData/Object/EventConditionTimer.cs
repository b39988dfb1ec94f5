using System;

namespace PSSRockBoshers.GameData.Object
{
    /// <summary>
    /// Timer event condition. Designer sets the id of the timer (1-based).
    /// The condition is met once that timer is no longer running.
    /// </summary>
    public class EventConditionTimer : IEventCondition
    {
        /// <summary>
        /// Checks the condition for the event.
        /// </summary>
        /// <param name="roomObjInst">The room object instance this condition is associated with.</param>
        /// <param name="objEventInst">The objEventInst instance holding this condition's sub-event definition (aka a specific instance of both the condition and a response.)</param>
        /// <returns>Returns true if the condition is proven true, or false if not.</returns>
        public bool hasEventOccurred(PSSRockBoshers.GameData.Room.RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
        {
            if (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot)
            {
                return false;
            }

            // Data1Int is 1-based: 1 selects slot 0, and kTimerMaxSize selects the last slot.
            // Zero, negative values and anything above kTimerMaxSize fail the range check and
            // return false.
            int index = objEventInst.ObjEventDef.Data1Int;
            --index;

            if (index > -1 && index < PSSRockBoshers.GameData.Room.RoomObjectInstance.kTimerMaxSize)
            {
                // A stopped timer satisfies the condition. Without SingleShot it keeps returning
                // true on every check while the timer stays stopped.
                if (false == roomObjInst.TimerRunning[index])
                {
                    objEventInst.EventProcessed = true;
                    return true;
                }
            }

            return false;
        }

    }
}
