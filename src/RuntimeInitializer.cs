/*
 * Startup hooks that Unity calls after the first scene loads: DOTween setup, a 60 fps target, and
 * loading saved player data.
 */
using DG.Tweening;
using Minevo;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RuntimeInitializer
{
#region Private methods

    [RuntimeInitializeOnLoadMethod]
    private static void InitializeDOTween()
    {
        DOTween.Init();

        // New tweens do not start on their own and must be played explicitly. They are killed once
        // they complete.
        DOTween.defaultAutoPlay = AutoPlay.None;
        DOTween.defaultAutoKill = true;
    }

    [RuntimeInitializeOnLoadMethod]
    private static void InitializeFPS()
    {
        Application.targetFrameRate = 60;
    }

    // ロード
    [RuntimeInitializeOnLoadMethod]
    private static void InitializePlayerData()
    {
        // Fills PlayerData from PlayerPrefs so saved values are in place after startup.
        PlayerData.LoadData();
    }

#endregion
}
