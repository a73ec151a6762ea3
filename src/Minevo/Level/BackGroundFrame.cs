/*
 * On iPad models, a frame image follows the background group and cross-fades to that group's
 * sprite, ignoring repeats of the current group. spriteList is indexed by Group value.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UniRx;
using UnityEngine.UI;

namespace Minevo.Level
{
	public class BackGroundFrame : MonoBehaviour
	{
		int currentGroupID = -1;
		public BackGround controller;
		public List<Sprite> spriteList = new List<Sprite> ();
		Image image;
		Tween cloneFade;

		void Awake()
		{
			if (!SystemInfo.deviceModel.Contains ("iPad")) {
				Destroy (gameObject);
			}
		}

		void Start()
		{
			image = GetComponent<Image> ();
			controller.groupSubject
				.Where (group => 
					group != (BackGround.Group)currentGroupID
				)
				.Subscribe (group =>
					CrossFade (group)
				)
				.AddTo (gameObject);
		}

		public void CrossFade(BackGround.Group nextGroup)
		{
			currentGroupID = (int)nextGroup;
			// The clone keeps the old sprite and, as a child, draws over the updated original
			// while it fades out, revealing the new frame.
			var clone = Instantiate (image.gameObject, transform);
			image.sprite = spriteList [(int)nextGroup];

			var cloneImage = clone.GetComponent<Image> ();
			cloneFade = cloneImage.DOFade (0f, StaticSetting.commonFadeDuration * 2f);
			cloneFade.OnComplete (() => {
				Destroy(clone);
				cloneFade = null;
			});
			cloneFade.Play ();
		}
	}
}
