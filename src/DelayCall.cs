/*
 * Runs a callback with its parameter after a delay in seconds. Non-positive delays run at once;
 * otherwise a new GameObject carrying this component checks elapsed time each frame and fires once
 * the delay has passed. For example, a 2 s delay started at 5 s fires on the first frame at 7 s or
 * later.
 */
using UnityEngine;

public class DelayCall : MonoBehaviour {

		private float _startTime;
		private float _delay;

		private System.Action<object> _callback;
		private object _param;


		public static void  call(System.Action<object> callBack,float delay,object param=null){
				if(delay<=0){
						callBack(param);
						return;
				}
				GameObject go = new GameObject("DelayCall");
				DelayCall d = go.AddComponent<DelayCall>();
				d.addCall(callBack,delay,param);
		}


		public void addCall(System.Action<object> callBack,float delay,object param=null){
				_delay=delay;
				_startTime=Time.time;
				_callback=callBack;
				_param=param;
		}

		private void onComplete(){
			// Destroy waits until the frame ends, so the callback below still runs; clearing it
			// keeps it to one call.
			Destroy (gameObject);

			if(_callback!=null){
				_callback(_param);
				_callback=null;
				_param=null;
			}
		}
	
		// Update is called once per frame
		void Update () {
				if(Time.time-_startTime>=_delay){
						onComplete();
				}
		}
}
