/*
 * Empty hooks for a state component; CanChangeNext permits every move, so subclasses override only
 * the hooks they need.
 */
using UnityEngine;

namespace Minevo.Common {
	public abstract class StateBase : MonoBehaviour {
		public virtual void OnEnter(int prev) {

		}

		public virtual void OnUpdate() {

		}

		public virtual void Pause() {

		}

		public virtual void Resume() {

		}

		public virtual bool CanChangeNext(int next) {
			return true;
		}

		public virtual void OnExit(int next) {

		}
	}
}
