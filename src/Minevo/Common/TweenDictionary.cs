using System.Collections.Generic;
using DG.Tweening;

namespace Minevo.Common {
	/// <summary>
	/// Running tweens by name, so their owner can kill one of them, or all on a reset.
	/// </summary>
	public class TweenDictionary {

		#region Variables
		Dictionary<string, Tween> tweens = new Dictionary<string, Tween>();
		#endregion

		#region Method
		/// <summary>
		/// A tween already under that name is killed and replaced.
		/// </summary>
		public void Add(string name, Tween tween) {
			KillAndRemove(name);
			tweens.Add(name, tween);
		}

		public void KillAndRemove(string name) {
			Tween tween;
			if(!tweens.TryGetValue(name, out tween)) return;

			tween.Kill();
			tweens.Remove(name);
		}

		public void KillAndRemoveAll() {
			foreach(var tween in tweens.Values) {
				tween.Kill();
			}
			tweens.Clear();
		}
		#endregion

	}
}
