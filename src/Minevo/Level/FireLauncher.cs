/*
 * Spawns a fire under this object after a wait, then after a ready delay marks it ready, grows it
 * and turns the parent lantern on. A slot takes the fire through GiveFireTo, which flashes the
 * lantern and schedules the next fire. The pending wait is one stored enumerator: Pause and Miss
 * stop it, Resume restarts it, and Reset stops and discards it. StartPlay begins the cycle with a
 * three-second first wait.
 */
using UnityEngine;
using System.Collections;
using UniRx.Triggers;
using UniRx;
using Minevo.Character;

namespace Minevo.Level {
	public class FireLauncher : MonoBehaviour {
		private Lantern lantern;
		public GameObject firePrefab;
		public GameObject readyFire;

		public bool isReady = false;

		private IEnumerator delayedLaunch;
		
		private float firstLaunchWaitSeconds = 3f;
		private float launchIntervalSeconds = 1.5f;
		private float readyDuration = 1f;

		void Start () {
			lantern = GetComponentInParent<Lantern>();
			
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.StartPlay, OnStartPlay, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Pause, OnPause, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Resume, OnResume, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Miss, OnMiss, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);
		}

		private void OnStartPlay() {
			delayedLaunch = CreateDelayedLaunch(firstLaunchWaitSeconds);
			
			StartCoroutine(delayedLaunch);
		}

		private IEnumerator CreateDelayedLaunch(float waitSeconds) {
			// Counted in frames, so a stopped and restarted enumerator keeps the time still to wait.
			for(float waited = 0f; waited < waitSeconds; waited += Time.deltaTime) yield return null;
			readyFire = Instantiate (firePrefab, transform);
			readyFire.transform.localPosition = Vector3.zero;
			
			// The ready delay shrinks as the table speed rate grows: at rate 2 the 1-second delay
			// becomes 0.5 seconds.
			float readySeconds = readyDuration / SingletonMonoBehaviour<TableSpeedAdjustment>.Instance.rate;
			for(float waited = 0f; waited < readySeconds; waited += Time.deltaTime) yield return null;
			isReady = true;
			readyFire.GetComponent<Fire>().state.ChangeState((int)FireState.Index.Grow);
			lantern.state.ChangeState((int)LanternState.Index.TurnOn);
			// Clearing the field once the enumerator is done keeps Pause, Resume and Reset from
			// acting on a finished enumerator.
			delayedLaunch = null;
		}
		
		private void OnPause() {
			if(delayedLaunch != null) StopCoroutine(delayedLaunch);
		}
		
		private void OnResume() {
			// Restarts the same enumerator, which goes on with the rest of its wait.
			if(delayedLaunch != null) StartCoroutine(delayedLaunch);
		}
		
		private void OnMiss() {
			if(delayedLaunch != null) StopCoroutine(delayedLaunch);
		}
		
		private void OnReset() {
			isReady = false;
			if(delayedLaunch != null) {
				StopCoroutine(delayedLaunch);
				delayedLaunch = null;
			}
		}

		public void GiveFireTo(FallingObjectSlot slot) {
			slot.ReceiveFire(readyFire.GetComponent<Fire>());
			lantern.state.ChangeState((int)LanternState.Index.Flash);
			
			// The next wait also scales with the speed rate, so 1.5 s at rate 1.5 becomes 1 s.
			// readyFire still points at the handed-over fire until the next one is instantiated.
			delayedLaunch = CreateDelayedLaunch(launchIntervalSeconds / SingletonMonoBehaviour<TableSpeedAdjustment>.Instance.rate);
			StartCoroutine(delayedLaunch);
		}
	}
}
