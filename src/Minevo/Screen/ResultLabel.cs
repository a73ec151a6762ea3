/*
 * On the result event, the best score is set directly, while any other configured data type is
 * passed to CountableText as a target value. Reset sets the shown value to zero.
 */
using UnityEngine;
using Minevo.Label;

namespace Minevo.Screen {
	public class ResultLabel : CountableText {
		[SerializeField] private PlayerDataType displayType;
		
		void Start () {
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.DisplayResult, OnResult, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);
		}

		private void OnResult() {
			if(displayType == PlayerDataType.BestScore) {
				SetValue(PlayerData.GetValue(displayType));
			} else {
				SetTargetValue(PlayerData.GetValue(displayType));
			}
		}

		private void OnReset() {
			SetValue(0f);
		}
	}
}
