/*
 * Serves character names, sprites and skin names from lists that are filled in the Inspector and
 * read by position. Skin names come in two forms: by a skin enum cast to an int, or by side and
 * character number. A few character numbers get their own pair of colors, and every other number
 * gets red on the right and yellow on the left. The body, wood and fire lists therefore need an
 * entry at each enum value's position. An index outside a list throws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テクスチャ・サウンドなどのリソース管理クラスです。
/// § リソース  
/// Sprite（取得して反映させるのはワールドデータ？） 
/// ・キャラクター全身（キャラクターのindex番号）   
/// ・キャラクター顔（キャラクターのindex番号）   
/// ・薪（炎のindex番号）   
/// ・種火（炎のindex番号）
/// </summary>

namespace Minevo
{
    /// <summary>
    /// The lists are only read here and nothing in this class changes them at run time.
    /// </summary>
    public class ResourceManager : SingletonMonoBehaviour<ResourceManager>
    {
        #region キャラクター

        // キャラクター テクスチャ
        [Header("キャラクター")]
        [Header("キャラクター名")]
        [SerializeField] List<string> nameList = new List<string>();

        [Header("キャラクタースキン名")]
        [SerializeField] List<string> bodySkinNameList = new List<string>();

        // 全身のテクスチャ
        [Header("スプライト 全身")]
        [SerializeField] List<Sprite> rightSpriteList = new List<Sprite>();
        [SerializeField] List<Sprite> leftSpriteList = new List<Sprite>();

        // 顔のテクスチャ
        [Header("スプライト 顔")]
        [SerializeField] List<Sprite> rightFaceSpriteList = new List<Sprite>();
        [SerializeField] List<Sprite> leftFaceSpriteList = new List<Sprite>();
        [SerializeField] List<Sprite> rainbowFaceSpriteList = new List<Sprite>();

        #endregion

        #region 炎

        // 炎の種類
        [Header("薪")]
        [Header("スキン名")]
        [SerializeField] List<string> woodSkinNameList = new List<string>();

        [Header("種火")]
        [Header("スキン名")]
        [SerializeField] List<string> fireSkinNameList = new List<string>();

        #endregion

        #region キャラクター関連処理

        public string GetName(int index)
        {
            // The index is used as it is, so it must fall inside nameList; the same holds for
            // every list lookup in this class.
            return nameList[index];
        }

        // キャラクターの体のスキン名を返す
        public string GetBodySkinName(BodySkin skinType)
        {
            // The enum value is the list position, so bodySkinNameList must follow the BodySkin
            // order.
            return bodySkinNameList[(int)skinType];
        }

        //プレイヤーIDからスキン名を返す
        public string GetBodySkinName(Horizontal side, int index)
        {
            // ウィング
            if (index == 7)
            {
                // Only Right is tested, so any other side value takes the left color in every
                // branch of this method.
                if (side == Horizontal.Right) return bodySkinNameList[(int)BodySkin.Black];
                else return bodySkinNameList[(int)BodySkin.Orange];
            }
            // ウィングサイバー
            if (index == 16)
            {
                // Example: character 16 on the left resolves to the Pink entry of
                // bodySkinNameList.
                if (side == Horizontal.Right) return bodySkinNameList[(int)BodySkin.Black];
                else return bodySkinNameList[(int)BodySkin.Pink];
            }

            // ホワ
            if (index == 17)
            {
                // Character 17's left body skin is MossYellow, while its wood and fire skins use
                // Yellow on that side.
                if (side == Horizontal.Right) return bodySkinNameList[(int)BodySkin.Orange];
                else return bodySkinNameList[(int)BodySkin.MossYellow];
            }

            // カレン
            if (index == 18)
            {
                // Character 18 swaps character 7's colors, with orange on the right and black on
                // the left.
                if (side == Horizontal.Right) return bodySkinNameList[(int)BodySkin.Orange];
                else return bodySkinNameList[(int)BodySkin.Black];
            }

            // ニベスワ
            if (index == 19)
            {
                // The checks run in order and each one returns, so a character number matches at
                // most one branch; unlisted numbers such as 0 fall through to red and yellow.
                if (side == Horizontal.Right) return bodySkinNameList[(int)BodySkin.Pink];
                else return bodySkinNameList[(int)BodySkin.MossYellow];
            }

            // それ以外
            if (side == Horizontal.Right) return bodySkinNameList[(int)BodySkin.Red];
            else return bodySkinNameList[(int)BodySkin.Yellow];
        }

        // キャラクターの全身画像を返す
        public Sprite GetSprite(Horizontal side, int index)
        {
            // 右か左か
            if (side == Horizontal.Right)
            {
                // The right and left sprites are separate lists, so both need an entry for each
                // character index.
                return rightSpriteList[index];
            }
            else
            {
                return leftSpriteList[index];
            }
        }

        // キャラクターの顔の画像を返す
        public Sprite GetFaceSprite(Horizontal side, int index)
        {
            // 右か左か
            if (side == Horizontal.Right)
            {
                // Any side other than Right reads the left face list.
                return rightFaceSpriteList[index];
            }
            else
            {
                return leftFaceSpriteList[index];
            }
        }

        // キャラクターの虹の顔を返す
        public Sprite GetRainbowFaceSprite(int index)
        {
            // Rainbow faces are a single list shared by both sides.
            return rainbowFaceSpriteList[index];
        }

        #endregion

        #region 炎に関する処理

        // プレイヤーIDから薪のスキン名を返す
        public string GetWoodSkinName(Horizontal side, int characterID)
        {
            // ウィング
            if (characterID == 7)
            {
                // Uses the same character numbers as the body lookup, but with WoodSkin values
                // giving positions in woodSkinNameList.
                if (side == Horizontal.Right) return woodSkinNameList[(int)WoodSkin.Black];
                else return woodSkinNameList[(int)WoodSkin.Orange];
            }
            // ウィングサイバー
            if (characterID == 16)
            {
                if (side == Horizontal.Right) return woodSkinNameList[(int)WoodSkin.Black];
                else return woodSkinNameList[(int)WoodSkin.Pink];
            }

            // ホワ
            if (characterID == 17)
            {
                // Character 17 uses Yellow on the left here, where the body lookup uses
                // MossYellow.
                if (side == Horizontal.Right) return woodSkinNameList[(int)WoodSkin.Orange];
                else return woodSkinNameList[(int)WoodSkin.Yellow];
            }

            // カレン
            if (characterID == 18)
            {
                if (side == Horizontal.Right) return woodSkinNameList[(int)WoodSkin.Orange];
                else return woodSkinNameList[(int)WoodSkin.Black];
            }

            // ニベスワ
            if (characterID == 19)
            {
                if (side == Horizontal.Right) return woodSkinNameList[(int)WoodSkin.Pink];
                else return woodSkinNameList[(int)WoodSkin.Yellow];
            }

            // それ以外
            if (side == Horizontal.Right) return woodSkinNameList[(int)WoodSkin.Red];
            else return woodSkinNameList[(int)WoodSkin.Yellow];
        }

        // 薪の炎のスキン名を返す
        public string GetWoodSkinName(WoodSkin woodSkin)
        {
            // The same position rule as the body skin applies, so woodSkinNameList must follow the
            // WoodSkin order.
            return woodSkinNameList[(int)woodSkin];
        }

        // 種火の炎のスキン名を返す
        public string GetFireSkinName(FireSkin skinType)
        {
            // fireSkinNameList must likewise follow the FireSkin order.
            return fireSkinNameList[(int)skinType];
        }

        // プレイヤーIDから種火のスキン名を返す
        public string GetFireSkinName(Horizontal side, int characterID)
        {
            // ウィング
            if (characterID == 7)
            {
                // Each character number gets the same color pair as in the wood lookup, so a
                // side's wood and fire colors always agree.
                if (side == Horizontal.Right) return fireSkinNameList[(int)FireSkin.Black];
                else return fireSkinNameList[(int)FireSkin.Orange];
            }
            // ウィングサイバー
            if (characterID == 16)
            {
                if (side == Horizontal.Right) return fireSkinNameList[(int)FireSkin.Black];
                else return fireSkinNameList[(int)FireSkin.Pink];
            }

            // ホワ
            if (characterID == 17)
            {
                if (side == Horizontal.Right) return fireSkinNameList[(int)FireSkin.Orange];
                else return fireSkinNameList[(int)FireSkin.Yellow];
            }

            // カレン
            if (characterID == 18)
            {
                if (side == Horizontal.Right) return fireSkinNameList[(int)FireSkin.Orange];
                else return fireSkinNameList[(int)FireSkin.Black];
            }

            // ニベスワ
            if (characterID == 19)
            {
                if (side == Horizontal.Right) return fireSkinNameList[(int)FireSkin.Pink];
                else return fireSkinNameList[(int)FireSkin.Yellow];
            }

            // それ以外
            if (side == Horizontal.Right) return fireSkinNameList[(int)FireSkin.Red];
            else return fireSkinNameList[(int)FireSkin.Yellow];
        }
        #endregion
    }
}
