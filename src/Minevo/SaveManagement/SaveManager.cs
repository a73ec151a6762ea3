/*
 * Maps player data to PlayerPrefs integer keys: four named keys for best score, items, play count
 * and selected character, plus one CharacterList<i> key per character, for example CharacterList3.
 * Load and Save go through PlayerData's accessors, while the list methods read or fill the given
 * list by index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Minevo.SaveManagement
{
    public static class SaveManager
    {
        // ロード
        public static void Load()
        {
            PlayerData.SetValue(PlayerDataType.BestScore, PlayerPrefs.GetInt("BestScore", 0));
            PlayerData.SetValue(PlayerDataType.ItemCount, PlayerPrefs.GetInt("ItemCount", 0));
            PlayerData.SetValue(PlayerDataType.PlayCount, PlayerPrefs.GetInt("PlayCount", 0));
            PlayerData.SetValue(PlayerDataType.CharacterID, PlayerPrefs.GetInt("CharacterID", 0));
        }
        public static void LoadCharacterList(List<int> characterList)
        {
            for(int i=0; i<StaticSetting.characterTypeCount; i++)
            {
                if (i == 0)
                {
                    // With no saved key, character 0 starts with a stock of 1 and every other
                    // character with 0. This matches the default CharacterID of 0 used by Load.
                    characterList[i] = PlayerPrefs.GetInt("CharacterList" + string.Format("{0}", i), 1);
                }
                else
                {
                    characterList[i] = PlayerPrefs.GetInt("CharacterList" + string.Format("{0}", i), 0);
                }
            }
        }
        // セーブ
        public static void Save()
        {
            PlayerPrefs.SetInt("BestScore", PlayerData.GetValue(PlayerDataType.BestScore));
            PlayerPrefs.SetInt("ItemCount", PlayerData.GetValue(PlayerDataType.ItemCount));
            PlayerPrefs.SetInt("PlayCount", PlayerData.GetValue(PlayerDataType.PlayCount));
            PlayerPrefs.SetInt("CharacterID", PlayerData.GetValue(PlayerDataType.CharacterID));
        }
        public static void SaveCharacterList(List<int> characterList)
        {
            for(int i=0; i<StaticSetting.characterTypeCount; i++)
            {
                // Writes every index below characterTypeCount, so the list must hold at least that
                // many entries.
                PlayerPrefs.SetInt("CharacterList" + string.Format("{0}", i), characterList[i]);
            }
        }
        // 削除
        public static void DeleteSaveData()
        {
            // Removes only the stored keys. PlayerData keeps its in-memory values until it is
            // reloaded.
            PlayerPrefs.DeleteKey("BestScore");
            PlayerPrefs.DeleteKey("ItemCount");
            PlayerPrefs.DeleteKey("PlayCount");
            PlayerPrefs.DeleteKey("CharacterID");
        }
        public static void DeleteCharacterList()
        {
            for(int i=0; i<StaticSetting.characterTypeCount; i++)
            {
                PlayerPrefs.DeleteKey("CharacterList" + string.Format("{0}", i));
            }
        }
    }
}
