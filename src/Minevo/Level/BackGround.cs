/*
 * Picks a random background sprite, cross-fades it in and publishes the sprite's group through
 * groupSubject. RandomChange picks an index different from the last one. CrossFade adds a new
 * child renderer and fades the current one out. OnFadeComplete then destroys the old object and
 * makes the new renderer current. spriteList must follow MainTexture order up to MaxCount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UniRx;

namespace Minevo.Level
{
	public class BackGround : MonoBehaviour
	{
		public enum FrameTexture
		{
			Wood,
			Rock,
			Cave,
		}
		public enum MainTexture
		{
			Woods1,
			Woods2,
			Woods3,
			Forest,
			Cave,
			Rock,
			MaxCount,
			None,
		}
		public enum Group
		{
			Woods,
			Rock,
			Cave,
		}

		[SerializeField]List<Sprite> spriteList = new List<Sprite> ();
		public SpriteRenderer sRenderer;
		SpriteRenderer nextSRenderer;
		[NonSerialized]public Color darkColor = new Color (0.25f, 0.25f, 0.25f, 1f);
		int currentTextureID = -1;
		public Subject<Group> groupSubject = new Subject<Group>();

		void Start()
		{
			sRenderer = GetComponentInChildren<SpriteRenderer> ();
			sRenderer.color = darkColor;
			RandomChange ();
		}

		public void RandomChange()
		{
			int nextTextureID;
			do {
				// Integer Range excludes MaxCount, giving 0 to 5; it re-rolls while the pick
				// equals the last index, which starts at -1, so the first pick never repeats.
				nextTextureID = UnityEngine.Random.Range (0, (int)MainTexture.MaxCount);
			} while (nextTextureID == currentTextureID);
			currentTextureID = nextTextureID;
			CrossFade (nextTextureID);
			groupSubject.OnNext (GetGroup(nextTextureID));
		}

		void CrossFade(int nextTextureID)
		{
			CreateNextBackGroundObject (nextTextureID);
			sRenderer.DOFade (0f, StaticSetting.commonFadeDuration * 2f).OnComplete (() => OnFadeComplete()).Play ();
		}

		void CreateNextBackGroundObject(int nextID)
		{
			var obj = new GameObject ("Body");
			obj.transform.SetParent (transform);
			nextSRenderer = obj.AddComponent<SpriteRenderer> ();
			nextSRenderer.sprite = spriteList [nextID];
			nextSRenderer.color = new Color (0.45f, 0.45f, 0.45f, 1f);
			nextSRenderer.sortingLayerName = "BackGround";
			// Order 0 keeps the new sprite behind the outgoing renderer, which holds order 1 after
			// any earlier promotion.
			nextSRenderer.sortingOrder = 0;
		}

		void OnFadeComplete()
		{
			DestroyImmediate (sRenderer.gameObject);
			sRenderer = nextSRenderer;
			sRenderer.sortingOrder = 1;
		}

		Group GetGroup(int nextID)
		{
			// Cave and Rock have their own groups; Woods1 to Woods3 and Forest all map to Woods.
			if (nextID == (int)MainTexture.Cave) {
				return Group.Cave;
			} else if (nextID == (int)MainTexture.Rock) {
				return Group.Rock;
			}
			return Group.Woods;
		}
	}
}
