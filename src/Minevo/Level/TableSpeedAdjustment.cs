/*
 * Sets the fall speed of every listed table from a stage number: speed is baseSpeed times rate,
 * and rate is 1 plus additionRate for each stage. The tuning values come from an XML resource that
 * Initialize reads. The stage goes up on a rainbow ring pickup and at each score that is a
 * multiple of upStageMultiple, goes down on a ring loss, and returns to zero on Reset. It is held
 * at -5 or above and is not raised once it equals stageMax. Each change is followed by Apply.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System.Xml;
using System.Globalization;

namespace Minevo.Level
{
    /// <summary>
    /// テーブルコントローラーのスピードを段階に応じて変更する。
    /// </summary>
    public class TableSpeedAdjustment : SingletonMonoBehaviour<TableSpeedAdjustment>
    {
        #region インスペクター定義変数

        [SerializeField] List<FallingObjectTable> tableList = new List<FallingObjectTable>();

        #endregion

        #region ファイルパス定数
        /// <summary>
        /// Resource path and tag names for the XML read in Initialize; the number for each tag is
        /// held in its value attribute.
        /// </summary>
        public readonly string speedStateXmlFilePath = "Xml/SpeedState";
        public readonly string baseSpeedTagName = "BaseSpeed";
        public readonly string multipleTagName = "UpStageScoreMultiple";
        public readonly string increaseTagName = "RateIncrease";
        public readonly string stageMaxTagName = "StageMax";
        #endregion

        #region プライベート変数

        /// <summary>
        /// Rate at stage 0; Apply adds additionRate for each stage on top of it.
        /// </summary>
        float baseRate = 1f;

        #endregion

        #region パブリック変数

        // 落下速度の倍率
        public float rate = 1f;
        // テーブルの段階
        public int stage = 0;

        // 基準となる速度
        float baseSpeed;
        // 段階を増加させるスコアの倍数
        int upStageMultiple;

        // 1回の増加で増える倍率
        float additionRate;

        // 最大値
        int stageMax;

        #endregion

        #region Overrideメソッド

        protected override void Initialize()
        {
            // Each value is read from the first element with its tag; a missing tag or value
            // attribute throws here.
            XmlDocument xmlDocument = XmlParser.Parse(speedStateXmlFilePath);

            // Parsed with the invariant number format, whatever the device's locale.
            baseSpeed = float.Parse(xmlDocument.GetElementsByTagName(baseSpeedTagName)[0].Attributes["value"].Value, CultureInfo.InvariantCulture);
            upStageMultiple = int.Parse(xmlDocument.GetElementsByTagName(multipleTagName)[0].Attributes["value"].Value);
            additionRate = float.Parse(xmlDocument.GetElementsByTagName(increaseTagName)[0].Attributes["value"].Value, CultureInfo.InvariantCulture);
            stageMax = int.Parse(xmlDocument.GetElementsByTagName(stageMaxTagName)[0].Attributes["value"].Value);
        }

        #endregion

        /// <summary>
        /// Apply runs here, after Initialize has loaded baseSpeed, so the tables start at the stage
        /// 0 speed.
        /// </summary>
        private void Start()
        {
            // イベントの購読
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.GetRainbowRing, OnGetRainbowRing, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.LostRainbowRing, OnLostRainbowRing, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.AddScore, OnAddScore, gameObject);
            SingletonMonoBehaviour<EventDispatcher>.Instance.AddActionOnEvent(EventList.Reset, OnReset, gameObject);
            
            // 速度を適用
            Apply();
        }

        void OnGetRainbowRing()
        {
            // 1段階速くする
            AddStage();

            // 適用
            Apply();
        }

        void OnLostRainbowRing()
        {
            // 1段階遅くする
            AddStage(-1);

            // 適用
            Apply();
        }

        /// <summary>
        /// Runs on every AddScore event and checks the current score; with a multiple of 10, the
        /// scores 10, 20 and 30 each raise one stage.
        /// </summary>
        void OnAddScore()
        {
            // 一定のスコアに到達するたびに速くする
            if (PlayerData.GetValue(PlayerDataType.Score) % upStageMultiple == 0)
            {
                // 1段階速くする
                AddStage();

                // 適用
                Apply();
            }
        }

        void OnReset()
        {
            // リセット
            stage = 0;
            // Apply below recomputes rate from stage 0 anyway, so this value only holds until that
            // call.
            rate = 1f;

            // 適用
            Apply();
        }

        // 段階の加減
        public void AddStage(int value = 1)
        {
            // 最大値の時は上げさせない
            if (stage == stageMax && value > 0) return;

            // 速度を加減する
            int inputStage = stage + value;

            // 最低段階で固定
            if (inputStage < -5) inputStage = -5;

            // 内部データに反映
            stage = inputStage;
        }

        // スピードを適用する
        public void Apply()
        {
            // Example: with additionRate 0.1, stage 3 gives a rate of 1.3 and the floor stage -5
            // gives 0.5; with baseSpeed 2 the table speeds are 2.6 and 1.0.
            rate = baseRate + (additionRate * stage);

            foreach (FallingObjectTable item in tableList)
            {
                // Every table in the list gets the same speed.
                item.speed = baseSpeed * rate;
            }
        }


    }
}
