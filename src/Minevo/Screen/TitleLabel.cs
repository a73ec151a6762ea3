/*
 * Shows the configured player data value as text and rewrites it whenever that value changes,
 * through the PlayerData reaction registered in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Minevo.Screen {
	public class TitleLabel : MonoBehaviour {
		[SerializeField] private PlayerDataType displayType;
		private Text valueText;
		
		void Start () {
			valueText = GetComponent<Text>();
			PlayerData.AddActionOnPlayerDataReaction(displayType, OnChange, gameObject);
		}

		private void OnChange(int nextValue) {
			valueText.text = nextValue.ToString();
		}
	}
}
