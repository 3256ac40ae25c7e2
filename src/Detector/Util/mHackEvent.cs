/*
 * Broadcasts detected-hack payloads to listeners through a process-wide singleton, which static
 * helpers reach. Listeners can be objects attached to the inherited observer list, which must
 * implement IHackEvent, or delegates subscribed to eHackObserver. notify reaches both kinds, while
 * sendHackObserver reaches only the delegates. Both add the current detection level to the payload
 * first.
 */
using UnityEngine;
using UnityEngine.Networking;
using dorneRen.Detector.Type;
using dorneRen.Detector.Common;

namespace dorneRen.Detector.Util
{
    /// <summary> 
    /// 해킹이 발생되는 것에 대해 Event로 알려줌.
    /// </summary>
    public class mHackEvent: mSubject
    {
        public const string KEY_MESSAGE = "message";
        /// <summary>
        /// Both senders store the detection level under this key as the enum member's name, e.g.
        /// "LEVEL_2".
        /// </summary>
        public const string KEY_LEVEL = "level";
        public delegate void onHackObserver(esHashtable data);
        public event onHackObserver eHackObserver = null;
        
        public static mHackEvent getInstance()
        {
            return mSingleton<mHackEvent>.getInstance();
        }

        public static bool attachObserver(object observer)
        {
            return getInstance().attach(observer, false);
        }
        
        public static bool detachObserver(object observer)
        {
            return getInstance().detach(observer);
        }
        
        // 해킹 이벤트 옵저버가 등록되 있으면 이벤트 처리까지 진행 함.
        public static void sendHackObserver(esHashtable data)
        {
            // The level is added only when a delegate is subscribed; with none, data is left
            // untouched and nothing is raised.
            if( getInstance().eHackObserver != null )
            {
                data.add(KEY_LEVEL, mUtils.getDetectLevel().ToString());
                getInstance().eHackObserver( data );
            }
        }
              
        /// <summary>
        /// Notify the specified data.
        /// </summary>
        /// <param name="data"> 내부 패키지 이름은 반드시 포함 해야 함. </param>
        public bool notify(esHashtable data)
        {
            // A null payload delivers nothing and returns false; any other payload returns true.
            if (data == null)
                return false;

            data.add(KEY_LEVEL, mUtils.getDetectLevel().ToString());

            for (int i = 0; i < observers.Count; ++i)
            {
                // The cast throws InvalidCastException for any attached object that does not
                // implement IHackEvent, which stops delivery to the observers after it.
                IHackEvent observer = (IHackEvent)observers[i];
                if (observer != null)
                {
                    observer.onAttackHacking(data);
                }
            }

            if( eHackObserver != null )
            {
                eHackObserver(data);
            }

            return true;
        }
    }
}
