/*
 * Keeps an ordered list of observers with no duplicates. attach can put an observer at the front,
 * and detach removes it; both return false when nothing changed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace dorneRen.Detector.Common
{
    public class mSubject : mObject
    {
        private List<object> _observers = new List<object>();
        /// <summary>
        /// Returns the live list, so changes made through it skip the null and duplicate checks.
        /// </summary>
        public List<object> observers
        {
            get { return _observers; }
        }

        /// <summary>
        /// Duplicates are judged by Equals. With first set to true, the observer goes to index 0,
        /// ahead of all earlier ones.
        /// </summary>
        public bool attach(object observer, bool first)
        {
            if (observer == null) return false;

            if (_observers.Contains(observer)) return false;

            if (first)  _observers.Insert(0, observer);
            else _observers.Add(observer);

            return true;
        }

        public bool detach(object observer)
        {
            if (observer == null) return false;
            if (_observers.Contains(observer) == false) return false;

            _observers.Remove(observer);
            return true;
        }
    }
}
