// The start: does the engine's part (loads the scene, runs frames at 60 a second, passes input)
// and reads a person's commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;
using Minevo;
using Minevo.Character;

public static class Program
{
    /// <summary>
    /// Options are read in name and value pairs; a lone trailing word is ignored because the loop
    /// needs i + 1 &lt; args.Length. An unknown option ends the run with exit code 2. A bad
    /// platform or seed value throws from Enum.Parse or int.Parse.
    /// </summary>
    public static int Main(string[] args)
    {
        var platform = RuntimePlatform.Android;
        string device = "Pixel 7";
        string save = "playerprefs.txt";
        // Unless --seed is given, the tick count seeds the random state, so runs differ.
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--platform": platform = Enum.Parse<RuntimePlatform>(args[i + 1]); break;
                case "--device": device = args[i + 1]; break;
                case "--save": save = args[i + 1]; break;
                case "--seed": seed = int.Parse(args[i + 1]); break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        // Platform, device, save file and seed are set before GameScene.Load.
        Application.platform = platform;
        SystemInfo.deviceModel = device;
        PlayerPrefs.FilePath = save;
        UnityEngine.Random.InitState(seed);
        GameScene.Load();

        string line;
        // Input ends on a quit request from the engine, at end of input, or on the line "quit".
        while (!EngineRunner.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            if (!Run(line)) Console.Error.WriteLine("unknown command: " + line);
        }
        return 0;
    }

    // One command; false when it is not one.
    public static bool Run(string line)
    {
        // The line splits into at most two parts, so "wait 1.5" gives "wait" and "1.5". A bare
        // command gets an empty arg.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                // Tap returns null when the tap went through, and otherwise the reason it was
                // refused.
                string why = EngineRunner.Tap(arg);
                if (why != null) Console.WriteLine("tap: " + arg + " refused (" + why + ")");
                return true;
            case "touch":
                if (arg != "left" && arg != "right") return false;
                // Left presses at a quarter of the screen width and right at three quarters; on a
                // 1080-wide screen that is x 270 or 810. Both sit at half the height, on either
                // side of the midline that Player.Update compares against.
                float x = UnityEngine.Screen.width * (arg == "left" ? 0.25f : 0.75f);
                EngineRunner.PressScreen(new Vector3(x, UnityEngine.Screen.height * 0.5f, 0f));
                // A frame is stepped right after the press, so the press is seen within that
                // frame.
                EngineRunner.Step();
                return true;
            case "key":
                if (arg != "escape") return false;
                EngineRunner.PressKey(KeyCode.Escape);
                EngineRunner.Step();
                return true;
            case "answer":
                if (arg != "yes" && arg != "no") return false;
                if (!DialogManager.Instance.Answer(arg == "yes")) Console.WriteLine("answer: no dialog is open");
                return true;
            case "background":
            case "foreground":
                EngineRunner.SendApplicationPause(words[0] == "background");
                return true;
            case "wait":
                // The number is parsed with the invariant culture, so "0.5" always means half a
                // second. Malformed input throws.
                EngineRunner.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return true;
            case "show":
                Show();
                return true;
        }
        return false;
    }

    static void Show()
    {
        var main = MainPlay.Instance;
        Console.WriteLine("state: " + main.currentState + " gameOver=" + main.gameOverType + " side=" + main.gameOverSide);
        // The count held of each character, in character ID order.
        var stock = Enumerable.Range(0, StaticSetting.characterTypeCount).Select(PlayerData.GetCharacter);
        // Prints every PlayerDataType from 0 to MaxCount - 1 by casting each integer to the enum.
        Console.WriteLine("data: " + string.Join(" ", Enumerable.Range(0, (int)PlayerDataType.MaxCount)
            .Select(i => (PlayerDataType)i + "=" + PlayerData.GetValue((PlayerDataType)i))) + " stock=" + string.Join(",", stock));
        foreach (var side in new[] { Horizontal.Left, Horizontal.Right })
        {
            var player = WorldData.Instance.GetPlayer(side);
            var p = player.transform.position;
            Console.WriteLine("player: " + side + " state=" + player.state.currentIndex + " x=" + N(p.x) + " y=" + N(p.y)
                + " alive=" + player.isAlive + " star=" + player.hasStar);
        }
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) ShowTree(root, root.name);
    }

    /// <summary>
    /// Skips any object that is not active in the hierarchy, along with everything under it. Paths
    /// join names with "/", for example "Canvas/CharacterSelect/SelectCursor/Count".
    /// </summary>
    static void ShowTree(GameObject go, string path)
    {
        if (!go.activeInHierarchy) return;
        var text = go.GetComponent<Text>();
        if (text != null && text.enabled) Console.WriteLine("text: " + path + " = \"" + text.text + "\" alpha=" + N(text.color.a));
        var mesh = go.GetComponent<TextMesh>();
        if (mesh != null) Console.WriteLine("text: " + path + " = \"" + mesh.text + "\" alpha=" + N(mesh.color.a));
        var renderer = go.GetComponent<SpriteRenderer>();
        // A SpriteRenderer is printed even when it has no sprite, while an Image is printed only
        // when it is enabled and has a sprite.
        if (renderer != null) ShowSprite(path, renderer.sprite, renderer.color);
        var image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) ShowSprite(path, image.sprite, image.color);
        var spine = go.GetComponent<SkeletonAnimation>();
        if (spine != null)
        {
            var p = go.transform.position;
            // Only animation track 0 is reported; "-" is printed when the track is empty.
            var entry = spine.state.GetCurrent(0);
            Console.WriteLine("spine: " + path + " at (" + N(p.x) + ", " + N(p.y) + ") skin=" + (spine.skeleton.Skin == null ? "-" : spine.skeleton.Skin.Name)
                + " anim=" + (entry == null ? "-" : entry.Animation.Name) + " alpha=" + N(spine.skeleton.A));
        }
        var group = go.GetComponent<CanvasGroup>();
        if (group != null) Console.WriteLine("group: " + path + " alpha=" + N(group.alpha) + " raycasts=" + group.blocksRaycasts);
        var source = go.GetComponent<AudioSource>();
        // Only sources that are currently playing are listed.
        if (source != null && source.isPlaying) Console.WriteLine("playing: " + source.clip.name + " volume=" + N(source.volume));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            var child = go.transform.GetChild(i).gameObject;
            ShowTree(child, path + "/" + child.name);
        }
    }

    static void ShowSprite(string path, Sprite sprite, Color color)
    {
        // "-" is printed when the sprite is missing or its name is empty.
        Console.WriteLine("sprite: " + path + " = " + (sprite == null || string.IsNullOrEmpty(sprite.name) ? "-" : sprite.name) + " alpha=" + N(color.a));
    }

    static string N(float value)
    {
        // Two decimals in the invariant culture, so 0.5 prints as "0.50" whatever the machine's
        // locale.
        return value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
