/*
 * Tests the rules the game's features rely on. Each test builds a fresh Game inside a using, with
 * its own temp save and seed, then drives static state directly: PlayerData limits, speed stages,
 * the rainbow ring's readiness, player state vetoes, the ad cadence, and singleton access. Dispose
 * restores the console, because the ad test reads the captured output.
 */
using System.Linq;
using UnityEngine;
using Minevo;
using Minevo.Character;
using Minevo.Level;
using Xunit;

// The rules the features rest on, where a fault would hide.
public class RuleTests
{
    [Fact]
    public void PlayerDataKeepsValuesWithinTheirLimits()
    {
        using var game = new Game(RuntimePlatform.LinuxPlayer);
        // 20000 lies past the score limit, so the score is expected to clamp there; the later
        // -30000 then clamps at 0 instead of going negative.
        PlayerData.AddScore(20000);
        Assert.Equal(StaticLimit.score, Game.Data(PlayerDataType.Score));
        PlayerData.AddScore(-30000);
        Assert.Equal(0, Game.Data(PlayerDataType.Score));
        PlayerData.SetScore(StaticLimit.score + 1);
        Assert.Equal(StaticLimit.score, Game.Data(PlayerDataType.Score));

        PlayerData.AddItemCount(-5);
        Assert.Equal(0, Game.Data(PlayerDataType.ItemCount));
        PlayerData.AddItemCount(5);
        PlayerData.AddItemCount();
        // From 0, adding 5 plus one default step must already reach the item cap, so the next +1
        // has no effect.
        Assert.Equal(StaticSetting.itemMaxLimit, Game.Data(PlayerDataType.ItemCount));
        PlayerData.AddItemCount(1);
        Assert.Equal(StaticSetting.itemMaxLimit, Game.Data(PlayerDataType.ItemCount));

        PlayerData.SetBestScore(StaticLimit.score);
        // The score sits at the limit from the SetScore above, so it equals the best score without
        // passing it, and no new record is set.
        PlayerData.ApplyBestScore();
        Assert.False(PlayerData.isNewRecord);

        PlayerData.SetValue(PlayerDataType.PlayCount, StaticLimit.playCount);
        PlayerData.AddPlayedTimes();
        Assert.Equal(StaticLimit.playCount, Game.Data(PlayerDataType.PlayCount));

        // The chosen character is never taken to zero; others are, and the stock has a cap.
        PlayerData.AddCharacter(0, -5);
        // Character 0 is the chosen one here: -5 from its stock leaves 1, not 0.
        Assert.Equal(1, PlayerData.GetCharacter(0));
        PlayerData.AddCharacter(3, 1);
        PlayerData.AddCharacter(3, -5);
        Assert.Equal(0, PlayerData.GetCharacter(3));
        // 150 plus one default step is expected to reach the character cap and stop there.
        PlayerData.AddCharacter(2, 150);
        PlayerData.AddCharacter(2);
        Assert.Equal(StaticSetting.characterMaxLimit, PlayerData.GetCharacter(2));
    }

    [Fact]
    public void SpeedStagesStopAtTheMaximumAndTheFloor()
    {
        using var game = new Game(RuntimePlatform.LinuxPlayer);
        var speed = TableSpeedAdjustment.Instance;
        var table = Game.Find("Table0").GetComponent<FallingObjectTable>();
        PlayerData.AddScore(5);
        // A score of 5 gives stage 1, and the extra point to 6 does not raise it again.
        Assert.Equal(1, speed.stage);
        PlayerData.AddScore(1);
        Assert.Equal(1, speed.stage);

        for (int i = 0; i < 20; i++) speed.AddStage();
        // Twenty steps up stop at stage 10.
        Assert.Equal(10, speed.stage);
        EventDispatcher.Instance.CallEvent(EventList.Reset);
        // After Reset, ten steps down stop at the floor of -5. Apply passes the resulting rate of
        // 0.5 to the tables, so Table0's speed is checked at 0.025.
        speed.AddStage(-10);
        speed.Apply();
        Assert.Equal(-5, speed.stage);
        Assert.Equal(0.5f, speed.rate, 3);
        Assert.Equal(0.025f, table.speed, 4);
    }

    [Fact]
    public void TheRingIsReadyAtMultiplesOfTenOnlyWhileNoneExists()
    {
        using var game = new Game(RuntimePlatform.LinuxPlayer);
        var ring = RainbowRingEvent.Instance;
        var table = Game.Find("Table0").GetComponent<FallingObjectTable>();
        // Score 0 is a multiple of ten but does not ready a ring. Score 15 does not either, and
        // score 20 does.
        PlayerData.AddScore(0);
        Assert.False(ring.isReady);
        PlayerData.AddScore(15);
        Assert.False(ring.isReady);
        PlayerData.AddScore(5);
        Assert.True(ring.isReady);

        // The table's next turn draws the ring into a slot; while it exists no other gets ready.
        TableManager.Instance.SortingToBack(table);
        game.Wait(0.1f);
        Assert.True(ring.isExist);
        // Score 30 is a multiple, but a ring is in a slot, so none gets ready.
        PlayerData.AddScore(10);
        Assert.False(ring.isReady);

        // Sent round again uncaught, the ring is extinct and the next multiple readies one.
        TableManager.Instance.SortingToBack(table);
        Assert.False(ring.isExist);
        // Score 40 readies the next ring once the old one is gone.
        PlayerData.AddScore(10);
        Assert.True(ring.isReady);
    }

    [Fact]
    public void StatesVetoUnforcedChangesAndResetForcesTheTitle()
    {
        using var game = new Game(RuntimePlatform.LinuxPlayer);
        // One short wait lets the players enter Title, where a Jump request is refused.
        game.Wait(0.1f);
        var state = Game.Player(Horizontal.Left).state;
        state.ChangeState((int)PlayerStateIndex.Jump);
        Assert.Equal((int)PlayerStateIndex.Title, state.currentIndex);

        game.Play();
        state.ChangeState((int)PlayerStateIndex.Death);
        // Death refuses the unforced change to Idle, and it still holds after 2.5 seconds of play.
        state.ChangeState((int)PlayerStateIndex.Idle);
        Assert.Equal((int)PlayerStateIndex.Death, state.currentIndex);
        game.Wait(2.5f);
        Assert.Equal((int)PlayerStateIndex.Death, state.currentIndex);
        Assert.Equal((int)PlayerStateIndex.Result, Game.Player(Horizontal.Right).state.currentIndex);
        Game.Player(Horizontal.Right).state.ChangeState((int)PlayerStateIndex.Title);
        Assert.Equal((int)PlayerStateIndex.Result, Game.Player(Horizontal.Right).state.currentIndex);

        // Reset overrides the vetoes: the player returns to Title and is alive again.
        EventDispatcher.Instance.CallEvent(EventList.Reset);
        Assert.Equal((int)PlayerStateIndex.Title, state.currentIndex);
        Assert.True(Game.Player(Horizontal.Left).isAlive);
    }

    [Fact]
    public void TheGameOverAdComesOnEveryNthResetOnly()
    {
        // Uses the default Android platform, so the ad line is written to the captured console.
        using var game = new Game();
        game.Title();
        for (int round = 1; round <= 2 * StaticSetting.tapjoyTiming; round++)
        {
            EventDispatcher.Instance.CallEvent(EventList.GameOver);
            EventDispatcher.Instance.CallEvent(EventList.Reset);
            int shown = game.Output.Split('\n').Count(line => line == "ad: Game_Over");
            // Integer division gives the expected count. With a timing of 3, rounds 1 and 2 expect
            // 0 ads, round 3 expects 1, and round 6 expects 2.
            Assert.Equal(round / StaticSetting.tapjoyTiming, shown);
        }
    }

    class Probe : SingletonMonoBehaviour<Probe>
    {
        public bool initialized;
        protected override void Initialize() { initialized = true; }
    }

    class ProbeReader : MonoBehaviour
    {
        public Probe seen;
        void Awake() { seen = Probe.Instance; }
    }

    [Fact]
    public void ASingletonReadBeforeItsAwakeIsKeptAndInitialized()
    {
        using var game = new Game(RuntimePlatform.LinuxPlayer);
        // The parent starts inactive, so neither child runs Awake until it is activated. Reader is
        // attached first, so its Awake, which reads Probe.Instance, can come before Probe's own
        // Awake.
        var parent = new GameObject("Parent");
        parent.SetActive(false);
        var reader = new GameObject("Reader");
        reader.transform.SetParent(parent.transform);
        reader.AddComponent<ProbeReader>();
        var probe = new GameObject("Probe");
        probe.transform.SetParent(parent.transform);
        probe.AddComponent<Probe>();
        parent.SetActive(true);
        game.Wait(0.1f);
        // The Probe component must survive its own Awake and be initialized, and it must be the
        // very instance Reader read earlier.
        Assert.True(probe != null && probe.GetComponent<Probe>().initialized);
        Assert.Same(probe.GetComponent<Probe>(), reader.GetComponent<ProbeReader>().seen);
    }
}
