using UnityEngine;
using UnityEngine.EventSystems;

namespace Minevo.CharacterSelect
{
	/// <summary>
	/// One button per character on the select screen. Chooses that character when the player owns
	/// at least one.
	/// </summary>
	public class CharacterButton : global::Common.Button.Button_BaseRx
	{
		public int		characterID;

		void Awake()
		{
			pointerClick = true;
			ConstructPointerEvents();
		}

		protected override void OnPointerClick (PointerEventData data)
		{
			if( PlayerData.GetCharacter(characterID) > 0 )
			{
				SingletonMonoBehaviour<SEManager>.Instance.Play( SE.Button_Enter );
				PlayerData.ChangeCharacter( characterID );
			}
			else
			{
				SingletonMonoBehaviour<SEManager>.Instance.Play( SE.Button_Back );
			}
		}
	}
}
