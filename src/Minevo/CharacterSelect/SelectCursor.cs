/*
 * Keeps a child Text showing PlayerData.GetCharacter for the current character id, and updates it
 * on each id change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Minevo.CharacterSelect
{
	public class SelectCursor : MonoBehaviour
	{
		Text			countText;

		void Start()
		{
			countText = GetComponentInChildren<Text>();

			PlayerData.AddActionOnPlayerDataReaction( PlayerDataType.CharacterID, OnCharacterIDReaction, gameObject );

			// Fills the text once here, so it is set before any id change arrives.
			OnCharacterIDReaction( PlayerData.GetValue(PlayerDataType.CharacterID) );
		}

		void OnCharacterIDReaction( int id )
		{
			countText.text = PlayerData.GetCharacter(id).ToString();
		}
	}
}
