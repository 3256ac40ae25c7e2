/*
 * Base class with empty overridable hooks; mSingleton calls initInstance after creating an
 * instance.
 */
using UnityEngine;

namespace dorneRen.Detector.Common
{
    public class mObject
    {
        public virtual void initInstance() { }
        public virtual void exitInstance() { }
    }
}
