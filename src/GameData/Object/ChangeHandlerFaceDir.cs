using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
    /// <summary>
    /// State data change handler: Set the face direction.
    /// </summary>
    public class ChangeHandlerFaceDir : IChangeHandler
    {
        /// <summary>
        /// Param value 1 is the direction index, 0 to 7
        /// </summary>
        public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            int dir = objChangeInst.ObjChangeDef.Value1Int;

            // An index outside 0 to 7 leaves Face unchanged, with no error raised.
            if(dir > -1 && dir < 8)
            {                  
                // Get new look
                roomObjInst.Face = Direction.getDirFromIndex(dir);
            }            
        }
    }
}
