// The scene that the Unity editor would hold, built from the game's own classes with blank
// placeholder art (engine scenes and art are not part of this repo).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Minevo;
using Minevo.Button;
using Minevo.Character;
using Minevo.CharacterSelect;
using Minevo.DebugScript;
using Minevo.Field;
using Minevo.Gacha;
using Minevo.Level;
using Minevo.Screen;
using Minevo.World;
using TapjoyUnity.Internal;

/// <summary>
/// Builds the whole game scene in code. It adds game components to new GameObjects and fills their
/// serialized fields by field name through Set. Objects are linked by passing references from one
/// builder to the next.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Hands Build to EngineRunner.LoadScene under the scene name "Main"; when Build actually runs
    /// is decided by EngineRunner.
    /// </summary>
    public static void Load()
    {
        EngineRunner.LoadScene("Main", Build);
    }

    /// <summary>
    /// The order matters: managers come first, then the inactive prefab holder, then the world,
    /// then the canvas UI. Prefabs such as fire, rainDrop and scoreEffect must exist before the
    /// world objects that are handed them. backGround must exist before BackGroundFrame is linked
    /// to it.
    /// </summary>
    static void Build()
    {
        // Managers
        var dispatcher = New("EventDispatcher");
        dispatcher.AddComponent<EventDispatcher>();
        New("MainPlay").AddComponent<MainPlay>();
        // Kept so that the players, fire launchers and background built further down can be stored
        // on it.
        var worldData = New("WorldData").AddComponent<WorldData>();

        var resources = New("ResourceManager").AddComponent<ResourceManager>();
        var names = new List<string>();
        // One display name per character type, "Character 0" up to "Character N-1", where N is
        // StaticSetting.characterTypeCount.
        for (int i = 0; i < StaticSetting.characterTypeCount; i++) names.Add("Character " + i);
        // Set writes the private nameList field by name; if ResourceManager renames the field, Set
        // throws MissingFieldException.
        Set(resources, "nameList", names);
        Set(resources, "bodySkinNameList", new List<string> { "black", "moss_yellow", "orange", "pink", "rainbow", "red", "yellow" });
        Set(resources, "woodSkinNameList", new List<string> { "default", "black", "orange", "pink", "red", "yellow" });
        Set(resources, "fireSkinNameList", new List<string> { "black", "orange", "pink", "red", "yellow" });
        // Each of the five lists gets characterTypeCount sprites named after the list plus an
        // index, for example "leftFaceSpriteList0".
        foreach (var list in new[] { "rightSpriteList", "leftSpriteList", "rightFaceSpriteList", "leftFaceSpriteList", "rainbowFaceSpriteList" })
        {
            Set(resources, list, Sprites(list, StaticSetting.characterTypeCount));
        }

        // Each of the three BGM tracks gets its own child AudioSource, and its clip carries the
        // track's name.
        var bgm = New("BGM").AddComponent<BGMManager>();
        Set(bgm, "main", Source("BGM_Main", bgm.transform));
        Set(bgm, "invincible", Source("BGM_Invincible", bgm.transform));
        Set(bgm, "rain", Source("BGM_Rain", bgm.transform));

        var me = New("ME");
        me.AddComponent<MEManager>();
        me.AddComponent<MEEventListener>();
        me.AddComponent<AudioSource>();

        var se = New("SE");
        se.AddComponent<SEManager>();
        se.AddComponent<SEEventListener>();
        var seList = new List<AudioSource>();
        // Enum.GetValues returns SE values in order of their underlying numbers, so when those run
        // 0, 1, 2, …, list index i holds the source for value i. Each source is a child of SE
        // named after its value.
        foreach (SE value in Enum.GetValues(typeof(SE))) seList.Add(Source(value.ToString(), se.transform));
        Set(se.GetComponent<SEManager>(), "seList", seList);

        New("Tapjoy").AddComponent<TapjoyUnityInit>();
        New("TapjoyManager").AddComponent<TapjoyManager>();
        New("RainbowRingEvent").AddComponent<RainbowRingEvent>();
        var fps = New("FPSCounter");
        fps.AddComponent<Text>();
        fps.AddComponent<FPSCounter>();

        // Prefabs: kept under an inactive holder so they never wake; their clones do.
        var holder = New("Prefabs");
        // Deactivated before any prefab is parented under it, so every prefab below is inactive in
        // the hierarchy from the start.
        holder.SetActive(false);
        // The single fire prefab is later shared by both lanterns.
        var fire = FirePrefab(holder.transform);
        var rainDrop = RainDropPrefab(holder.transform);
        var rainbowRing = RainbowRingPrefab(holder.transform);
        var barrier = New("Barrier", holder.transform);
        barrier.AddComponent<SpriteRenderer>();
        barrier.AddComponent<PlayerBarrier>();
        // Made reachable under this exact path string, so any lookup must use the same string.
        Resources.Register("Prefab/World/Player/Barrier", barrier);
        var twincle = New("TwincleEffect", holder.transform);
        twincle.AddComponent<TwincleEffect>();
        // The twinkle effect gets three children, each with its own sprite and child component.
        for (int i = 0; i < 3; i++)
        {
            var child = New("Twincle" + i, twincle.transform);
            child.AddComponent<SpriteRenderer>();
            child.AddComponent<TwincleEffect_Child>();
        }
        Resources.Register("Prefab/World/TwincleEffect", twincle);
        var scoreEffect = New("ScoreAdditionEffect", holder.transform);
        scoreEffect.AddComponent<SpriteRenderer>();
        // Not registered by path; it reaches ScoreTM directly through effectPrefab further down.
        scoreEffect.AddComponent<ScoreAdditionEffect>();

        // World
        var background = New("Background");
        var backGround = background.AddComponent<BackGround>();
        background.AddComponent<BackGroundEventListener>();
        // Six background sprites, named Background0 to Background5.
        Set(backGround, "spriteList", Sprites("Background", 6));
        New("Body", background.transform).AddComponent<SpriteRenderer>();

        // Both players start at their title positions; PlayerObject returns the Player component,
        // not the GameObject.
        var playerL = PlayerObject("Player_L", Horizontal.Left, WorldData.playerTitlePosition_L);
        var playerR = PlayerObject("Player_R", Horizontal.Right, WorldData.playerTitlePosition_R);
        // player_L and player_R are written through Set by name, while the launchers and
        // backGround below are public fields assigned directly.
        Set(worldData, "player_L", playerL);
        Set(worldData, "player_R", playerR);
        // The lanterns mirror each other at x -1.9 and 1.9, and both receive the same fire prefab.
        worldData.fireLauncher_L = LanternObject("Lantern_L", Horizontal.Left, -1.9f, fire);
        worldData.fireLauncher_R = LanternObject("Lantern_R", Horizontal.Right, 1.9f, fire);
        worldData.backGround = backGround;

        var tables = New("Tables");
        var tableManager = tables.AddComponent<TableManager>();
        var speed = tables.AddComponent<TableSpeedAdjustment>();
        // The tables sit at y 0 and 18, and each has slots at local y 6, 12 and 18. The first
        // table's slots therefore land at y 6, 12 and 18, the second's at 24, 30 and 36.
        var tableList = new[] { TableObject("Table0", tables.transform, 0f), TableObject("Table1", tables.transform, 18f) };
        Set(tableManager, "rainDrop", rainDrop);
        Set(tableManager, "rainbowRing", rainbowRing);
        Set(tableManager, "tableList", tableList);
        // A new List holding the same two table objects, so both components refer to the same
        // tables.
        Set(speed, "tableList", new List<FallingObjectTable>(tableList));

        // A trigger strip 20 wide and 1 high at y -26, far below both tables.
        var returnTrigger = New("TableReturnTrigger", null, 0f, -26f);
        Box(returnTrigger, 20f, 1f);
        returnTrigger.AddComponent<TableReturnTrigger>();
        var triggerArea = New("TriggerArea");
        // The tag is set before the collider and component are added, so the area carries it from
        // the start.
        triggerArea.tag = "TriggerArea";
        Box(triggerArea, 20f, 0.5f);
        triggerArea.AddComponent<RainDropAnimationTrigger>();

        // The two firewood piles are not mirrored: the left sits at (-1.32, -0.02) and the right
        // at (1.4, 0.26).
        FireWoodObject("FireWood_L", Horizontal.Left, -1.32f, -0.02f);
        FireWoodObject("FireWood_R", Horizontal.Right, 1.4f, 0.26f);
        SmokeObject("ResultSmoke_L", Horizontal.Left, WorldData.playerResultPosition_L);
        SmokeObject("ResultSmoke_R", Horizontal.Right, WorldData.playerResultPosition_R);

        var score = New("ScoreTM", null, 0f, 3f);
        // The score text starts fully transparent (alpha 0).
        score.AddComponent<TextMesh>().color = new Color(1f, 1f, 1f, 0f);
        score.AddComponent<ScoreTM>().effectPrefab = scoreEffect;

        // UI
        var canvas = New("Canvas").transform;
        // Each button raises its EventList event; only the sound it plays differs.
        EventButton("StartButton", canvas, EventList.StartPlay, CallEventButton.Sound.Enter);
        EventButton("CharacterSelectButton", canvas, EventList.ShowCharacterSelect, CallEventButton.Sound.None);
        EventButton("GachaOpenButton", canvas, EventList.ShowGacha, CallEventButton.Sound.None);
        EventButton("PauseButton", canvas, EventList.Pause, CallEventButton.Sound.Enter);
        EventButton("ResumeButton", canvas, EventList.Resume, CallEventButton.Sound.Enter);
        Label<TitleLabel>("TitleBestScore", canvas, PlayerDataType.BestScore);
        Label<TitleLabel>("TitleItemCount", canvas, PlayerDataType.ItemCount);

        var select = New("CharacterSelect", canvas).transform;
        EventButton("CharacterSelectCloseButton", select, EventList.CloseCharacterSelect, CallEventButton.Sound.None);
        // One button per character type, each given its own index as characterID.
        for (int i = 0; i < StaticSetting.characterTypeCount; i++)
        {
            Ui<CharacterButton>("Character_" + i, select).characterID = i;
        }
        var cursor = New("SelectCursor", select);
        cursor.AddComponent<SelectCursor>();
        New("Count", cursor.transform).AddComponent<Text>();
        var selected = New("SelectedCharacter", select);
        selected.AddComponent<SkeletonAnimation>();
        selected.AddComponent<SelectedCharacter>();
        New("Face", selected.transform).AddComponent<SpriteRenderer>();
        var selectWood = New("CharacterSelectFireWood", select);
        selectWood.AddComponent<SkeletonAnimation>();
        // Fully qualified because both Minevo.World and Minevo.CharacterSelect are imported, and
        // both contain a FireWood type.
        selectWood.AddComponent<Minevo.CharacterSelect.FireWood>();

        GachaObjects(canvas);

        // A scene's Text holds its own starting text.
        Label<ResultLabel>("ResultScore", canvas, PlayerDataType.Score).text = "0";
        Label<ResultLabel>("ResultBestScore", canvas, PlayerDataType.BestScore).text = "0";
        var newRecord = New("NewRecord", canvas);
        newRecord.AddComponent<Text>().text = "NEW RECORD";
        newRecord.AddComponent<NewRecordLabel>();
        Ui<Button_Retry>("RetryButton", canvas);
        Ui<Button_Share>("ShareButton", canvas);

        var reward = New("RewardStaging", canvas);
        reward.AddComponent<RewardStaging>();
        EventButton("RewardCloseButton", reward.transform, EventList.EndRewardStaging, CallEventButton.Sound.Enter);

        var backGroundFrame = Ui<BackGroundFrame>("BackGroundFrame", canvas);
        backGroundFrame.controller = backGround;
        // Three frame sprites, named Frame0 to Frame2.
        backGroundFrame.spriteList = Sprites("Frame", 3);

        Ui<TutorialScreen>("TutorialScreen", canvas);
        // Drawn above the rest of the UI and covering the screen, as the blocker's Image is in Unity.
        Ui<RaycastBlocker>("RaycastBlocker", canvas).GetComponent<Image>().coversScreen = true;
    }

    #region Parts

    /// <summary>
    /// The layout is root (Player, collision, listener, body, 0.8 × 0.8 box), then Anim
    /// (PlayerAnimation, PlayerStateController), then Body (skeleton), then Face (sprite). Player
    /// finds the state controller below it, and PlayerAnimation finds the Player above it and the
    /// skeleton and face sprite below, so this nesting must stay.
    /// </summary>
    static Player PlayerObject(string name, Horizontal side, Vector3 position)
    {
        var root = New(name, null, position.x, position.y);
        // Tagged "Player" so the player can be told apart by its tag.
        root.tag = "Player";
        var player = root.AddComponent<Player>();
        player.side = side;
        root.AddComponent<PlayerCollision>();
        root.AddComponent<PlayerEventListener>();
        root.AddComponent<Rigidbody2D>();
        Box(root, 0.8f, 0.8f);
        var anim = New("Anim", root.transform);
        anim.AddComponent<PlayerAnimation>();
        anim.AddComponent<PlayerStateController>();
        var body = New("Body", anim.transform);
        body.AddComponent<SkeletonAnimation>();
        New("Face", body.transform).AddComponent<SpriteRenderer>();
        return player;
    }

    /// <summary>
    /// The lantern hangs at y 4.5 with a FireLauncher child; only the launcher is returned, and it
    /// receives the fire prefab.
    /// </summary>
    static FireLauncher LanternObject(string name, Horizontal side, float x, GameObject fire)
    {
        var root = New(name, null, x, 4.5f);
        root.AddComponent<Lantern>().side = side;
        root.AddComponent<LanternEventListener>();
        var anim = New("Anim", root.transform);
        anim.AddComponent<SkeletonAnimation>();
        anim.AddComponent<LanternAnimation>();
        anim.AddComponent<LanternState>();
        var launcher = New("FireLauncher", root.transform).AddComponent<FireLauncher>();
        launcher.firePrefab = fire;
        return launcher;
    }

    /// <summary>
    /// Each of the three slot heights gets a left slot starting at lane 0 and a right slot starting
    /// at lane 2, so a table has six slots.
    /// </summary>
    static FallingObjectTable TableObject(string name, Transform parent, float y)
    {
        var root = New(name, parent, 0f, y);
        Box(root, 0.2f, 0.2f);
        var table = root.AddComponent<FallingObjectTable>();
        foreach (float slotY in new[] { 6f, 12f, 18f })
        {
            SlotObject(root.transform, slotY, Horizontal.Left, 0);
            SlotObject(root.transform, slotY, Horizontal.Right, 2);
        }
        return table;
    }

    /// <summary>
    /// Each socket's x comes from the runway array: lane 0 uses entries 0 and 1, and lane 2 uses
    /// entries 2 and 3. The array therefore needs at least four entries.
    /// </summary>
    static void SlotObject(Transform table, float y, Horizontal side, int lane)
    {
        var root = New("Slot", table, 0f, y);
        var slot = root.AddComponent<FallingObjectSlot>();
        slot.side = side;
        Set(slot, "socket_L", New("Socket_L", root.transform, WorldData.runwayPositionXArray[lane], 0f));
        Set(slot, "socket_R", New("Socket_R", root.transform, WorldData.runwayPositionXArray[lane + 1], 0f));
    }

    /// <summary>
    /// Tagged "Item" like the rainbow ring. The Ring child cycles through five sprites, FireRing0
    /// to FireRing4.
    /// </summary>
    static GameObject FirePrefab(Transform holder)
    {
        var root = New("Fire", holder);
        root.tag = "Item";
        root.AddComponent<Fire>();
        // Catchable only while falling: FireState_Fall switches it on.
        root.AddComponent<FireCollision>().enabled = false;
        root.AddComponent<FireEventListener>();
        root.AddComponent<Rigidbody2D>();
        Box(root, 0.6f, 0.6f);
        var body = New("Body", root.transform);
        body.AddComponent<SkeletonAnimation>();
        body.AddComponent<FireAnimation>();
        body.AddComponent<FireState>();
        var ring = New("Ring", root.transform);
        ring.AddComponent<SpriteRenderer>();
        Set(ring.AddComponent<FireRing>(), "spriteList", Sprites("FireRing", 5));
        return root;
    }

    static GameObject RainDropPrefab(Transform holder)
    {
        var root = New("RainDrop", holder);
        // Tagged "Obstacle", which sets it apart from the "Item" pickups.
        root.tag = "Obstacle";
        New("Body", root.transform).AddComponent<SkeletonAnimation>();
        root.AddComponent<RainDrop>();
        root.AddComponent<RainDropAnimation>();
        root.AddComponent<RainDropState>();
        root.AddComponent<RainDropCollision>();
        root.AddComponent<Rigidbody2D>();
        Box(root, 0.6f, 0.6f);
        return root;
    }

    static GameObject RainbowRingPrefab(Transform holder)
    {
        var root = New("RainbowRing", holder);
        root.tag = "Item";
        root.AddComponent<RainbowRing>();
        root.AddComponent<RainbowRingCollision>();
        root.AddComponent<Rigidbody2D>();
        Box(root, 0.6f, 0.6f);
        New("Ring", root.transform).AddComponent<SpriteRenderer>();
        return root;
    }

    static void FireWoodObject(string name, Horizontal side, float x, float y)
    {
        var root = New(name, null, x, y);
        root.AddComponent<SkeletonAnimation>();
        root.AddComponent<Minevo.World.FireWood>().side = side;
    }

    static void SmokeObject(string name, Horizontal side, Vector3 position)
    {
        var root = New(name, null, position.x, position.y);
        root.AddComponent<SkeletonAnimation>();
        root.AddComponent<ResultSmoke>().side = side;
    }

    /// <summary>
    /// The gacha screen holds the machine with its animation and result as children, plus the
    /// label, background, banner, buttons and fire label as siblings. The label and the animation
    /// receive references to the machine and to the fade image through Set.
    /// </summary>
    static void GachaObjects(Transform canvas)
    {
        var screen = New("GachaScreen", canvas);
        screen.AddComponent<CanvasGroup>();
        screen.AddComponent<GachaScreen>();
        var machine = New("GachaMachine", screen.transform).AddComponent<GachaMachine>();
        var fade = New("GachaFade", screen.transform).AddComponent<Image>();
        // A white fade image that starts fully transparent.
        fade.color = new Color(1f, 1f, 1f, 0f);
        var animation = New("GachaAnimation", machine.transform);
        animation.AddComponent<SkeletonAnimation>();
        Set(animation.AddComponent<GachaAnimation>(), "fadeImage", fade);
        var result = New("GachaResult", machine.transform);
        result.AddComponent<GachaResult>();
        var body = New("Body", result.transform);
        body.AddComponent<SkeletonAnimation>();
        New("Face", body.transform).AddComponent<SpriteRenderer>();

        var label = New("GachaResultLabel", screen.transform);
        label.AddComponent<CanvasGroup>();
        var resultLabel = label.AddComponent<GachaResultLabel>();
        Set(resultLabel, "machine", machine);
        Set(resultLabel, "nameText", New("Name", label.transform).AddComponent<Text>());
        var newText = New("New", label.transform).AddComponent<Text>();
        newText.text = "NEW";
        // The "NEW" text is created hidden.
        newText.enabled = false;
        Set(resultLabel, "newText", newText);

        var gachaBackGround = New("GachaBackGround", screen.transform);
        gachaBackGround.AddComponent<SpriteRenderer>();
        gachaBackGround.AddComponent<GachaBackGround>();
        Ui<GachaBanner>("GachaBanner", screen.transform);
        var gachaButton = Ui<GachaButton>("GachaButton", screen.transform);
        gachaButton.costText = New("Cost", gachaButton.transform).AddComponent<Text>();
        gachaButton.announceText = New("Announce", gachaButton.transform).AddComponent<Text>();
        Ui<GachaCloseButton>("GachaCloseButton", screen.transform);
        var fireLabel = New("GachaFireLabel", screen.transform);
        fireLabel.AddComponent<Text>();
        fireLabel.AddComponent<GachaFireLabel>();
        EventButton("GachaResultCloseButton", screen.transform, EventList.CloseGachaResult, CallEventButton.Sound.Back);
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Parenting with worldPositionStays false, then setting localPosition, makes x and y offsets
    /// from the parent. With no parent they are world coordinates. z is always 0.
    /// </summary>
    static GameObject New(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static void Box(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        // Every collider made here is a trigger.
        box.isTrigger = true;
        box.size = new Vector2(width, height);
    }

    static AudioSource Source(string clip, Transform parent)
    {
        var source = New(clip, parent).AddComponent<AudioSource>();
        // The clip is given only a name, which matches its object's name.
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static List<Sprite> Sprites(string name, int count)
    {
        var list = new List<Sprite>();
        // Names run from the given name plus 0 upward; for example, Sprites("Frame", 3) gives
        // Frame0, Frame1 and Frame2. A count of 0 gives an empty list.
        for (int i = 0; i < count; i++) list.Add(new Sprite { name = name + i });
        return list;
    }

    // A UI object: an Image to catch taps, and the component T.
    static T Ui<T>(string name, Transform parent) where T : Component
    {
        var go = New(name, parent);
        // The Image is added before T, so T finds an Image already on the object.
        go.AddComponent<Image>();
        return go.AddComponent<T>();
    }

    static void EventButton(string name, Transform parent, EventList targetEvent, CallEventButton.Sound sound)
    {
        var button = Ui<CallEventButton>(name, parent);
        button.targetEvent = targetEvent;
        button.sound = sound;
    }

    /// <summary>
    /// T must declare a displayType field somewhere in its class chain, or Set throws. The Text is
    /// returned rather than T.
    /// </summary>
    static Text Label<T>(string name, Transform parent, PlayerDataType type) where T : MonoBehaviour
    {
        var go = New(name, parent);
        var text = go.AddComponent<Text>();
        Set(go.AddComponent<T>(), "displayType", type);
        return text;
    }

    // Sets a serialized field as the editor's inspector would, private ones included.
    static void Set(object target, string field, object value)
    {
        // Walks up the base types, because GetField on a derived type does not return private
        // fields declared on its base classes.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                // Stops at the first class in the chain that declares the field, so a field with
                // the same name in a derived class wins.
                info.SetValue(target, value);
                return;
            }
        }
        // Reached only when no class in the chain declares the field, for example after a typo or
        // a rename.
        throw new MissingFieldException(target.GetType().Name, field);
    }

    #endregion
}
