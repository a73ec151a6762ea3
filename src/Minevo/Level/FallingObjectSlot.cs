/*
 * Fills one slot of a falling table with an object and refills it whenever the parent table emits
 * tablePositionReset. Draw picks a kind, then instantiates its prefab under a randomly chosen
 * socket or, for Fire, hands the slot to that side's fire launcher. The ready flags on
 * RainbowRingEvent and the launchers are cleared when used, so each ready state yields only one
 * slot's object.
 */
using UnityEngine;
using UniRx;
using Minevo.Character;

namespace Minevo.Level {
	public class FallingObjectSlot : MonoBehaviour
	{
		TableManager tableManager;
		FallingObjectTable parentTable;
		public Horizontal side;
		[SerializeField]
		GameObject socket_R;
		[SerializeField]
		GameObject socket_L;

		public SocketObjectIndex target;
		public GameObject socketChild;

		/// <summary>
		/// Draw depends on tableManager to place a prefab, so it only works once this has run.
		/// </summary>
		void Start () {
			tableManager = GetComponentInParent<TableManager> ();
			parentTable = GetComponentInParent<FallingObjectTable> ();
			parentTable.tablePositionReset.Subscribe (_ => OnTablePositionReset ()).AddTo (gameObject);
		}

		void OnTablePositionReset () {
			if (socketChild != null) {
				if (socketChild.GetComponent<RainbowRing> () != null) SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent (EventList.ExtinctRainbowRing);
				Destroy (socketChild);
				// Destroy takes effect at end of frame, so clearing the reference here is what
				// lets the Draw call below refill the slot at once.
				socketChild = null;
			}
			Draw ();
		}

		public void Draw () {
			if (socketChild != null) return;
			target = DrawSocketObjectIndex ();
			// Fire is not placed here; socketChild stays null until ReceiveFire stores the fire.
			if (target == SocketObjectIndex.Fire) { (side == Horizontal.Right ? SingletonMonoBehaviour<WorldData>.Instance.fireLauncher_R : SingletonMonoBehaviour<WorldData>.Instance.fireLauncher_L).GiveFireTo (this); return; }
			if (target != SocketObjectIndex.Empty) {
				socketChild = Instantiate (tableManager.GetSocketObjectPrefab (target), WhichSocket ().transform);
				socketChild.transform.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// Priority is a ready rainbow ring, then this side's fire, and otherwise a rain drop.
		/// </summary>
		SocketObjectIndex DrawSocketObjectIndex () {
			if (SingletonMonoBehaviour<RainbowRingEvent>.Instance.isReady) {
				SingletonMonoBehaviour<RainbowRingEvent>.Instance.isReady = false;
				return SocketObjectIndex.RainbowRing;
			}
			// The int Range excludes its upper bound and yields 0 to 98, so fire wins 60 out of 99
			// draws.
			if (side == Horizontal.Right && SingletonMonoBehaviour<WorldData>.Instance.fireLauncher_R.isReady && Random.Range (0, 99) < 60) {
				SingletonMonoBehaviour<WorldData>.Instance.fireLauncher_R.isReady = false;
				return SocketObjectIndex.Fire;
			}
			if (side == Horizontal.Left && SingletonMonoBehaviour<WorldData>.Instance.fireLauncher_L.isReady && Random.Range (0, 99) < 60) {
				SingletonMonoBehaviour<WorldData>.Instance.fireLauncher_L.isReady = false;
				return SocketObjectIndex.Fire;
			}
			return SocketObjectIndex.RainDrop;
		}

		GameObject WhichSocket () {
			// Yields 0 or 1, giving an even split between the two sockets.
			bool isR = Random.Range (0, 2) == 0;
			if (isR) return socket_R;
			else return socket_L;
		}

		public void ReceiveFire (Fire fire) {
			socketChild = fire.gameObject;
			var socket = WhichSocket ().transform;
			fire.transform.parent = socket;
			fire.transform.position = socket.position;
			fire.state.ChangeState ((int)FireState.Index.Fall, false);
		}
	}
}
