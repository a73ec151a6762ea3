using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Minevo;
using Minevo.Character;
using Minevo.DebugScript;
using Minevo.Level;
using Xunit;

// The runner's static state (singletons, PlayerData, DOTween) is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's scene loaded with the engine stand-in's runner, with its own save file and seed.
public sealed class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter previous = Console.Out;
    public readonly string save;

    // prefs: "Key=value" pairs saved before the load, as an earlier run would have left them.
    public Game(RuntimePlatform platform = RuntimePlatform.Android, string device = "Pixel 7", string save = null,
        int seed = 1, params string[] prefs)
    {
        this.save = save ?? Path.GetTempFileName();
        Console.SetOut(output);
        Application.platform = platform;
        SystemInfo.deviceModel = device;
        PlayerPrefs.FilePath = this.save;
        foreach (var pref in prefs) PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
        UnityEngine.Random.InitState(seed);
        // PlayerData is static: clear what an earlier test left, so only the save file counts.
        for (int i = 0; i < (int)PlayerDataType.MaxCount; i++) PlayerData.SetValue((PlayerDataType)i, 0);
        for (int i = 0; i < StaticSetting.characterTypeCount; i++) PlayerData.SetCharacter(i, 0);
        PlayerData.Reset();
        DebugManager.invincible = false;
        GameScene.Load();
        EngineRunner.Step();
    }

    public string Output { get { return output.ToString(); } }

    public void Wait(float seconds) { EngineRunner.Run(seconds); }

    public void Tap(string name) { Assert.Null(EngineRunner.Tap(name)); }

    public void Touch(Horizontal side)
    {
        EngineRunner.PressScreen(new Vector3(side == Horizontal.Left ? 100f : 600f, 600f, 0f));
        EngineRunner.Step();
    }

    // The tutorial fades in, is tapped away, and the title shows (with the reward staging on Android).
    public Game Title()
    {
        Wait(1f);
        Tap("TutorialScreen");
        Wait(1f);
        return this;
    }

    // Title, then Start; the players have reached their lanes.
    public Game Play()
    {
        Title();
        Tap("StartButton");
        Wait(1f);
        return this;
    }

    public static Player Player(Horizontal side) { return WorldData.Instance.GetPlayer(side); }

    public static int Data(PlayerDataType type) { return PlayerData.GetValue(type); }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }

    // Every component of type T on active objects, in hierarchy order.
    public static List<T> All<T>() where T : Component
    {
        var list = new List<T>();
        var stack = new Stack<Transform>(SceneManager.GetActiveScene().GetRootGameObjects().Reverse().Select(g => g.transform));
        while (stack.Count > 0)
        {
            var t = stack.Pop();
            if (!t.gameObject.activeInHierarchy) continue;
            list.AddRange(t.gameObject.GetComponents<T>());
            for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
        }
        return list;
    }

    // Runs frames until the condition holds, at most the given seconds.
    public void WaitFor(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) EngineRunner.Step();
        Assert.True(condition());
    }

    // Puts a falling object just above the player of its side, in the player's lane, and lets it arrive.
    public void Drop(GameObject item, Horizontal side)
    {
        item.transform.position = Player(side).transform.position + new Vector3(0f, 1f, 0f);
        Wait(0.5f);
    }

    // An object of type T that a slot of the tables holds (all slots are filled after a Reset).
    public static GameObject InSlot<T>() where T : Component
    {
        var item = All<T>().FirstOrDefault(c => c.GetComponentInParent<FallingObjectSlot>() != null);
        return item == null ? null : item.gameObject;
    }

    public void Dispose()
    {
        Console.SetOut(previous);
        DebugManager.invincible = false;
    }
}
