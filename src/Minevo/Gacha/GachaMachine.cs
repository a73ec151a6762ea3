/*
 * Holds the outcome of a draw. On StartGacha it spends StaticSetting.gachaCost items and picks a
 * character id with Random.Range(0, characterTypeCount), whose upper bound is exclusive. It then
 * adds that character and sets isNew when the player's count for it is 1. Other components read
 * gachaResult and isNew; closing the result or the gacha resets them to -1 and false.
 */
using UnityEngine;

namespace Minevo.Gacha
{
	public class GachaMachine : MonoBehaviour
	{
		public bool isNew;
		public int gachaResult = -1;

		void Start()
		{
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.StartGacha, DrawGacha, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGachaResult, Reset, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, Reset, gameObject );
		}

		void DrawGacha()
		{
			Reset();

			PlayerData.AddItemCount( -StaticSetting.gachaCost );

			gachaResult = Random.Range( 0, StaticSetting.characterTypeCount );

			PlayerData.AddCharacter( gachaResult );

			if( PlayerData.GetCharacter(gachaResult) == 1 ) isNew = true;
		}

		void Reset()
		{
			gachaResult = -1;
			isNew = false;
		}
	}
}
