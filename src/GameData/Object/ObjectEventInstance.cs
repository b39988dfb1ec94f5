/*
 * Runtime state of one event, drawn from a fixed pool of 1024 instances built up front and moved
 * between the free and used lists. The order of use is: initialiseObjectList once, then
 * allocateObject with a definition, then initialise, which resolves the condition and allocates a
 * change instance for each change definition. update tests the condition on every call and, when
 * it is met, plays the sound and processes the changes. deinitialise releases the changes and
 * returns the instance to the pool.
 */
using System.Collections.Generic;

using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
    public class ObjectEventInstance
    {
        private static int kMaxNumObjectEventInstances = 1024;
        /// <summary>
        /// The constructor arguments only reserve capacity; the free list is filled by
        /// initialiseObjectList.
        /// </summary>
        private static IList<ObjectEventInstance> m_FreeObjectList = new List<ObjectEventInstance>(kMaxNumObjectEventInstances);
        private static IList<ObjectEventInstance> m_UsedObjectList = new List<ObjectEventInstance>(kMaxNumObjectEventInstances);

        private ObjectEventDefinition m_ObjectEventDefinition = null;
        private IEventCondition m_EventCondition = null;
        private IList<ObjectChangeInstance> m_ChangeInstList = new List<ObjectChangeInstance>();
        private bool m_EventProcessed = false;

        public ObjectEventDefinition ObjEventDef
        {
            get { return m_ObjectEventDefinition; }
        }

        /// <summary>
        /// Set once the event has fired; a SingleShot event doesn't fire again
        /// </summary>
        public bool EventProcessed
        {
            get { return m_EventProcessed; }
            set { m_EventProcessed = value; }
        }

        public static void initialiseObjectList()
        {
            for (int objIndex = 0; objIndex < kMaxNumObjectEventInstances; objIndex++)
            {
                m_FreeObjectList.Add(new ObjectEventInstance());
            }
        }

        public static ObjectEventInstance allocateObject(ObjectEventDefinition objectEventDefinition)
        {
            // Takes the first free instance. With an empty pool, because all 1024 are in use or
            // initialiseObjectList was never called, indexing [0] throws.
            ObjectEventInstance objInst = m_FreeObjectList[0];
            m_FreeObjectList.Remove(objInst);
            m_UsedObjectList.Add(objInst);

            objInst.m_ObjectEventDefinition = objectEventDefinition;
            objInst.m_EventProcessed = false;
            // Clears the change list left from the previous use; m_EventCondition is not reset
            // here but is replaced by initialise.
            objInst.m_ChangeInstList.Clear();

            return objInst;
        }

        public static void freeObject(ObjectEventInstance obj)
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
            return kMaxNumObjectEventInstances;
        }

        private ObjectEventInstance()
        {
        }

        public void initialise()
        {
            // update treats a null condition as never met.
            m_EventCondition = EventConditionFactory.getEventCondition(m_ObjectEventDefinition.ConditionName);

            foreach (ObjectChangeDefinition changeDef in m_ObjectEventDefinition.ChangeList)
            {
                ObjectChangeInstance changeInst = ObjectChangeInstance.allocateObject(changeDef);
                m_ChangeInstList.Add(changeInst);
                // The change is added to the list before its own initialise runs.
                changeInst.initialise();
            }
        }

        public void deinitialise()
        {
            for (int changeIndex = 0; changeIndex < m_ChangeInstList.Count; changeIndex++)
            {
                // Changes are released before this instance goes back to the pool; the list itself
                // is only emptied on the next allocateObject.
                m_ChangeInstList[changeIndex].deinitialise();
            }

            freeObject(this);
        }

        /// <summary>
        /// When the condition is met, play the event's sound and make each change in turn
        /// </summary>
        public void update(float deltaTime, RoomObjectInstance roomObjInst)
        {
            // The condition is also given this instance, so it can read or set EventProcessed.
            if (null != m_EventCondition && m_EventCondition.hasEventOccurred(roomObjInst, this))
            {
                // The sound plays before the changes are made; SoundDef is null when the
                // definition's sound was not found.
                if (null != m_ObjectEventDefinition.SoundDef)
                {
                    m_ObjectEventDefinition.SoundDef.play();
                }

                // Changes run in list order, all on the same room object.
                for (int changeIndex = 0; changeIndex < m_ChangeInstList.Count; changeIndex++)
                {
                    m_ChangeInstList[changeIndex].process(roomObjInst);
                }
            }
        }
    }
}
