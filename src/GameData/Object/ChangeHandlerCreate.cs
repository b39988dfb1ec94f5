using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sprite;

namespace PSSRockBoshers.GameData.Object
{
    /// <summary>
    /// State data change handler: Create a new instance of an object
    /// </summary>
    public class ChangeHandlerCreate : IChangeHandler
    {
        /// <summary>
        /// Handle Change: the object name hash gives the object to create,
        /// param value 1 is an x position offset, param value 2 is a y position offset
        /// </summary>
        /// <param name="objChangeInst">Instance of ObjectChange struct</param>
        public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {            
            // The name hash picks the object type to create; Value1Int and Value2Int are offsets
            // added to this instance's position.
            int objectNameHash  = objChangeInst.ObjChangeDef.ObjectNameHash;
            int offsetX         = objChangeInst.ObjChangeDef.Value1Int;
            int offsetY         = objChangeInst.ObjChangeDef.Value2Int;
            
            // The hash must name an ObjectDefinition, because the as-cast gives null for anything
            // else and the next line dereferences it.
            ObjectDefinition objectDef              = ObjectManager.getInstance().getItemForNameHash(objectNameHash) as ObjectDefinition;            
            ObjectStateDefinition initialStateDef   = objectDef.getState(objectDef.InitialStateHash);
            // The new object's initial sprite origin shifts the spawn point, e.g. X 100, offset 3,
            // source OriginX 8, new OriginX 2 gives 100 + 3 + (8 - 2) = 109.
            SpriteDefinition     initialSpriteDef   = SpriteManager.getInstance().getItemForNameHash(initialStateDef.SpriteNameHash) as SpriteDefinition;

            // Account for different anchor points - source x/y to create x/y
            RoomManager.getInstance().RoomInstance.createObject(objectNameHash, roomObjInst.X + offsetX + (roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteDef.OriginX - initialSpriteDef.OriginX) , roomObjInst.Y + offsetY  + (roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteDef.OriginY - initialSpriteDef.OriginY), roomObjInst.Face);
        }
    }
}
