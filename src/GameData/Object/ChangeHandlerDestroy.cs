using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
    /// <summary>
    /// State data change handler to destroy an object(s) 
    /// </summary>
    public class ChangeHandlerDestroy : IChangeHandler
    {
        private static string emptyString = "";

        /// <summary>
        /// Destroys all objects of the named type, or this instance when no object name is given
        /// </summary>
        public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            // A non-empty ObjectName (null also compares as non-empty) destroys the whole type;
            // otherwise the hash is unused.
            int objectHash = objChangeInst.ObjChangeDef.ObjectNameHash;  
           
          // Destroy all instances of objects of this object type      
            if(0 != emptyString.CompareTo(objChangeInst.ObjChangeDef.ObjectName))
            {
                // Every instance with this hash is removed, including this one when it shares the
                // type.
                RoomManager.getInstance().RoomInstance.destroyObjects(objectHash);                
            }      
            else
            {
                // Destroy THIS instance
                 roomObjInst.ObjectInst.Data[0] = 0;
            }
        }
    }
}
