/*
 * Drives the sibling BackGround from game events. It brightens the background on start, darkens it
 * on game over, and asks for a new random background on reset or at each multiple of
 * changeBackGroundScore.
 */
using UnityEngine;
using DG.Tweening;
using UniRx;

namespace Minevo.Level
{
	public class BackGroundEventListener : MonoBehaviour
	{
		BackGround controller;

		void Awake()
		{
			controller = GetComponent<BackGround> ();
		}

		void Start()
		{
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.StartPlay, OnStartPlay, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.GameOver, OnGameOver, gameObject);
			SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent (EventList.Reset, OnReset, gameObject);
			PlayerData.AddActionOnPlayerDataReaction (PlayerDataType.Score, OnScoreReaction, gameObject);
		}

		void OnStartPlay()
		{
			// This matches the 0.45 grey that BackGround gives newly created sprites, after a 1
			// second delay.
			var color = 0.45f;
			controller.sRenderer.DOColor (new Color (color, color, color, 1f), 1f).SetDelay (1f).Play();
		}

		void OnGameOver()
		{
			controller.sRenderer.DOColor (controller.darkColor, 1f).SetDelay (1f).Play ();
		}

		void OnReset()
		{
			controller.RandomChange ();
		}

		void OnScoreReaction(int score)
		{
			// Zero is a multiple of every divisor, so without this check a score of 0 would also
			// change the background; with a setting of 10, only 10, 20 and so on change it.
			if (score == 0) {
				return;
			}
			if (score % StaticSetting.changeBackGroundScore == 0) {
				controller.RandomChange ();
			}
		}
	}
}
