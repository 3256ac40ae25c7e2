/*
 * Counts down a time in Update while running, then stops and calls the method named in its
 * esDelegate, passing itself. startTimer arms the timer and stopTimer halts it without clearing
 * the remaining time.
 */
using UnityEngine;

namespace dorneRen
{
	public class esTimer : MonoBehaviour
	{
		public bool elapsed
		{
			set{ _elapsed = value; }
			get{ return _elapsed; }
		}
		private bool _elapsed = false;

		public float timeRemain
		{
			set{ _timeRemain = value; }
			get{ return _timeRemain; }
		}
		[SerializeField]
		private float _timeRemain;

		[SerializeField]
        private esDelegate _delegator = new esDelegate();
        public esDelegate delegator
        {
            get { return _delegator; }
        }

        void Update ()
        {
			if (false == _elapsed){
	            return;
			}
			
			// Example: startTimer(1.5f) at a steady 60 frames per second fires after about 90
			// frames. Any overshoot below zero stays in timeRemain.
			_timeRemain -= Time.deltaTime;

	        if (_timeRemain <= 0){
				onTimerEvent();
			}
        }

		private void onTimerEvent()
		{
			// Cleared before the callback runs, so the timer fires once, and the callback may call
			// startTimer to arm it again.
			_elapsed = false;

			onTimer onTimer = _delegator.createDelegate<onTimer>();
			if (null != onTimer){
				onTimer(this);
			}
		}

		public bool startTimer(float time)
		{
			if (time <= 0){
				return false;
			}
			
			this._timeRemain = time;
			_elapsed = true;

			return true;
		}

		public void stopTimer()
		{
			_elapsed = false;
		}

		public void destroyTimer()
		{
			// Destroys only this component; its GameObject stays.
			Destroy(this);
		}

		public delegate void onTimer(esTimer timer);

        public void createMethodParameters()
        {
            _delegator.createMethodParamType();
            _delegator.addMethodParamType(typeof(esTimer));
        }
	}
}
