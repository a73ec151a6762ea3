/*
 * Shared game enums for music, skins, dispatched events, jingles, sound effects and the kinds of
 * saved player values.
 */
namespace Minevo
{
    public enum BGM
    {
        Main = 0,
        Invincible = 1,
        Rain = 2,
    }

    public enum BodySkin
    {
        Black = 0,
        MossYellow = 1,
        Orange = 2,
        Pink = 3,
        Rainbow = 4,
        Red = 5,
        Yellow = 6,
    }

    public enum EventList
    {
        CloseTutorial = 0,
        ShowCharacterSelect = 1,
        CloseCharacterSelect = 2,
        ShowGacha = 3,
        CloseGacha = 4,
        StartGacha = 5,
        ShowGachaResult = 6,
        CloseGachaResult = 7,
        StartPlay = 8,
        SpawnRainbowRing = 9,
        ExtinctRainbowRing = 10,
        GetRainbowRing = 11,
        LostRainbowRing = 12,
        Pause = 13,
        Resume = 14,
        Miss = 15,
        GameOver = 16,
        ShowAd = 17,
        CloseAd = 18,
        DisplayResult = 19,
        Reset = 20,
        AddScore = 21,
        StartRewardStaging = 22,
        EndRewardStaging = 23,
        Debug_AddCharacter = 24,
        /// <summary>
        /// MaxCount equals the number of events before it (0 to 24 gives 25), so new events belong
        /// above it.
        /// </summary>
        MaxCount = 25,
    }

    /// <summary>
    /// Uses the same names and values as Character.FireSkinIndex and Level.LanternSkinIndex, so a
    /// value can be cast between them.
    /// </summary>
    public enum FireSkin
    {
        Black = 0,
        Orange = 1,
        Pink = 2,
        Red = 3,
        Yellow = 4,
    }

    public enum ME
    {
        StartPlay = 0,
        GameOver = 1,
        NewRecord = 2,
        Gacha = 3,
    }

    public enum PlayerDataType
    {
        Score = 0,
        BestScore = 1,
        ItemCount = 2,
        PlayCount = 3,
        CharacterID = 4,
        /// <summary>
        /// PlayerData creates one reactive slot for each value below MaxCount and indexes the slots
        /// by casting this enum to int, so any new data type must be added before MaxCount.
        /// </summary>
        MaxCount = 5,
    }

    public enum SE
    {
        Button_Enter = 0,
        Button_Back = 1,
        ValueCount = 2,
        Gacha_0 = 3,
        Gacha_1 = 4,
        Player_Jump = 5,
        Player_Hit = 6,
        AppearFire = 7,
        GetFire = 8,
        AppearRainbow = 9,
        GetRainbow = 10,
        Smoke = 11,
    }

    /// <summary>
    /// Unlike the fire skins, Default takes 0 here, so each colour's value is one higher than in
    /// FireSkin.
    /// </summary>
    public enum WoodSkin
    {
        Default = 0,
        Black = 1,
        Orange = 2,
        Pink = 3,
        Red = 4,
        Yellow = 5,
    }
}
