/*
 * Scrolls the table downward by speed local units each frame while isActive is set; StartPlay and
 * Resume set it, and Pause, Miss and Reset clear it. Slots subscribe to tablePositionReset.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;

namespace Minevo.Level {
	public class FallingObjectTable : MonoBehaviour
	{
		public Subject<Unit> tablePositionReset = new Subject<Unit> ();
		bool isActive;
		public float speed;
		Transform myOffset;


		void Start () {
			myOffset = GetComponent<Transform> ();

			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.StartPlay, Activate, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.Pause, Deactivate, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.Resume, Activate, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.Miss, Deactivate, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.Reset, OnEventReset, gameObject);
			// Movement is per frame and not scaled by time: speed 0.05 at 60 frames per second
			// moves 3 units per second.
			this.UpdateAsObservable ().Where (_ => isActive).Subscribe (_ => OnRxUpdate ());
		}

		void OnRxUpdate () {
			Vector3 pos = myOffset.localPosition;
			pos.y -= speed;
			myOffset.localPosition = pos;
		}

		void Activate () {
			isActive = true;
		}
		void Deactivate () {
			isActive = false;
		}

		void OnEventReset () {
			isActive = false;
		}
	}
}
