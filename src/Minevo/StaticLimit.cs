/*
 * Holds the upper limits for score, items, characters and play count, read once from the
 * Xml/ValueLimit resource when the class is first used. Each limit is the value attribute of the
 * first element with its tag name.
 */
using System.Xml;

namespace Minevo
{
    public static class StaticLimit
    {
        private static readonly string xmlFilePath = "Xml/ValueLimit";
        // プレイヤーの情報
        public static int score;
        public static int item;
        public static int character;
        public static int playCount;

        // 内部クラス
        private class StaticLimitLoader
        {
            // コンストラクタ
            public StaticLimitLoader()
            {

            }
            public static void LoadXml(string path)
            {
                var doc = XmlParser.Parse(path);
                var elements = doc.GetElementsByTagName("ScoreLimit");
                // A missing tag or attribute, or a non-integer value, throws here. The error then
                // shows as a TypeInitializationException on the first use of StaticLimit.
                score = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("ItemLimit");
                item = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("CharacterLimit");
                character = int.Parse(elements[0].Attributes["value"].Value);

                elements = doc.GetElementsByTagName("PlayCountLimit");
                playCount = int.Parse(elements[0].Attributes["value"].Value);
            }
        }

        /// <summary>
        /// Runs before any static field is read, so callers such as PlayerData.SetScore see loaded
        /// limits.
        /// </summary>
        static StaticLimit()
        {
            StaticLimitLoader.LoadXml(xmlFilePath);
        }
    }
}
