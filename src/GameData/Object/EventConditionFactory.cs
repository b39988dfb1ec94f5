/*
 * Turns a condition name read as a string into one shared IEventCondition object, creating each
 * object the first time its name is asked for. getEventCondition hashes the incoming name and
 * tests it against a precomputed hash for each recognised name in a fixed if/else chain. The
 * matching branch builds its condition class once, stores it in eventConditionsList under that
 * hash, and hands back the stored object on every later call. Unrecognised names give null.
 * Because every caller receives the same object, conditions such as EventConditionFiringPrimary
 * and EventConditionTimer keep per-event progress in the ObjectEventInstance passed to
 * hasEventOccurred rather than in their own fields.
 */
using System;
using System.Collections.Generic;

namespace PSSRockBoshers.GameData.Object
{
    /// <summary>
    /// EventConditionFactory dispenses concrete instances of conditions.
    /// Conditions are singletons; one instance of each class is allocated per game session.
    /// The instance is retrieved by using the name of the condition, as serialized in the room file.
    /// </summary>
    public class EventConditionFactory
    {

        /// <summary>
        /// Each of these fields is filled once, when the type is initialised, with the hash of one
        /// literal name, and is paired with exactly one branch of getEventCondition. String hash
        /// codes are not guaranteed to stay the same between runs of the program. These values are
        /// therefore only good for comparing against hashes computed in the same process, as
        /// getEventCondition does, and must not be saved to a room file or anywhere else that
        /// outlives the process.
        /// </summary>
        public static int eventconditionfactorydamagedStringHashCode = ("Damaged").GetHashCode();

        public static int eventconditionfactorycollidedwithgroupStringHashCode = ("CollidedWithGroup").GetHashCode();

        public static int eventconditionfactorycollidedwithsolidStringHashCode = ("CollidedWithSolid").GetHashCode();

        public static int eventconditionfactorytimerStringHashCode = ("Timer").GetHashCode();

        /// <summary>
        /// The default string hash is ordinal and case-sensitive, so a room file must spell this
        /// name exactly as written, including the space in "Animation End". A value such as
        /// "AnimationEnd" or "animation end" would fall through every branch and come back as null.
        /// </summary>
        public static int eventconditionfactoryanimationendStringHashCode = ("Animation End").GetHashCode();

        /// <summary>
        /// The class built for this key is EventConditionCreated, so the serialized name and the
        /// class name do not line up; search by the branch, not by the class name.
        /// </summary>
        public static int eventconditionfactoryoncreationStringHashCode = ("On Creation").GetHashCode();

        /// <summary>
        /// This key produces an EventConditionDataRegAtValue. The serialized text uses the
        /// spelled-out words with spaces, while the class uses the abbreviated form.
        /// </summary>
        public static int eventconditionfactoryondataregisteratvalueStringHashCode = ("On Data Register At Value").GetHashCode();

        public static int eventconditionfactorydestroyedStringHashCode = ("Destroyed").GetHashCode();

        /// <summary>
        /// This name leads to EventConditionFiringPrimary, whose hasEventOccurred reports true
        /// while the room object's isFiringA flag is set.
        /// </summary>
        public static int eventconditionfactoryfiringprimaryStringHashCode = ("FiringPrimary").GetHashCode();

        public static int eventconditionfactoryfiringsecondaryrocketStringHashCode = ("FiringSecondaryRocket").GetHashCode();

        public static int eventconditionfactoryfiringsecondarylaserStringHashCode = ("FiringSecondaryLaser").GetHashCode();

        public static int eventconditionfactoryfiringsecondaryzombiemineStringHashCode = ("FiringSecondaryZombieMine").GetHashCode();

        public static int eventconditionfactoryispausedStringHashCode = ("IsPaused").GetHashCode();

        public static int eventconditionfactoryskipdialogStringHashCode = ("SkipDialog").GetHashCode();

        public static int eventconditionfactorynavigateselectedStringHashCode = ("NavigateSelected").GetHashCode();

        public static int eventconditionfactorynavigateupStringHashCode = ("NavigateUp").GetHashCode();

        public static int eventconditionfactorynavigatedownStringHashCode = ("NavigateDown").GetHashCode();

        public static int eventconditionfactorynavigateleftStringHashCode = ("NavigateLeft").GetHashCode();

        public static int eventconditionfactorynavigaterightStringHashCode = ("NavigateRight").GetHashCode();

        public static int eventconditionfactorynavigatepauseStringHashCode = ("NavigatePause").GetHashCode();

        public static int eventconditionfactorylevelcompleteStringHashCode = ("LevelComplete").GetHashCode();

        public static int eventconditionfactorygameoverStringHashCode = ("GameOver").GetHashCode();

        public static int eventconditionfactorygamecompleteStringHashCode = ("GameComplete").GetHashCode();

        public static int eventconditionfactorygamemodeStringHashCode = ("GameMode").GetHashCode();

        public static int eventconditionfactorydistancelessthanStringHashCode = ("DistanceLessThan").GetHashCode();

        public static int eventconditionfactorydistancegreaterthanStringHashCode = ("DistanceGreaterThan").GetHashCode();

        public static int eventconditionfactoryangletoobjectStringHashCode = ("AngleToObject").GetHashCode();

        public static int eventconditionfactorybogusStringHashCode = ("Bogus").GetHashCode();

        public static int eventconditionfactoryislevelglobalsetStringHashCode = ("IsLevelGlobalSet").GetHashCode();

        public static int eventconditionfactoryislevelglobalclearStringHashCode = ("IsLevelGlobalClear").GetHashCode();

        public static int eventconditionfactoryisgameglobalsetStringHashCode = ("IsGameGlobalSet").GetHashCode();

        public static int eventconditionfactoryisgameglobalclearStringHashCode = ("IsGameGlobalClear").GetHashCode();

        public static int eventconditionfactoryisgameglobalgreaterthanStringHashCode = ("IsGameGlobalGreaterThan").GetHashCode();

        public static int eventconditionfactoryisgamegloballessthanStringHashCode = ("IsGameGlobalLessThan").GetHashCode();

        /// <summary>
        /// The key text says "Timer" but the branch builds EventConditionIsLevelTimeWorse, without
        /// the "r". Keep the literal unchanged, since it must match the saved text and not the
        /// class name.
        /// </summary>
        public static int eventconditionfactoryisleveltimerworseStringHashCode = ("IsLevelTimerWorse").GetHashCode();

        public static int eventconditionfactoryisgameglobalequaltoStringHashCode = ("IsGameGlobalEqualTo").GetHashCode();

        public static int eventconditionfactoryontouchdownStringHashCode = ("OnTouchDown").GetHashCode();

        /// <summary>
        /// This is the cache of created conditions, keyed by name hash rather than by the name
        /// itself, and it holds at most one object per recognised name. A branch only constructs
        /// when its key is absent, so whatever object is stored under a matching hash is what
        /// callers get back. Clearing the dictionary makes the next lookup of each name build a new
        /// object, while callers that already hold the old objects keep them.
        /// </summary>
        public static Dictionary<int, IEventCondition> eventConditionsList = new Dictionary<int, IEventCondition>();

        /// <summary>
        /// Returns the shared condition for a serialized name, or null when the name matches no
        /// branch. Trace for "Timer": the first call finds no key, builds an EventConditionTimer,
        /// stores it and returns it directly. A second call finds the key, leaves iCon null, skips
        /// the early return and fetches the same stored object with TryGetValue. Both callers
        /// therefore hold one object.
        /// </summary>
        public static IEventCondition getEventCondition(string name)
        {
            // A null name throws NullReferenceException here, before any branch is tried. The hash
            // is computed once and reused for the branch tests and as the dictionary key.
            int nameHash = name.GetHashCode();
            IEventCondition iCon;

            // The branches are tested in order and the first equal hash wins, so exactly one
            // branch runs per call. To add a condition, declare a new hash field and copy one of
            // these branches with the new class.
            if (eventconditionfactorydamagedStringHashCode == nameHash) {
                // Resetting iCon to null is what lets the check below tell "created just now"
                // apart from "already cached", because only the creation step makes it non-null.
                iCon = null;
                
                // Dictionary.Add throws ArgumentException when the key already exists. This check
                // keeps repeated lookups of the same name from adding twice and ensures the
                // construction happens only once.
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionDamaged();
                    eventConditionsList.Add(nameHash, iCon);
                }

                // A non-null iCon here can only come from the creation step above, so the first
                // request returns the new object without a second dictionary lookup.
                if (iCon != null)
                    return iCon;

                // This is reached on every call after the first for this name. TryGetValue writes
                // the stored object into iCon, and because the key was just seen present, that
                // object is the one created on the first call.
                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorycollidedwithgroupStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionCollidedWithGroup();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorycollidedwithsolidStringHashCode == nameHash) {
                iCon = null;

                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionCollidedWithSolid();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorytimerStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    // The Timer condition reads Data1Int as a 1-based timer id and subtracts one:
                    // a value of 2 checks TimerRunning[1]. A value of 0 becomes -1, which fails
                    // the range test, so the condition reports false. In range, it reports true
                    // whenever that timer's running flag is false.
                    iCon = new EventConditionTimer();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryanimationendStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionAnimationEnd();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryoncreationStringHashCode == nameHash) {
                iCon = null;

                if (!eventConditionsList.ContainsKey(nameHash)) {
                    // This is the object shared by every event that uses "On Creation", so any
                    // per-object result must travel through the arguments of hasEventOccurred, not
                    // through fields of this object.
                    iCon = new EventConditionCreated();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryondataregisteratvalueStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionDataRegAtValue();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorydestroyedStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionDestroyed();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryfiringprimaryStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    // A single EventConditionFiringPrimary serves every object. After it has fired
                    // once for an event whose definition is SingleShot, EventProcessed on that
                    // event instance makes it return false from then on, even while isFiringA
                    // stays set. Without SingleShot, it keeps returning true on each check while
                    // the flag is set.
                    iCon = new EventConditionFiringPrimary();
                    eventConditionsList.Add(nameHash, iCon);
                }
                
                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryfiringsecondaryrocketStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionFiringSecondaryRocket();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryfiringsecondarylaserStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionFiringSecondaryLaser();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryfiringsecondaryzombiemineStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionFiringSecondaryZombieMine();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryispausedStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsPaused();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryskipdialogStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionSkipDialog();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorynavigateselectedStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionNavigateSelected();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorynavigateupStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionNavigateUp();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorynavigatedownStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionNavigateDown();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorynavigateleftStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionNavigateLeft();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }
            
            else if (eventconditionfactorynavigaterightStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionNavigateRight();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }
            
            else if (eventconditionfactorynavigatepauseStringHashCode == nameHash) {
                iCon = null;

                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionNavigatePause();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorylevelcompleteStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionLevelComplete();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorygameoverStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionGameOver();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorygamecompleteStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionGameComplete();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorygamemodeStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionGameMode();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorydistancelessthanStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionDistanceLessThan();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorydistancegreaterthanStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionDistanceGreaterThan();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }
            
            else if (eventconditionfactoryangletoobjectStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionAngleToObject();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactorybogusStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionBogus();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryislevelglobalsetStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsLevelGlobalSet();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryislevelglobalclearStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsLevelGlobalClear();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryisgameglobalsetStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsGameGlobalSet();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryisgameglobalclearStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsGameGlobalClear();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryisgameglobalgreaterthanStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsGameGlobalGreaterThan();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryisgamegloballessthanStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsGameGlobalLessThan();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryisleveltimerworseStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    // The branch builds EventConditionIsLevelTimeWorse from the key
                    // "IsLevelTimerWorse"; this difference in spelling is expected and should not
                    // be "corrected" in only one place.
                    iCon = new EventConditionIsLevelTimeWorse();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryisgameglobalequaltoStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    iCon = new EventConditionIsGameGlobalEqualTo();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            else if (eventconditionfactoryontouchdownStringHashCode == nameHash) {
                iCon = null;
                
                if (!eventConditionsList.ContainsKey(nameHash)) {
                    // This is the last recognised name, so a hash that has failed every earlier
                    // comparison and this one falls through to the null return below.
                    iCon = new EventConditionOnTouchDown();
                    eventConditionsList.Add(nameHash, iCon);
                }

                if (iCon != null)
                    return iCon;

                eventConditionsList.TryGetValue(nameHash, out iCon);

                return iCon;
            }

            // No branch matched, so nothing is created or cached. Callers must treat a null result
            // as an unknown condition name, for example a misspelled or differently spaced name in
            // a room file.
            return null;
        }
    }
}
