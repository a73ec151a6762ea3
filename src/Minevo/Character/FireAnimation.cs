/*
 * Chooses the Spine skin of a fire from the saved character id and the side that Fire fixed in its
 * Awake. Awake finds the parent Fire and its SkeletonAnimation and fills the name lists. Start
 * then applies the skin. By the time any Start runs, every Awake has finished, so Fire.side is
 * already set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

namespace Minevo.Character
{
    public class FireAnimation : MonoBehaviour
    {
        [NonSerialized]
        public Fire controller;
        [NonSerialized]
        public SkeletonAnimation sAnim;

        [NonSerialized]
        public List<string> skinNameList = new List<string>();
        [NonSerialized]
        public List<string> animNameList = new List<string>();





        private void Awake()
        {
            controller = GetComponentInParent<Fire>();
            sAnim = controller.GetComponentInChildren<SkeletonAnimation>();

            InitializeNameList();
        }
        private void Start()
        {
            ApplySkin();
        }
        
        /// <summary>
        /// The skin names must stay in the order of FireSkinIndex, because GetSkinName casts those
        /// values to int and uses them as list indexes. The lists are filled in Awake so that
        /// ApplySkin in Start finds them ready.
        /// </summary>
        private void InitializeNameList()
        {
            skinNameList.Add("black");
            skinNameList.Add("orange");
            skinNameList.Add("pink");
            skinNameList.Add("red");
            skinNameList.Add("yellow");

            animNameList.Add("birth");
            animNameList.Add("fire");
        }

        /// <summary>
        /// Public, so the skin can be applied again later; it always re-reads the character id and
        /// the side.
        /// </summary>
        public void ApplySkin()
        {
            sAnim.skeleton.SetSkin(GetSkinName());
        }


        /// <summary>
        /// Each listed character id maps to one pair of skins, one for the right side and one for
        /// the left. Example: id 17 on the left gives yellow. Any other id falls back to red on the
        /// right and yellow on the left. FireRing.GetSprite repeats this same table, so a change
        /// here must be made there too.
        /// </summary>
        private string GetSkinName()
        {
            int id = PlayerData.GetValue(PlayerDataType.CharacterID);
            Horizontal side = controller.side;

            if(id == 7)
            {
                if(side == Horizontal.Right)
                {
                    return skinNameList[(int)FireSkinIndex.Black];
                }
                else
                {
                    return skinNameList[(int)FireSkinIndex.Orange];
                }
            }
            if (id == 16)
            {
                if (side == Horizontal.Right)
                {
                    return skinNameList[(int)FireSkinIndex.Black];
                }
                else
                {
                    return skinNameList[(int)FireSkinIndex.Pink];
                }
            }
            if (id == 17)
            {
                if (side == Horizontal.Right)
                {
                    return skinNameList[(int)FireSkinIndex.Orange];
                }
                else
                {
                    return skinNameList[(int)FireSkinIndex.Yellow];
                }
            }
            if (id == 18)
            {
                if (side == Horizontal.Right)
                {
                    return skinNameList[(int)FireSkinIndex.Orange];
                }
                else
                {
                    return skinNameList[(int)FireSkinIndex.Black];
                }
            }

            if (id == 19)
            {
                if (side == Horizontal.Right)
                {
                    return skinNameList[(int)FireSkinIndex.Pink];
                }
                else
                {
                    return skinNameList[(int)FireSkinIndex.Yellow];
                }
            }


            if(side == Horizontal.Right)
            {
                return skinNameList[(int)FireSkinIndex.Red];
            }
            else
            {
                return skinNameList[(int)FireSkinIndex.Yellow];
            }
        }
    }
}
