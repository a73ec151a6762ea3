/*
 * Counter label for the player's item count. The first reported count is set directly and later
 * counts go through SetTargetValue. Each ApplyText after that first change plays a counting sound
 * while sound is on.
 */
using UnityEngine;
using Minevo.Label;

namespace Minevo.Gacha
{
	public class GachaFireLabel : CountableText
	{
		bool isSoundActive;
		bool isFirstChange = true;

		void Start()
		{
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.ShowGacha, ToggleSound, gameObject );
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent( EventList.CloseGacha, ToggleSound, gameObject );

			PlayerData.AddActionOnPlayerDataReaction( PlayerDataType.ItemCount, OnChangeItemCount, gameObject );
		}

		void ToggleSound()
		{
			// Show and close each flip the flag, so sound is on only between a show and the close
			// that follows it.
			isSoundActive = !isSoundActive;
		}

		void OnChangeItemCount(int nextItemCount)
		{
			if( isFirstChange )
			{
				SetValue( nextItemCount );
				isFirstChange = false;
			}
			else
			{
				SetTargetValue(nextItemCount );
			}
		}

		protected override void ApplyText ()
		{
			base.ApplyText ();

			if((!isFirstChange) && isSoundActive) SingletonMonoBehaviour<SEManager>.Instance.PlayOneShot(SE.ValueCount);
		}
	}
}
