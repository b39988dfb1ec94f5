using System;

namespace PSSRockBoshers.GameData.Object
{
    /// <summary>
    ///  Condition for the player primary firing button being pressed.
    /// </summary>
    public class EventConditionFiringPrimary : IEventCondition
    {      
        /// <summary>
        /// Checks the condition for the event.
        /// </summary>
        /// <param name="roomObjInst">The room object instance this condition is associated with.</param>
        /// <param name="objEventInst">The objEventInst instance holding this condition's sub-event definition (aka a specific instance of both the condition and a response.)</param>
        /// <returns>Returns true if the condition is proven true, or false if not.</returns>
        public bool hasEventOccurred(PSSRockBoshers.GameData.Room.RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
        {
            // A single-shot event that has already fired stays false for good. Repeating events
            // skip this check and can fire on every pass.
            if (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot)
            {
                return false;
            }

            // EventProcessed is set only on a true result, so a single-shot event keeps waiting
            // until firing actually happens.
            if (roomObjInst.isFiringA) {
                objEventInst.EventProcessed = true;
                return true;
            }
            else
                return false;
        }
    }
}
