/*
 * Keeps the player's game values in memory as reactive integers that other code can subscribe to,
 * along with a stock count for each character. Each PlayerDataType value indexes one
 * IntReactiveProperty. Setters clamp against limits from StaticLimit and StaticSetting, and score
 * changes also raise the AddScore event. Character stock changes made by AddCharacter are written
 * to PlayerPrefs through SaveManager at once, while the other values persist only when SaveData
 * runs. LoadData restores both and is called at startup by RuntimeInitializer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using TapjoyUnity;
using UniRx;
using Minevo.SaveManagement;

namespace Minevo
{
    public static class PlayerData
    {
        /// <summary>
        /// One reactive value per PlayerDataType, filled by the static constructor and indexed by
        /// casting the enum to int.
        /// </summary>
        private static List<IntReactiveProperty> reactionList = new List<IntReactiveProperty>();
        /// <summary>
        /// Stock count per character ID, sized to StaticSetting.characterTypeCount; an ID outside 0
        /// to count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        private static List<int> characterList = new List<int>();
        // セーブしないデータはここに保持用
        public static int currentPlayedTimes = 0;
        /// <summary>
        /// ApplyBestScore sets this flag and Reset clears it.
        /// </summary>
        public static bool isNewRecord = false;

        /// <summary>
        /// Starts every value and every character stock at 0. Reading characterTypeCount here also
        /// runs StaticSetting's XML load before the list is sized.
        /// </summary>
        static PlayerData()
        {
            for (int i = 0; i < (int)PlayerDataType.MaxCount; i++)
            {
                reactionList.Add(new IntReactiveProperty(0));
            }
            for (int i = 0; i < StaticSetting.characterTypeCount; i++)
            {
                characterList.Add(0);
            }
        }
        /// <summary>
        /// PlayerDataの任意の値に値をセットする関数
        /// </summary>
        public static void SetValue(PlayerDataType type, int value)
        {
            // Unlike the specific setters, no limit is applied and no event is raised.
            // SaveManager.Load restores saved values through this method.
            reactionList[(int)type].Value = value;
        }
        /// <summary>
        /// PlayerDataの任意の値を取得する関数
        /// </summary>
        public static int GetValue(PlayerDataType type)
        {
            return reactionList[(int)type].Value;
        }
        /// <summary>
        /// PlayerData内の任意の番号のキャラクターが何個ストックされているか取得する関数
        /// </summary>
        public static int GetCharacter(int characterID)
        {
            return characterList[characterID];
        }

        /// <summary>
        /// 値の変更を受け取ったら任意のアクションを実行する
        /// </summary>
        public static void AddActionOnPlayerDataReaction(PlayerDataType type, Action<int> action, GameObject targetGameObject)
        {
            // A ReactiveProperty subscription receives the current value at once and then each
            // change. AddTo disposes the subscription when targetGameObject is destroyed.
            reactionList[(int)type].Subscribe(value =>
            {
                action.Invoke(value);
            }).AddTo(targetGameObject);
        }

        /// <summary>
        /// スコアをセットする関数、引数はセットする値
        /// </summary>
        public static void SetScore(int value)
        {
            int setValue = value;
            // Caps the score at StaticLimit.score. Unlike AddScore, a negative value is stored as
            // given.
            if (setValue > StaticLimit.score)
            {
                setValue = StaticLimit.score;
            }
            reactionList[(int)PlayerDataType.Score].Value = setValue;

            // The event is raised even when the clamped score equals the old one, while property
            // subscribers hear only of real changes.
            SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent(EventList.AddScore);
        }

        /// <summary>
        /// スコアに加算する関数、引数は加算する値
        /// </summary>
        public static void AddScore(int value)
        {
            // Example: with a limit of 999 and a score of 995, AddScore(10) gives 1005, which is
            // capped to 999. A negative value can lower the score, but not below 0.
            int addValue = reactionList[(int)PlayerDataType.Score].Value + value;
            if (addValue > StaticLimit.score)
            {
                addValue = StaticLimit.score;
            }
            if (addValue < 0)
            {
                addValue = 0;
            }
            reactionList[(int)PlayerDataType.Score].Value = addValue;

            SingletonMonoBehaviour<EventDispatcher>.Instance.CallEvent(EventList.AddScore);
        }
        /// <summary>
        /// ベストスコアに上書きする関数、引数は取得したスコア
        /// </summary>
        public static void SetBestScore(int value)
        {
            // Overwrites the best score with no limit check.
            reactionList[(int)PlayerDataType.BestScore].Value = value;
        }
        /// <summary>
        /// ベストスコアに加算する関数、引数は取得したスコア
        /// </summary>
        public static void AddBestScore(int value)
        {
            // Uses the same 0 to StaticLimit.score clamp as AddScore, but raises no event.
            int addValue = reactionList[(int)PlayerDataType.BestScore].Value + value;
            if (addValue > StaticLimit.score)
            {
                addValue = StaticLimit.score;
            }
            if (addValue < 0)
            {
                addValue = 0;
            }
            reactionList[(int)PlayerDataType.BestScore].Value = addValue;
        }
        /// <summary>
        /// 現在のスコアがベストスコアより上なら上書きする、引数はなし
        /// </summary>
        public static void ApplyBestScore()
        {
            var nowScore = reactionList[(int)PlayerDataType.Score].Value;
            var currentBestScore = reactionList[(int)PlayerDataType.BestScore].Value;
            // A strictly higher score is needed. A tie leaves the best score unchanged and
            // isNewRecord false.
            if (nowScore > currentBestScore)
            {
                reactionList[(int)PlayerDataType.BestScore].Value = nowScore;
                isNewRecord = true;
            }
        }
        /// <summary>
        /// アイテムの所持量をセットする関数、引数は値
        /// </summary>
        public static void SetItemCount(int value)
        {
            int setValue = value;
            // Only the upper bound is enforced here, so a negative value is stored as given.
            if (setValue > StaticSetting.itemMaxLimit)
            {
                setValue = StaticSetting.itemMaxLimit;
            }
            reactionList[(int)PlayerDataType.ItemCount].Value = setValue;
        }
        /// <summary>
        /// アイテムの所持量にスコアを加算する関数、引数はなし
        /// </summary>
        public static void AddItemCount()
        {
            // Converts the run's score into items without changing Score. Example: 40 items and a
            // score of 25 give 65, capped at itemMaxLimit.
            int calcValue = reactionList[(int)PlayerDataType.ItemCount].Value + reactionList[(int)PlayerDataType.Score].Value;
            if (calcValue > StaticSetting.itemMaxLimit)
            {
                calcValue = StaticSetting.itemMaxLimit;
            }
            reactionList[(int)PlayerDataType.ItemCount].Value = calcValue;
        }
        /// <summary>
        /// アイテムの所持量に加算する関数、引数は追加したい値
        /// </summary>
        public static void AddItemCount(int addValue)
        {
            // Clamps the result to the range 0 to itemMaxLimit.
            int calcValue = reactionList[(int)PlayerDataType.ItemCount].Value + addValue;
            if (calcValue > StaticSetting.itemMaxLimit)
            {
                calcValue = StaticSetting.itemMaxLimit;
            }
            if (calcValue < 0)
            {
                calcValue = 0;
            }
            reactionList[(int)PlayerDataType.ItemCount].Value = calcValue;
        }

        /// <summary>
        /// プレイ回数に加算する関数、引数はなし
        /// </summary>
        public static void AddPlayedTimes()
        {
            // Counts both this session's plays, which are not saved, and the saved total. Each
            // count is capped at StaticLimit.playCount.
            int calcValue = currentPlayedTimes + 1;
            if (calcValue > StaticLimit.playCount)
            {
                calcValue = StaticLimit.playCount;
            }
            currentPlayedTimes = calcValue;

            calcValue = reactionList[(int)PlayerDataType.PlayCount].Value + 1;
            if (calcValue > StaticLimit.playCount)
            {
                calcValue = StaticLimit.playCount;
            }
            reactionList[(int)PlayerDataType.PlayCount].Value = calcValue;
        }

        /// <summary>
        /// キャラクターのストックをセットする関数、引数はキャラクターのID, 値
        /// </summary>
        public static void SetCharacter(int characterID, int value)
        {
            // Sets the stock without clamping and without saving. Only AddCharacter writes the
            // list to PlayerPrefs.
            characterList[characterID] = value;
        }
        public static void AddCharacter(int characterID)
        {
            // At exactly characterMaxLimit the method returns without saving. Otherwise it adds
            // one and saves the whole list.
            if (characterList[characterID] == StaticSetting.characterMaxLimit)
            {
                return;
            }
            characterList[characterID]++;
            SaveManager.SaveCharacterList(characterList);
        }
        public static void AddCharacter(int characterID, int addValue)
        {
            // Clamps to the range 0 to characterMaxLimit, then keeps at least one of the selected
            // character. Example: selected character with stock 2 and addValue -5 gives -3, then
            // 0, then 1.
            int calcValue = characterList[characterID] + addValue;
            if (calcValue > StaticSetting.characterMaxLimit)
            {
                calcValue = StaticSetting.characterMaxLimit;
            }
            if (calcValue < 0)
            {
                calcValue = 0;
            }
            if (calcValue == 0 && characterID == reactionList[(int)PlayerDataType.CharacterID].Value)
            {
                calcValue = 1;
            }
            characterList[characterID] = calcValue;
            SaveManager.SaveCharacterList(characterList);
        }
        public static void ChangeCharacter(int nextCharacterID)
        {
            if (reactionList[(int)PlayerDataType.CharacterID].Value != nextCharacterID)
            {
                reactionList[(int)PlayerDataType.CharacterID].Value = nextCharacterID;
            }
        }
        // リセット
        public static void Reset(bool isAlsoBestScore = false)
        {
            // Clears per-run state, and the best score when asked. Items, play count and character
            // stock are left as they are.
            reactionList[(int)PlayerDataType.Score].Value = 0;   // 初期化
            // Passing true also clears the best score. The cleared value reaches PlayerPrefs only
            // on the next SaveData.
            if (isAlsoBestScore) reactionList[(int)PlayerDataType.BestScore].Value = 0;
            isNewRecord = false;
        }
        // ロード
        public static void LoadData()
        {
            // Load fills the reactive values, then the character list is overwritten in place from
            // PlayerPrefs.
            SaveManager.Load();
            SaveManager.LoadCharacterList(characterList);
        }
        public static void SaveData()
        {
            // Saves the four reactive values but not Score. Character stock is saved on each
            // AddCharacter call.
            SaveManager.Save();
        }
    }
}
