/*
 * Holds game tuning values, namely the item cap, gacha cost, per-character stock cap, background
 * change score, and Tapjoy timing and reward. These are loaded from the Xml/Setting resource on
 * the first use of the class. Fields that have initialisers keep their values from code, because
 * the loader does not assign them.
 */
using System.Xml;
using UnityEngine;

namespace Minevo
{
    public static class StaticSetting
    {
        private static readonly string xmlFilePath = "Xml/Setting";

        /// <summary>
        /// Fixed in code and not loaded from XML.
        /// </summary>
        public static int addItemValue = 1;

        public static int itemMaxLimit;
        public static int gachaCost;
        public static int characterMaxLimit;
        public static int changeBackGroundScore;
        public static int tapjoyTiming;
        public static int tapjoyReward;
        /// <summary>
        /// Sizes PlayerData's character list and bounds every CharacterList&lt;i&gt; key loop in
        /// SaveManager. Changing it changes which saved keys are read and written.
        /// </summary>
        public static int characterTypeCount = 20;          // 見つかるキャラクターの種類

        public static float commonFadeDuration = 0.25f;     // 共通、フェードにかかる時間

        /// <summary>
        /// Static field initialisers run before this constructor, so characterTypeCount and the
        /// other initialised fields are already set while the XML loads.
        /// </summary>
        static StaticSetting()
        {
            StaticSettingLoader.LoadXml(xmlFilePath);
        }
        // 内部クラス
        private class StaticSettingLoader
        {
            // コンストラクタ
            public StaticSettingLoader()
            {

            }
            public static void LoadXml(string path)
            {
                var doc = XmlParser.Parse(path);
                var elements = doc.GetElementsByTagName("ItemMaxLimit");
                // Each value is the value attribute of the first matching element. A missing
                // element or a non-integer value throws and leaves the class unusable.
                itemMaxLimit = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("GachaCost");
                gachaCost = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("CharacterMaxLimit");
                characterMaxLimit = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("ChangeBackGroundScore");
                changeBackGroundScore = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("TapjoyTiming");
                tapjoyTiming = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("TapjoyReward");
                tapjoyReward = int.Parse(elements[0].Attributes["value"].Value);
            }
        }
    }
}
