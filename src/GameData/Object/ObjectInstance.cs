/*
 * Runtime state of one object, drawn from a fixed pool of 256 that works like ObjectEventInstance.
 * allocateObject copies the definition's ten data registers, and initialise enters the initial
 * state. changeState allocates a new state instance but keeps the old one on a list instead of
 * releasing it at once, because the change may come while the old state's events are still
 * running. Those old states are released at the end of update2 or in deinitialise. update1 and
 * update2 forward to the current state.
 */
using System.Collections.Generic;

using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
    public class ObjectInstance
    {
        private static int kMaxNumObjectInstances = 256;
        private static IList<ObjectInstance> m_FreeObjectList = new List<ObjectInstance>(kMaxNumObjectInstances);
        private static IList<ObjectInstance> m_UsedObjectList = new List<ObjectInstance>(kMaxNumObjectInstances);

        private ObjectDefinition m_ObjectDefinition = null;
        private ObjectStateInstance m_CurrentStateInst = null;
        // States left while their own events ran: freed once those events are done
        private IList<ObjectStateInstance> m_OldStateInstList = new List<ObjectStateInstance>();
        private float[] m_Data = new float[ObjectDefinition.kNumDataRegisters];

        public ObjectDefinition ObjDef
        {
            get { return m_ObjectDefinition; }
        }

        public ObjectStateInstance CurrentStateInst
        {
            get { return m_CurrentStateInst; }
        }

        /// <summary>
        /// Data registers 1 to 10; Data[0] is the object's life
        /// </summary>
        public float[] Data
        {
            get { return m_Data; }
        }

        public static void initialiseObjectList()
        {
            for (int objIndex = 0; objIndex < kMaxNumObjectInstances; objIndex++)
            {
                m_FreeObjectList.Add(new ObjectInstance());
            }
        }

        public static ObjectInstance allocateObject(ObjectDefinition objectDefinition)
        {
            // With an empty pool, or before initialiseObjectList, indexing [0] throws.
            ObjectInstance objInst = m_FreeObjectList[0];
            m_FreeObjectList.Remove(objInst);
            m_UsedObjectList.Add(objInst);

            objInst.m_ObjectDefinition = objectDefinition;
            // Cleared so the first changeState does not queue a state left from this instance's
            // previous use.
            objInst.m_CurrentStateInst = null;
            // Each instance gets its own copy, so changing its registers leaves the definition and
            // other instances as they are.
            objectDefinition.Data.CopyTo(objInst.m_Data, 0);

            return objInst;
        }

        public static void freeObject(ObjectInstance obj)
        {
            m_UsedObjectList.Remove(obj);
            m_FreeObjectList.Add(obj);
        }

        public static void validateObjects()
        {
        }

        public static int getNumFreeObjects()
        {
            return m_FreeObjectList.Count;
        }

        public static int getTotalNumObjects()
        {
            return kMaxNumObjectInstances;
        }

        private ObjectInstance()
        {
        }

        public void initialise(RoomObjectInstance roomObjInst)
        {
            // initialstate must name one of the definition's states; otherwise changeState returns
            // early, m_CurrentStateInst stays null, and update1, update2 and deinitialise all
            // dereference it.
            changeState(m_ObjectDefinition.InitialStateHash, roomObjInst);
        }

        public void deinitialise()
        {
            // Old states are released first, then the current one, then the instance goes back to
            // the pool.
            freeOldStates();
            m_CurrentStateInst.deinitialise();
            freeObject(this);
        }

        /// <summary>
        /// Enter another state of this object's definition; a name it doesn't have changes nothing
        /// </summary>
        public void changeState(int stateHash, RoomObjectInstance roomObjInst)
        {
            ObjectStateDefinition stateDef = m_ObjectDefinition.getState(stateHash);
            if (null == stateDef)
            {
                return;
            }

            if (null != m_CurrentStateInst)
            {
                // The old state is only queued here; its deinitialise waits for freeOldStates.
                m_OldStateInstList.Add(m_CurrentStateInst);
            }

            // The update handler's init reads the current state, so set it before initialising
            m_CurrentStateInst = ObjectStateInstance.allocateObject(stateDef);
            m_CurrentStateInst.initialise(roomObjInst);
        }

        public void update1(float deltaTime, RoomObjectInstance roomObjInst)
        {
            m_CurrentStateInst.update1(deltaTime, roomObjInst);
        }

        public void update2(float deltaTime, RoomObjectInstance roomObjInst)
        {
            m_CurrentStateInst.update2(deltaTime, roomObjInst);
            // Runs after the current state's update2. A state left during update1 or update2
            // therefore stays intact until this point of the frame.
            freeOldStates();
        }

        private void freeOldStates()
        {
            for (int stateIndex = 0; stateIndex < m_OldStateInstList.Count; stateIndex++)
            {
                m_OldStateInstList[stateIndex].deinitialise();
            }
            // Cleared after the loop so the list is empty for the next state change.
            m_OldStateInstList.Clear();
        }
    }
}
