/*
 * Plays the game end to end, one test per feature. Each test builds a Game, optionally from saved
 * prefs written as "Key=value", a platform, a device model or a save file, and disposes it through
 * using. It advances simulated time with Wait or WaitFor and sends taps, touches, key presses and
 * drops. Results come from scene objects found by name, from PlayerData and PlayerPrefs, and from
 * game.Output, a text log whose sound, ad, share and dialog lines record side effects in order.
 * Any process-wide setting a test changes, such as the culture, stderr or a registered resource,
 * is put back in finally.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Minevo;
using Minevo.Character;
using Minevo.DebugScript;
using Minevo.Gacha;
using Minevo.Level;
using TapjoyUnity.Internal;
using Xunit;

// One test for each thing the game offers, played through the example's scene.
public class FeatureTests
{
    [Fact]
    public void StartFadesTheTutorialInThenATapClosesIt()
    {
        using var game = new Game();
        // The first tap comes 0.1 s in and, even after a further second, leaves the tutorial in
        // place and starts no main music. Only the second tap closes it, and Output must then hold
        // the button sound, the three BGM names and the title ad as consecutive lines in exactly
        // that order.
        game.Wait(0.1f);
        game.Tap("TutorialScreen");
        game.Wait(1f);
        Assert.NotNull(Game.Find("TutorialScreen"));
        Assert.DoesNotContain("BGM_Main", game.Output);

        game.Tap("TutorialScreen");
        game.Wait(1f);
        Assert.Null(Game.Find("TutorialScreen"));
        Assert.Contains("sound: Button_Enter\nsound: BGM_Main\nsound: BGM_Invincible\nsound: BGM_Rain\nad: Title", game.Output);
    }

    [Fact]
    public void TitleLabelsShowTheSavedValuesAndFollowChanges()
    {
        using var game = new Game(prefs: new[] { "BestScore=7", "ItemCount=3" });
        game.Title();
        Assert.Equal("7", Game.Text("TitleBestScore"));
        Assert.Equal("3", Game.Text("TitleItemCount"));

        // Closing the reward staging raises the item label at once from 3 to 13. The 10 added is
        // the StaticSetting.tapjoyReward that the reward test grants from zero.
        game.Tap("RewardCloseButton");
        Assert.Equal("13", Game.Text("TitleItemCount"));
    }

    [Fact]
    public void CharacterSelectChangesSkinsForAnOwnedCharacterAndSavesOnClose()
    {
        // Character 7 starts with a stock of two, so Count reads 1 before it is picked and 2
        // after.
        using var game = new Game(prefs: "CharacterList7=2");
        game.Title();
        game.Tap("CharacterSelectButton");
        game.Wait(0.5f);
        Assert.Equal("1", Game.Text("Count"));

        game.Tap("Character_7");
        game.Wait(0.5f);
        Assert.Equal(7, Game.Data(PlayerDataType.CharacterID));
        Assert.Equal("2", Game.Text("Count"));
        // Picking character 7 puts the black skin on the right player and on FireWood_R, while the
        // left player and Lantern_L keep orange.
        Assert.Equal("black", Game.Player(Horizontal.Right).GetComponentInChildren<SkeletonAnimation>().skeleton.Skin.Name);
        Assert.Equal("orange", Game.Player(Horizontal.Left).GetComponentInChildren<SkeletonAnimation>().skeleton.Skin.Name);
        Assert.Equal("orange", Game.Find("Lantern_L").GetComponentInChildren<SkeletonAnimation>().skeleton.Skin.Name);
        Assert.Equal("black", Game.Find("FireWood_R").GetComponent<SkeletonAnimation>().skeleton.Skin.Name);

        // Character 5 is not owned, so the tap leaves CharacterID at 7 and only plays Button_Back.
        game.Tap("Character_5");
        Assert.Equal(7, Game.Data(PlayerDataType.CharacterID));
        Assert.EndsWith("sound: Button_Back\n", game.Output);

        // The choice stays in PlayerData until the close button, which is the first point where
        // PlayerPrefs holds CharacterID 7.
        Assert.Equal(0, PlayerPrefs.GetInt("CharacterID", 0));
        game.Tap("CharacterSelectCloseButton");
        Assert.Equal(7, PlayerPrefs.GetInt("CharacterID", 0));
        Assert.EndsWith("sound: Button_Back\n", game.Output);
    }

    [Fact]
    public void GachaDrawSpendsTheCostAndShowsTheNewCharacter()
    {
        using var game = new Game(prefs: "ItemCount=25");
        game.Title();
        // EngineRunner.Tap returns the reason a tap would not land. Before the gacha screen opens,
        // its CanvasGroup has blocksRaycasts off, so GachaButton cannot be hit.
        Assert.Equal("blocksRaycasts off on GachaScreen", EngineRunner.Tap("GachaButton"));

        game.Tap("GachaOpenButton");
        game.Wait(0.5f);
        Assert.Equal("タップでガチャスタート", Game.Text("Announce"));
        game.Tap("GachaButton");
        var machine = Game.Find("GachaMachine").GetComponent<GachaMachine>();
        int drawn = machine.gachaResult;
        // One draw costs StaticSetting.gachaCost, read as 10 in the settings test, so 25 − 10 =
        // 15.
        Assert.Equal(15, Game.Data(PlayerDataType.ItemCount));
        // On fresh prefs, character 0 is already owned once and goes to a stock of 2, while any
        // other drawn character goes to 1.
        Assert.Equal(drawn == 0 ? 2 : 1, PlayerData.GetCharacter(drawn));

        // The name label stays blank through 2.5 s of the draw and is filled in by 3 s.
        game.Wait(2.5f);
        Assert.Equal("", Game.Text("Name"));
        game.Wait(0.5f);
        Assert.Equal("Character " + drawn, Game.Text("Name"));
        // The New label is enabled only when the drawn character is not 0.
        Assert.Equal(drawn != 0, Game.Find("New").GetComponent<Text>().enabled);
        Assert.Contains("sound: Gacha_0\nsound: Gacha_1", game.Output);
        Assert.Equal("もう一度ガチャをまわす！！", Game.Text("Announce"));
        Assert.Equal("15", Game.Text("GachaFireLabel"));
        // The floating body is captured before closing so that its local position can still be
        // checked after the screen returns to GachaState.None.
        var body = Game.Find("GachaResult").transform.GetChild(0);

        game.Tap("GachaCloseButton");
        game.Wait(0.8f);
        Assert.Equal(GachaState.None, Game.Find("GachaScreen").GetComponent<GachaScreen>().currentState);
        // The character no longer floats once the result is closed.
        Assert.Equal(Vector3.zero, body.localPosition);
    }

    [Fact]
    public void GachaRefusesADrawWithTooFewItems()
    {
        using var game = new Game(prefs: "ItemCount=5");
        game.Title();
        game.Tap("GachaOpenButton");
        game.Wait(0.5f);
        // Five items are fewer than the cost of 10, so the announce line reports too few, and a
        // tap on GachaButton spends nothing and plays Button_Back.
        Assert.Equal("たねびの数が足りません", Game.Text("Announce"));

        game.Tap("GachaButton");
        Assert.Equal(5, Game.Data(PlayerDataType.ItemCount));
        Assert.EndsWith("sound: Button_Back\n", game.Output);
    }

    [Fact]
    public void PlayMovesPlayersScrollsTablesGrowsFiresAndFillsSlots()
    {
        using var game = new Game();
        game.Play();
        Assert.Contains("sound: ME_Start", game.Output);
        Assert.Equal(MainPlay.State.Play, MainPlay.Instance.currentState);
        // Once play starts, the players stand at x = −2.82 and 2.82, and the tables have begun
        // scrolling down, which puts Table0 below y = 0.
        Assert.Equal(-2.82f, Game.Player(Horizontal.Left).transform.position.x, 2);
        Assert.Equal(2.82f, Game.Player(Horizontal.Right).transform.position.x, 2);
        Assert.True(Game.Find("Table0").transform.position.y < 0f);

        game.Wait(4f);
        // After 4 s a fire has appeared, the left lantern plays its on animation, and the score
        // text is fully opaque.
        Assert.Contains("sound: AppearFire", game.Output);
        Assert.Equal("on", Game.Find("Lantern_L").GetComponentInChildren<SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
        Assert.Equal(1f, Game.Find("ScoreTM").GetComponent<TextMesh>().color.a, 2);

        // The first table passes the return trigger and comes back behind the chain, filled.
        game.WaitFor(() => Game.All<FallingObjectSlot>().Any(s => s.socketChild != null), 10f);
        // The wait above has a 10 s limit. By then Table0 has wrapped back above y = 0, the fire
        // in a slot is in its Fall state, and raindrops exist too.
        Assert.True(Game.Find("Table0").transform.position.y > 0f);
        Assert.Equal((int)FireState.Index.Fall, Game.InSlot<Fire>().GetComponent<Fire>().state.currentIndex);
        Assert.NotEmpty(Game.All<RainDrop>());
    }

    [Fact]
    public void ATouchMakesThatSidesPlayerJumpToItsOtherLane()
    {
        using var game = new Game();
        game.Play();
        game.Touch(Horizontal.Left);
        game.Touch(Horizontal.Left);
        game.Wait(0.5f);
        // Two left touches in a row make a single jump. Output holds one Player_Jump line, and the
        // left player ends in its other lane at −0.93 rather than back at −2.82.
        Assert.Equal(-0.93f, Game.Player(Horizontal.Left).transform.position.x, 2);
        Assert.Equal(2.82f, Game.Player(Horizontal.Right).transform.position.x, 2);
        Assert.Single(game.Output.Split('\n'), line => line == "sound: Player_Jump");

        game.Touch(Horizontal.Right);
        game.Wait(0.5f);
        // The lanes mirror across x = 0, so the right player's other lane is at 0.93.
        Assert.Equal(0.93f, Game.Player(Horizontal.Right).transform.position.x, 2);
    }

    [Fact]
    public void CatchingAFireScores()
    {
        using var game = new Game();
        game.Play();
        game.WaitFor(() => Game.InSlot<Fire>() != null, 12f);
        var fire = Game.InSlot<Fire>();
        // The fire is dropped on the side whose player lies under it, chosen by the sign of its x.
        game.Drop(fire, fire.transform.position.x < 0f ? Horizontal.Left : Horizontal.Right);

        // The caught fire is destroyed, so the reference compares equal to null, and the score
        // goes from 0 to 1.
        Assert.True(fire == null);
        Assert.Equal(1, Game.Data(PlayerDataType.Score));
        Assert.Equal("1", Game.Find("ScoreTM").GetComponent<TextMesh>().text);
        Assert.Contains("sound: GetFire", game.Output);
    }

    [Fact]
    public void TheRainbowRingGivesABarrierThatTheNextHitBreaks()
    {
        using var game = new Game();
        game.Play();
        PlayerData.AddScore(10);
        var table = Game.Find("Table0").GetComponent<FallingObjectTable>();
        TableManager.Instance.SortingToBack(table);
        // Adding 10 to the score and sending Table0 to the back of the chain must bring exactly
        // one RainbowRing, as Single requires.
        var ring = Game.All<RainbowRing>().Single();
        game.Wait(0.1f);
        Assert.Contains("sound: AppearRainbow", game.Output);
        // The stage is read before the catch so the test can see the ring raise it by one and the
        // broken barrier bring it back.
        int stage = TableSpeedAdjustment.Instance.stage;

        game.Drop(ring.gameObject, Horizontal.Left);
        var left = Game.Player(Horizontal.Left);
        // Catching the ring on the left gives both players a star, while the barrier and rainbow
        // skin are checked on the left player.
        Assert.True(left.hasStar && Game.Player(Horizontal.Right).hasStar);
        Assert.NotNull(left.GetComponentInChildren<PlayerBarrier>());
        Assert.Equal("rainbow", left.GetComponentInChildren<SkeletonAnimation>().skeleton.Skin.Name);
        Assert.Equal(stage + 1, TableSpeedAdjustment.Instance.stage);
        Assert.Contains("sound: GetRainbow", game.Output);
        Assert.Equal(1f, Game.Find("BGM_Invincible").GetComponent<AudioSource>().volume);

        // The next raindrop breaks the barrier instead of the player. The left player lives, loses
        // the star and barrier, and the main music returns to full volume.
        game.Drop(Game.InSlot<RainDrop>(), Horizontal.Left);
        Assert.True(left.isAlive);
        Assert.False(left.hasStar);
        Assert.Null(left.GetComponentInChildren<PlayerBarrier>());
        Assert.Equal(stage, TableSpeedAdjustment.Instance.stage);
        Assert.Equal(1f, Game.Find("BGM_Main").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void ARaindropHitEndsTheRoundAndTheResultIsSaved()
    {
        using var game = new Game(prefs: new[] { "BestScore=2", "ItemCount=4" });
        game.Play();
        // A score of 3 beats the saved best of 2.
        PlayerData.AddScore(3);
        game.WaitFor(() => Game.All<RainDrop>().Any(), 12f);
        game.Drop(Game.InSlot<RainDrop>(), Horizontal.Right);
        Assert.Equal(MainPlay.State.Miss, MainPlay.Instance.currentState);
        Assert.False(Game.Player(Horizontal.Right).isAlive);
        // Table0's y is recorded at the moment of the miss to show that the tables stay still
        // through the game over.
        float y = Game.Find("Table0").transform.position.y;

        game.Wait(2f);
        Assert.Equal(MainPlay.State.GameOver, MainPlay.Instance.currentState);
        Assert.Equal(y, Game.Find("Table0").transform.position.y);
        // The fires burnt out by the game over leave the recorded cause and side as they were.
        Assert.Equal(MainPlay.GameOverType.Player, MainPlay.Instance.gameOverType);
        Assert.Equal(Horizontal.Right, MainPlay.Instance.gameOverSide);
        // By 2 s the result is saved. The best score is 3, the items are 4 + 3 = 7, so the round's
        // score is added to them, and one play is counted.
        Assert.Equal(3, Game.Data(PlayerDataType.BestScore));
        Assert.Equal(7, Game.Data(PlayerDataType.ItemCount));
        Assert.Equal(1, Game.Data(PlayerDataType.PlayCount));
        Assert.Equal(WorldData.playerResultPosition_L, Game.Player(Horizontal.Left).transform.position);
        Assert.DoesNotContain(Game.All<RainDrop>(), r => r.state.currentIndex == (int)RainDropState.Index.Fall);

        game.Wait(1.5f);
        // After another 1.5 s, the Result state plays the smoke and new-record sounds.
        Assert.Equal(MainPlay.State.Result, MainPlay.Instance.currentState);
        Assert.Contains("sound: Smoke", game.Output);
        Assert.Contains("sound: ME_NewRecord", game.Output);
        Assert.Equal("3", Game.Text("ResultBestScore"));
        Assert.NotNull(Game.Find("NewRecord"));
        game.Wait(1f);
        // The result score label shows 3 only after one more second, and by then the background's
        // red has dropped to 0.25.
        Assert.Equal("3", Game.Text("ResultScore"));
        Assert.Equal(0.25f, Game.Find("Background").GetComponentInChildren<SpriteRenderer>().color.r, 2);
        // The save file on disk holds the new best score.
        Assert.Contains("BestScore=3", File.ReadAllText(game.save));
    }

    [Fact]
    public void RetryGoesBackToTheTitleAndEveryThirdShowsTheGameOverAd()
    {
        using var game = new Game();
        game.Play();
        game.WaitFor(() => Game.All<RainDrop>().Any(), 12f);
        // Output accumulates over the three rounds, so the game over ad line must first appear
        // after the third retry. Each retry must also reset positions, life, Table0 and the score.
        for (int round = 1; round <= 3; round++)
        {
            game.Drop(Game.InSlot<RainDrop>(), Horizontal.Left);
            game.Wait(4f);
            game.Tap("RetryButton");
            Assert.Equal(MainPlay.State.Title, MainPlay.Instance.currentState);
            Assert.Equal(round == 3, game.Output.Contains("ad: Game_Over"));
            game.Wait(0.5f);
            Assert.Equal(WorldData.playerTitlePosition_L, Game.Player(Horizontal.Left).transform.position);
            Assert.True(Game.Player(Horizontal.Left).isAlive);
            Assert.Equal(0f, Game.Find("Table0").transform.position.y);
            Assert.Equal(0, Game.Data(PlayerDataType.Score));
            game.Tap("StartButton");
            game.Wait(1f);
        }
    }

    [Fact]
    public void PauseStopsPlayAndResumeContinuesIt()
    {
        using var game = new Game();
        game.Play();
        var table = Game.Find("Table0").transform;
        game.Tap("PauseButton");
        // Table0's y is read right after the pause tap. A second of waiting must not change it,
        // but half a second after Resume it has moved down.
        float y = table.position.y;
        game.Wait(1f);
        Assert.Equal(MainPlay.State.Pause, MainPlay.Instance.currentState);
        Assert.Equal(y, table.position.y);

        game.Tap("ResumeButton");
        game.Wait(0.5f);
        Assert.Equal(MainPlay.State.Play, MainPlay.Instance.currentState);
        Assert.True(table.position.y < y);

        EngineRunner.PressKey(KeyCode.Escape);
        game.Wait(0.1f);
        Assert.Equal(MainPlay.State.Pause, MainPlay.Instance.currentState);
        // Escape during play pauses, and Answer(false) then declines the dialog without quitting.
        DialogManager.Instance.Answer(false);

        game.Tap("ResumeButton");
        // An application pause during play also pauses the game, and the resume notification
        // leaves it paused.
        EngineRunner.SendApplicationPause(true);
        Assert.Equal(MainPlay.State.Pause, MainPlay.Instance.currentState);
        EngineRunner.SendApplicationPause(false);
        Assert.Equal(MainPlay.State.Pause, MainPlay.Instance.currentState);
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        using var game = new Game();
        game.Title();
        EngineRunner.PressKey(KeyCode.Escape);
        game.Wait(0.1f);
        // On the title, Escape shows the quit question as a dialog line. No keeps the title
        // running with QuitRequested false, and Yes sets it, with Application.Quit printing quit
        // as the last line.
        Assert.Contains("dialog: アプリケーションを終了しますか？ [Yes/No]", game.Output);
        Assert.True(DialogManager.Instance.Answer(false));
        game.Wait(0.1f);
        Assert.False(EngineRunner.QuitRequested);
        Assert.Equal(MainPlay.State.Title, MainPlay.Instance.currentState);

        EngineRunner.PressKey(KeyCode.Escape);
        game.Wait(0.1f);
        DialogManager.Instance.Answer(true);
        Assert.True(EngineRunner.QuitRequested);
        Assert.EndsWith("quit\n", game.Output);
    }

    [Fact]
    public void ShareBlocksInputThenSharesTheScoreOnPhonesOnly()
    {
        using (var game = new Game())
        {
            game.Title();
            PlayerData.AddScore(4);
            game.Tap("ShareButton");
            // Right after the share tap, the RaycastBlocker covers other buttons. Half a second
            // later taps pass again, and the share line carries the score of 4.
            Assert.Equal("covered by RaycastBlocker", EngineRunner.Tap("CharacterSelectButton"));
            game.Wait(0.5f);
            game.Tap("CharacterSelectButton");
            Assert.Matches("share: .*で4 スコアを獲得！", game.Output);
        }
        using (var game = new Game(RuntimePlatform.LinuxPlayer))
        {
            game.Title();
            game.Tap("ShareButton");
            game.Wait(0.5f);
            // On LinuxPlayer, the same share tap produces neither a share line nor an ad line.
            Assert.DoesNotContain("share:", game.Output);
            Assert.DoesNotContain("ad:", game.Output);
        }
    }

    [Fact]
    public void AWatchedTitleAdGivesTheRewardWhenItsStagingIsClosed()
    {
        using var game = new Game();
        game.Wait(0.1f);
        Assert.Null(Game.Find("RewardCloseButton"));
        game.Title();
        // No reward staging exists before Title. After Title the blocker is off, so the close
        // button can be tapped, which grants the reward to a fresh save and removes the button.
        Assert.False(RaycastBlocker.Instance.IsBlocking);
        Assert.Equal(0, Game.Data(PlayerDataType.ItemCount));

        game.Tap("RewardCloseButton");
        Assert.Equal(StaticSetting.tapjoyReward, Game.Data(PlayerDataType.ItemCount));
        Assert.Null(Game.Find("RewardCloseButton"));
    }

    [Fact]
    public void SavedDataLastsToTheNextLoad()
    {
        string save;
        // This game spends 10 of 30 items on a draw and selects character 4, seeded with one,
        // saving it on close.
        using (var game = new Game(prefs: new[] { "ItemCount=30", "CharacterList4=1" }))
        {
            save = game.save;
            game.Title();
            game.Tap("GachaOpenButton");
            game.Wait(0.5f);
            game.Tap("GachaButton");
            game.Tap("CharacterSelectButton");
            game.Tap("Character_4");
            game.Tap("CharacterSelectCloseButton");
        }
        // Stocks are read after the first game is disposed, so what the draw left can be compared
        // with what the reload restores.
        var stock = Enumerable.Range(0, StaticSetting.characterTypeCount).Select(PlayerData.GetCharacter).ToList();
        using (new Game(save: save))
        {
            // Passing the save path reloads the same file, giving 20 items, character 4 and
            // identical stocks.
            Assert.Equal(20, Game.Data(PlayerDataType.ItemCount));
            Assert.Equal(4, Game.Data(PlayerDataType.CharacterID));
            Assert.Equal(stock, Enumerable.Range(0, StaticSetting.characterTypeCount).Select(PlayerData.GetCharacter));
        }
    }

    [Fact]
    public void SettingsComeFromTheXmlFilesAndAMissingTagFailsLoudly()
    {
        using (new Game())
        {
            Assert.Equal(10, StaticSetting.gachaCost);
            Assert.Equal(3, StaticSetting.tapjoyTiming);
            Assert.Equal(99999, StaticLimit.playCount);
            Assert.Equal(0.05f, Game.Find("Table0").GetComponent<FallingObjectTable>().speed, 3);
        }
        // A device whose locale writes a decimal comma reads the same values.
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // Under de-DE, 0.05 is written 0,05. The speed still reads 0.05, so the XML values parse
        // the same regardless of the current culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            using (new Game()) Assert.Equal(0.05f, Game.Find("Table0").GetComponent<FallingObjectTable>().speed, 3);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
        var error = new StringWriter();
        var previous = System.Console.Error;
        // stderr is redirected so that the logged exception text can be read. The SpeedState
        // registered here holds only BaseSpeed.
        System.Console.SetError(error);
        Resources.Register("Xml/SpeedState", new TextAsset("<SpeedState><BaseSpeed value=\"0.05\"/></SpeedState>"));
        try
        {
            using (new Game()) Assert.Contains("exception", error.ToString());
        }
        finally
        {
            System.Console.SetError(previous);
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Xml", "SpeedState.xml");
            // Resource registrations outlive the Game, so the real SpeedState.xml from the output
            // folder is registered again.
            Resources.Register("Xml/SpeedState", new TextAsset(File.ReadAllText(file)));
        }
    }

    [Fact]
    public void TheFpsCounterShowsFramesPerSecond()
    {
        using var game = new Game();
        game.Wait(1f);
        // With targetFrameRate unset, each frame lasts 1/60 s, so one simulated second is 60
        // frames and the counter shows 60.
        Assert.Equal("60", Game.Text("FPSCounter"));
    }

    [Fact]
    public void TheIPadFrameCrossFadesWithTheBackgroundsGroup()
    {
        using (var game = new Game(device: "iPad Pro"))
        {
            game.Title();
            var frame = Game.Find("BackGroundFrame");
            Assert.NotNull(frame);
            var before = frame.GetComponent<Image>().sprite;
            // RandomChange is retried up to 20 times because a random pick can keep the same
            // sprite.
            for (int i = 0; i < 20 && frame.GetComponent<Image>().sprite == before; i++) Game.Find("Background").GetComponent<BackGround>().RandomChange();
            Assert.NotEqual(before, frame.GetComponent<Image>().sprite);
            // A change starts a cross-fade with two frames, and after 1 s only one remains. The
            // default device gets no frame at all.
            Assert.Equal(2, Game.All<BackGroundFrame>().Count);
            game.Wait(1f);
            Assert.Single(Game.All<BackGroundFrame>());
        }
        using (new Game()) Assert.Null(Game.Find("BackGroundFrame"));
    }

    [Fact]
    public void TheInputBlockerFollowsItsForceRules()
    {
        using var game = new Game(RuntimePlatform.LinuxPlayer);
        var blocker = RaycastBlocker.Instance;
        blocker.BlockSeconds(0.5f);
        blocker.SetBlock(false, false);
        // A 0.5 s timed block survives SetBlock(false, false) and ends on its own by 0.6 s.
        Assert.True(blocker.IsBlocking);
        game.Wait(0.6f);
        Assert.False(blocker.IsBlocking);

        blocker.BlockFrames(2);
        // After BlockFrames(2), BlockSeconds(5, false) does not extend the block. It holds for one
        // Step and is gone after the second.
        blocker.BlockSeconds(5f, false);
        EngineRunner.Step();
        Assert.True(blocker.IsBlocking);
        EngineRunner.Step();
        Assert.False(blocker.IsBlocking);

        blocker.BlockSeconds(5f);
        blocker.SetBlock(false);
        game.Wait(6f);
        // Even once a 5 s block and a SetBlock(false) have had 6 s, SetBlock(true, false) still
        // turns blocking on.
        blocker.SetBlock(true, false);
        Assert.True(blocker.IsBlocking);
    }

    [Fact]
    public void TapjoyInitHandsTheLoadedSceneToTheSdk()
    {
        using var game = new Game();
        // The Tapjoy scene helpers read the stub SceneManager, which reports one valid scene named
        // Main, also found at index 0.
        Assert.Equal("Main", UnityDependency.ActiveScene.name);
        Assert.Equal(1, UnityDependency.sceneCount());
        Assert.True(UnityDependency.GetActiveScene().isValid);
        Assert.Equal("Main", UnityDependency.GetSceneAt(0).name);
        Assert.Single(UnityDependency.LoadedScenes);
    }

    /// <summary>
    /// Counts the trigger enters that RxCollisionBase passes on.
    /// </summary>
    class Probe : RxCollisionBase
    {
        public int enters;
        protected override void OnCustomTriggerEnter2D(Collider2D collider) { enters++; }
    }

    [Fact]
    public void RxCollisionBaseReportsContactsOnlyWhileItsObjectIsEnabled()
    {
        using var game = new Game();
        var probe = new GameObject("Probe").AddComponent<Probe>();
        probe.transform.position = new Vector3(20f, 0f, 0f);
        probe.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        var other = new GameObject("Other");
        other.AddComponent<BoxCollider2D>();
        other.transform.position = new Vector3(30f, 0f, 0f);
        game.Wait(0.1f);

        // Moving Other from x = 30 onto the probe at x = 20 gives exactly one enter.
        other.transform.position = probe.transform.position;
        game.Wait(0.1f);
        Assert.Equal(1, probe.enters);

        // While the probe's object is inactive, moving Other away and back reports nothing.
        probe.gameObject.SetActive(false);
        other.transform.position = new Vector3(30f, 0f, 0f);
        game.Wait(0.1f);
        other.transform.position = probe.transform.position;
        game.Wait(0.1f);
        Assert.Equal(1, probe.enters);

        // Re-enabling the probe while the two overlap reports the contact as a second enter.
        probe.gameObject.SetActive(true);
        game.Wait(0.1f);
        Assert.Equal(2, probe.enters);
    }

    [Fact]
    public void DebugInvincibilityStopsObstacleDamage()
    {
        using var game = new Game();
        game.Play();
        game.WaitFor(() => Game.All<RainDrop>().Any(), 12f);
        DebugManager.invincible = true;
        // With DebugManager.invincible set, a raindrop still plays Player_Hit, but the player
        // lives and play continues.
        game.Drop(Game.InSlot<RainDrop>(), Horizontal.Left);
        Assert.True(Game.Player(Horizontal.Left).isAlive);
        Assert.Equal(MainPlay.State.Play, MainPlay.Instance.currentState);
        Assert.Contains("sound: Player_Hit", game.Output);
    }
}
