/*
 * Builds each scene's objects in code when Host loads it. Launch resets Host and the sign-in
 * service, seeds Random with 1, names layers 8 and 10, registers BuildPreloader and BuildMainGame
 * as scenes 0 and 1, and loads scene 0. BuildMainGame first makes an inactive Prefabs root and a
 * score popup under it, kept in the static fields prefabs and scorePopup, because BuildPlayer,
 * BuildTerrain and BuildGameOver parent their templates there and every pickup takes that popup.
 * Small helpers create objects with listed component types, then callers wire the inspector fields
 * by hand.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part for this game: registers its two scenes and layers and builds each
/// scene from code when it loads. Art is blank placeholders; the inspector values make a run playable.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by BuildMainGame and inactive, so every template parented here is inactive in the
    /// hierarchy; it must exist before any builder that passes prefabs as a parent runs.
    /// </summary>
    static Transform prefabs;
    /// <summary>
    /// The one popup template handed to every Pickup; BuildMainGame sets it before BuildTerrain
    /// calls Pickup, otherwise the pickups would receive null.
    /// </summary>
    static GameObject scorePopup;

    /// <summary>A fresh process: registers the scenes and loads the first.</summary>
    public static void Launch()
    {
        // Host and the Play Games state are reset before anything is registered, so each Launch
        // starts as a fresh process; ResetAll also clears Social.Active.
        Host.Reset();
        PlayGamesPlatform.ResetAll();
        // A fixed seed makes Unity's random choices repeat from run to run, so the same command
        // script gives the same game.
        UnityEngine.Random.InitState(1);
        // These numbers must agree with the builders: BuildTerrain puts the segment template on 8
        // and BuildPlayer puts the player on 10.
        LayerMask.SetLayerName(8, "Platform");
        LayerMask.SetLayerName(10, "Player");
        // Index 0 is loaded first, so the preloader scene is the one that appears at launch.
        Host.RegisterScene("Preloader", 0, BuildPreloader);
        Host.RegisterScene("MainGame", 1, BuildMainGame);
        Host.LoadScene(0);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the object's local transform under the new
    /// parent instead of preserving world coordinates; a null parent leaves it at the scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// Prepends RectTransform so UI objects have it from creation; for example (Image, Button)
    /// becomes (RectTransform, Image, Button), and an empty list gives only RectTransform.
    /// </summary>
    static GameObject MakeUI(string name, Transform parent, params Type[] components)
    {
        var types = new Type[components.Length + 1];
        types[0] = typeof(RectTransform);
        components.CopyTo(types, 1);
        return Make(name, parent, types);
    }

    /// <summary>
    /// Returns the Text component rather than the object, so callers can assign it to Text fields
    /// directly or take its rectTransform.
    /// </summary>
    static Text MakeText(string name, Transform parent, string text)
    {
        var t = MakeUI(name, parent, typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every button also gets an Image and IPointerEnterSound; Commands.Click skips a button whose
    /// Image is disabled, so hiding that image is enough to block clicks.
    /// </summary>
    static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        var b = MakeUI(name, parent, typeof(Image), typeof(Button), typeof(IPointerEnterSound)).GetComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Each call makes a new Sprite of the given size, so no two objects share one.
    /// </summary>
    static Sprite Blank(float width, float height) { return new Sprite("Blank", width, height); }

    static GameObject SpriteObject(string name, Transform parent, float width, float height, params Type[] components)
    {
        var go = Make(name, parent, components);
        go.AddComponent<SpriteRenderer>().sprite = Blank(width, height);
        return go;
    }

    /// <summary>
    /// The duration is set before any extra component is added, and the ParticleSystem is returned,
    /// so callers that need the object take .gameObject.
    /// </summary>
    static ParticleSystem Effect(string name, Transform parent, float duration, params Type[] components)
    {
        var go = Make(name, parent, typeof(ParticleSystem));
        var ps = go.GetComponent<ParticleSystem>();
        ps.duration = duration;
        foreach (Type t in components) go.AddComponent(t);
        return ps;
    }

    /// <summary>
    /// Replaces the collider shape with a rectangle listed counter-clockwise from bottom-left in
    /// local space; for example (-1, -0.5, 4, 0.5) gives a 5 by 1 box reaching 4 units right of the
    /// origin and 1 unit left.
    /// </summary>
    static PolygonCollider2D Box(GameObject go, float left, float bottom, float right, float top)
    {
        var c = go.AddComponent<PolygonCollider2D>();
        c.points = new[] { new Vector2(left, bottom), new Vector2(right, bottom), new Vector2(right, top), new Vector2(left, top) };
        return c;
    }

    /// <summary>
    /// The loading scene: the fill bar starts empty at fillAmount 0 and is handed to the Preloader
    /// made last.
    /// </summary>
    static void BuildPreloader()
    {
        Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        var canvas = MakeUI("Canvas", null);
        MakeText("Loading", canvas.transform, "Loading...");
        var bar = MakeUI("FillBar", canvas.transform, typeof(Image)).GetComponent<Image>();
        bar.fillAmount = 0f;
        bar.material = new Material { name = "FlashBar" };
        Make("Preloader", null, typeof(Preloader)).GetComponent<Preloader>().FillBar = bar;
    }

    /// <summary>
    /// Order matters here: the prefab root and popup come first because later templates parent to
    /// prefabs and pickups take scorePopup, and the player exists before the camera's follow target
    /// is set.
    /// </summary>
    static void BuildMainGame()
    {
        prefabs = Make("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        scorePopup = Make("ScorePopup", prefabs, typeof(TextMesh), typeof(TimedDestroy));
        scorePopup.GetComponent<TimedDestroy>().DeathTime = 1.2f;

        var camera = Make("Main Camera", null, typeof(Camera), typeof(CameraShaker), typeof(LerpedMovementCustom));
        camera.tag = "MainCamera";
        // The x 4 and z -10 here equal the offsetX and customZPos given to the follow script
        // below.
        camera.transform.position = new Vector3(4f, 1f, -10f);

        // BuildPlayer must run after prefabs is set, since its jump and land effects are parented
        // there.
        GameObject player = BuildPlayer();
        var follow = camera.GetComponent<LerpedMovementCustom>();
        follow.DesiredTransform = player.transform;
        follow.offsetX = 4f;
        follow.offsetY = 1f;
        follow.customZPos = -10f;
        follow.Rate = 0.2f;

        // BuildScenery takes the camera transform so the sky can follow it.
        BuildTerrain();
        BuildScenery(camera.transform);

        var milestones = Make("Milestones", null, typeof(MilestoneController)).GetComponent<MilestoneController>();
        milestones.Interval = 24f;
        milestones.PrefabMilestone = Make("Milestone", prefabs, typeof(Milestone));
        var marker = milestones.PrefabMilestone.GetComponent<Milestone>();
        marker.LeftScreenLimit = -100f;
        marker.originalColor = new Color(1f, 1f, 1f, 0.5f);
        // The milestone template gets a LineRenderer child 0.5 wide.
        Make("Line", milestones.PrefabMilestone.transform, typeof(LineRenderer)).GetComponent<LineRenderer>().startWidth = 0.5f;

        var employees = Make("OtherEmployees", null, typeof(OtherEmployees)).GetComponent<OtherEmployees>();
        employees.EmployeeNamePrefab = Make("EmployeeName", prefabs, typeof(TextMesh), typeof(DestroyOnExitScreen)).GetComponent<TextMesh>();
        employees.EmployeeNamePrefab.GetComponent<DestroyOnExitScreen>().LeftLimit = -100f;

        Make("PreGame", null, typeof(PreGameController));
        Make("Ads", null, typeof(GoogleAdsBanner));

        // The spike template's DeathTime and its sprite's Duration are both 1.5, and the fade in
        // of 0.3 plus the fade out of 0.5 fit inside that.
        var spawner = Make("HeightSpawner", null, typeof(HeightSpawner)).GetComponent<HeightSpawner>();
        spawner.prefabToSpawn = Make("Spike", prefabs, typeof(TimedDestroy));
        spawner.prefabToSpawn.GetComponent<TimedDestroy>().DeathTime = 1.5f;
        var spike = SpriteObject("SpikeSprite", spawner.prefabToSpawn.transform, 0.5f, 0.5f, typeof(SpikeFeedback)).GetComponent<SpikeFeedback>();
        spike.Duration = 1.5f;
        spike.FadeInDuration = 0.3f;
        spike.FadeOutDuration = 0.5f;
        spike.Displacement = new Vector3(0f, 0.5f, 0f);
        spike.DestroyOnComplete = true;
        // The spawner ranges come in min and max pairs: player heights 4 to 1000, gaps 2 to 4, x
        // offsets 6 to 9 and y offsets -1 to 1.
        spawner.playerMinHeight = 4f;
        spawner.playerMaxHeight = 1000f;
        spawner.minInterval = 2f;
        spawner.maxInterval = 4f;
        spawner.minOffsetX = 6f;
        spawner.maxOffsetX = 9f;
        spawner.minOffsetY = -1f;
        spawner.maxOffsetY = 1f;

        BuildCanvas();
    }

    static GameObject BuildPlayer()
    {
        // The sprite is 0.8 by 1.6; the circle of radius 0.3 shifted down 0.5 spans y -0.8 to -0.2
        // from the centre, so its bottom meets the sprite's bottom edge at -0.8.
        var go = SpriteObject("Player", null, 0.8f, 1.6f, typeof(Rigidbody2D), typeof(Animator), typeof(CircleCollider2D));
        go.tag = "Player";
        // Layer 10 is the one Launch names Player; Commands.AnimationEvents reads the Rigidbody2D
        // and Animator created here.
        go.layer = 10;
        go.transform.position = new Vector3(0f, 1.5f, 0f);
        var feet = go.GetComponent<CircleCollider2D>();
        feet.radius = 0.3f;
        feet.offset = new Vector2(0f, -0.5f);
        var p = go.AddComponent<Player>();
        p.MovementSpeed = 6f;
        p.defaultJumpForce = 300f;
        p.HeightModifier = 10f;
        p.HeightOffset = -3f;
        p.midXmin = 0f;
        p.midXmax = 3f;
        Effect("SinkFX", go.transform, 1f);
        // Insurance and dive effects are children of the player, while the jump and land effects
        // below are DestroyPS templates under prefabs.
        p.insuranceFX = Effect("InsuranceFX", go.transform, 1f);
        p.diveFX = Effect("DiveFX", go.transform, 0.5f);
        p.jumpFX = Effect("JumpFX", prefabs, 0.5f, typeof(DestroyPS)).gameObject;
        p.landFX = Effect("LandFX", prefabs, 0.5f, typeof(DestroyPS)).gameObject;
        return go;
    }

    static void BuildTerrain()
    {
        // Only DifficultyController is listed, yet the next line reads a SegmentController from
        // this object and uses it at once, so the setup depends on that component arriving
        // together with DifficultyController.
        var terrain = Make("Terrain", null, typeof(DifficultyController));
        var segments = terrain.GetComponent<SegmentController>();
        segments.StartSegments = 30;
        segments.StartPoint = new Vector3(-10f, 0f, 0f);
        segments.SegmentWidth = 1f;
        segments.SegmentHeightLower = -30f;
        segments.SegmentHeightUpper = 0f;
        segments.TerrainParent = Make("Segments", terrain.transform);
        segments.GradientNoise = new Vector2(-0.3f, 0.3f);
        segments.MatIncrement = new Material { name = "Increment" };
        segments.MatDecrement = new Material { name = "Decrement" };
        segments.MatStagnant = new Material { name = "Stagnant" };
        segments.MatPit = new Material { name = "Pit" };
        segments.EndPointPs = Effect("EndIndicator", null, 1f).gameObject;
        segments.UpPS = Effect("Up", segments.EndPointPs.transform, 1f);
        segments.DownPS = Effect("Down", segments.EndPointPs.transform, 1f);

        // PolygonFill is read from this template although it is not in the list, so it likewise
        // depends on arriving with one of the listed components.
        var seg = Make("Segment", prefabs, typeof(MeshRenderer), typeof(Segment), typeof(DrawInEdit));
        // Layer 8 is the one Launch names Platform.
        seg.layer = 8;
        seg.GetComponent<Segment>().LeftResetLimit = -100f;
        seg.GetComponent<PolygonFill>().TopUV = 1f;
        segments.PrefabSegment = seg;

        var d = terrain.GetComponent<DifficultyController>();
        d.HeightDifficultyModifier = 0.05f;
        d.GradientModifer = 0.2f;
        // Bull drops pair a negative difficulty change with a positive gradient and Bear drops the
        // reverse; Drop picks the graph type from the gradient's sign, so Bull1's 1.5 gives Bull
        // and Bear1's -1.5 gives Bear.
        d.Bull1 = Drop("Bull1", -0.1f, 1.5f, 1.5f);
        d.Bull2 = Drop("Bull2", -0.2f, 2f, 2f);
        d.Bull3 = Drop("Bull3", -0.3f, 2.5f, 2.5f);
        d.Bear1 = Drop("Bear1", 0.2f, -1.5f, 1.5f);
        d.Bear2 = Drop("Bear2", 0.3f, -2f, 2f);
        d.Bear3 = Drop("Bear3", 0.4f, -2.5f, 2.5f);
        // Bird and Alien are score-decreasing pickups worth 15 and 30, moving at zigzag speeds -1
        // and -2.
        d.Bird = Enemy("Bird", GenericPickup.PickupIds.Bird, 15, -1f);
        d.Alien = Enemy("Alien", GenericPickup.PickupIds.Alien, 30, -2f);
        d.BirdminY = -50f;
        d.BirdmaxY = 30f;
        // A straight line from (0, 6) to (2, 3): evaluated at 1 it gives 4.5.
        d.PitFrequency = AnimationCurve.Linear(0f, 6f, 2f, 3f);
        d.PitVariance = new Vector2(0f, 2f);
        d.PitSize = new Vector2(0.3f, 0.5f);
        d.PitPrefab = Make("Pit", prefabs, typeof(TimedDestroy));
        d.PitPrefab.GetComponent<TimedDestroy>().DeathTime = 20f;
        // Made inside the pit template so every copy of a pit carries its own kill box, spanning x
        // -1 to 4 and y -0.5 to 0.5 around the pit's origin.
        Box(Make("KillZone", d.PitPrefab.transform, typeof(KillZone)), -1f, -0.5f, 4f, 0.5f);
        d.PrefabMoneyBig = Pickup("MoneyBig", GenericPickup.PickupIds.Money, PickupType.IncreaseScore, 20);
        d.PrefabMoneyMed = Pickup("MoneyMed", GenericPickup.PickupIds.Money, PickupType.IncreaseScore, 10);
        d.PrefabMoneySmall = Pickup("MoneySmall", GenericPickup.PickupIds.Money, PickupType.IncreaseScore, 5);
        d.MoneyGroundRandomOffset = new Vector2(0.5f, 1.5f);
        // Insurance uses IncreaseScore with an amount of 0, so its scoreAffector is zero and its
        // own setting is insuranceDuration 10.
        d.prefabInsurance = Pickup("Insurance", GenericPickup.PickupIds.Insurance, PickupType.IncreaseScore, 0);
        d.prefabInsurance.GetComponent<GenericPickup>().insuranceDuration = 10f;
        var floating = d.prefabInsurance.AddComponent<FloatScript>();
        floating.offset = 0.3f;
        floating.offsetTime = 0.8f;
        floating.tweenStyle = LeanTweenType.easeInOutCubic;
    }

    /// <summary>
    /// Builds a trigger drop under prefabs; a gradient of exactly 0 fails the greater-than test and
    /// would be typed Bear.
    /// </summary>
    static GameObject Drop(string name, float difficulty, float gradient, float duration)
    {
        var go = SpriteObject(name, prefabs, 0.8f, 0.8f, typeof(Animator), typeof(CircleCollider2D), typeof(GenericPickupScript), typeof(DestroyOnExitScreen));
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        go.GetComponent<DestroyOnExitScreen>().LeftLimit = -100f;
        var s = go.GetComponent<GenericPickupScript>();
        s.GraphType = gradient > 0 ? GenericPickupScript.GraphTypes.Bull : GenericPickupScript.GraphTypes.Bear;
        s.DifficultyMod = difficulty;
        s.GradientMod = gradient;
        s.Duration = duration;
        s.DestroyDelay = 0.5f;
        // Each drop gets its own effect template, named after it (Bull1FX, Bear2FX and so on) and
        // kept under prefabs.
        s.CreateOnTrigger = Effect(name + "FX", prefabs, 1f, typeof(DestroyPS)).gameObject;
        return go;
    }

    /// <summary>
    /// Shared by money, insurance and the enemies: a 0.6 by 0.6 sprite whose trigger radius 0.3 is
    /// half its width, all pointing at the one scorePopup template.
    /// </summary>
    static GameObject Pickup(string name, GenericPickup.PickupIds id, PickupType mode, int amount)
    {
        var go = SpriteObject(name, prefabs, 0.6f, 0.6f, typeof(CircleCollider2D));
        go.GetComponent<CircleCollider2D>().isTrigger = true;
        go.GetComponent<CircleCollider2D>().radius = 0.3f;
        var p = go.AddComponent<GenericPickup>();
        p.PickupId = id;
        p.pickupMode = mode;
        p.scoreAffector = amount;
        p.ScoreText = scorePopup;
        return go;
    }

    /// <summary>
    /// Starts from a DecreaseScore pickup, adds an Animator and a ZigzagMovement, and stores that
    /// movement on the GenericPickup so the pickup can reach it.
    /// </summary>
    static GameObject Enemy(string name, GenericPickup.PickupIds id, int amount, float speed)
    {
        GameObject go = Pickup(name, id, PickupType.DecreaseScore, amount);
        go.AddComponent<Animator>();
        var zigzag = go.AddComponent<ZigzagMovement>();
        zigzag.speed = speed;
        zigzag.zigzagspeed = 3f;
        zigzag.zigzagdistance = 0.5f;
        go.GetComponent<GenericPickup>().zigzagComponent = zigzag;
        return go;
    }


    static void BuildScenery(Transform camera)
    {
        var sky = Make("Sky", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(MoveTexture), typeof(LerpMovement));
        sky.GetComponent<MeshRenderer>().sharedMaterial = new Material { name = "Sky" };
        sky.GetComponent<MoveTexture>().SubTextureName = "_MainTex";
        sky.GetComponent<MoveTexture>().scrollSpeed = new Vector2(0.02f, 0f);
        sky.GetComponent<LerpMovement>().DesiredTransform = camera;
        // The sky is given the camera as its DesiredTransform with Rate 1, while its material
        // scrolls sideways at 0.02.
        sky.GetComponent<LerpMovement>().Rate = 1f;

        var clouds = Make("Clouds", null, typeof(SuperScrollingBG)).GetComponent<SuperScrollingBG>();
        clouds.Background = SpriteObject("Cloud", clouds.transform, 20f, 5f);
        clouds.Background.transform.position = new Vector3(0f, 4f, 5f);
        clouds.RelativeSpeed = new Vector2(0.3f, 0f);
        // The single cloud sprite is 20 by 5 at depth 5, scrolling at 0.3 relative speed with a
        // reset limit of -750.
        clouds.ResetLimit = -750f;

        var hills = Make("Hills", null, typeof(ScrollingScript)).GetComponent<ScrollingScript>();
        hills.speed = new Vector2(0.5f, 0f);
        hills.isLooping = true;
        // Three 10-wide hills placed edge to edge at x -6, 4 and 14, at depth 8 behind the play
        // area.
        for (int i = 0; i < 3; i++)
            SpriteObject("Hill" + (i + 1), hills.transform, 10f, 4f).transform.position = new Vector3(-6f + 10f * i, -1f, 8f);

        var far = Make("Skyline", null, typeof(BGScroller)).GetComponent<BGScroller>();
        far.speed = new Vector2(0.2f, 0f);
        far.offset = new Vector2(4f, 0f);
        far.movementLimit = -2f;
        // Three 6-wide building sprites, assigned to left, right and last in creation order.
        far.leftSideBG = SpriteObject("Building1", far.transform, 6f, 6f).transform;
        far.rightSideBG = SpriteObject("Building2", far.transform, 6f, 6f).transform;
        far.lastSideBG = SpriteObject("Building3", far.transform, 6f, 6f).transform;
    }

    /// <summary>
    /// Children are created in this order under the canvas: HUD, menu, pause overlay with its pause
    /// button, game over panel, and the Fader last.
    /// </summary>
    static void BuildCanvas()
    {
        Transform canvas = MakeUI("Canvas", null).transform;

        var hud = MakeUI("HUD", canvas, typeof(HUDScript)).GetComponent<HUDScript>();
        hud.MoneyText = MakeText("Money", hud.transform, "");
        hud.GainLossText = MakeText("GainLoss", hud.transform, "").rectTransform;
        hud.MilestoneText = MakeText("MilestoneText", hud.transform, "").rectTransform;
        MakeText("STOCK PRICE", hud.transform, "");
        MakeText("NEXT MILESTONE", hud.transform, "");
        // The popup curve rises from 0 to 1 by 0.3, holds at 1 until 0.7 and falls back to 0 at 1;
        // for example it gives 1 at 0.5.
        hud.milestonepopinout = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f), new Keyframe(0.7f, 1f), new Keyframe(1f, 0f));
        hud.ScoreDecrementAmount = 2;
        hud.ScoreDecrementDelay = 2;

        BuildMenu(canvas);

        // The overlay itself is the resume button; it stays active and takes taps only while its
        // image shows.
        var overlay = MakeUI("Resume", canvas, typeof(Image), typeof(Button), typeof(IPointerEnterSound), typeof(PauseMenuScript)).GetComponent<PauseMenuScript>();
        overlay.pauseText = MakeText("PauseText", overlay.transform, "PAUSED");
        overlay.GetComponent<Button>().onClick.AddListener(overlay.TogglePaused);
        // Both the overlay and the Pause button call TogglePaused; the button starts at scale
        // zero, but Commands.Click checks only enabled flags, not scale, so a click command still
        // reaches it.
        overlay.Pausebutton = MakeButton("Pause", canvas, overlay.TogglePaused);
        overlay.Pausebutton.transform.localScale = Vector3.zero;

        BuildGameOver(canvas);

        MakeUI("Fader", canvas, typeof(Image), typeof(Fader));
    }

    static void BuildMenu(Transform canvas)
    {
        var menuObject = MakeUI("Menu", canvas);
        menuObject.transform.localPosition = new Vector3(0f, -800f, 0f);
        var menu = menuObject.AddComponent<MenuScript>();
        Transform m = menuObject.transform;

        menu.RTStartScreen = MakeUI("StartScreen", m).GetComponent<RectTransform>();
        Transform start = menu.RTStartScreen;
        var title = MakeText("Title", start, "OFFICE RUNNER");
        // The title starts fully transparent, and its FadeInUI is given white as the final colour
        // over 1 second.
        title.color = new Color(1f, 1f, 1f, 0f);
        var fade = title.gameObject.AddComponent<FadeInUI>();
        fade.FinalColor = Color.white;
        fade.Duration = 1f;
        menu.PlayButton = MakeButton("Play", start, menu.StartGame).gameObject;
        menu.HTPButton = MakeButton("How to play", start, menu.ToggleHowToPlayWindow).gameObject;
        menu.CreditsButton = MakeButton("Credits", start, menu.ToggleCreditsWindow).gameObject;
        menu.Achievements = MakeButton("Achievements", start, menu.ToggleAchievementsWindow);
        menu.Leaderboards = MakeButton("Leaderboards", start, menu.ToggleLeaderboardsWindow);
        MakeButton("Sign in", start, menu.TryNewLogin);
        menu.SignInStatus = MakeText("SignInStatus", start, "");
        // OriginVector is set before the windows are made because each window is placed at it
        // right after creation, at (0, -1000).
        menu.OriginVector = new Vector3(0f, -1000f, 0f);
        menu.TweenDuration = 0.5f;
        menu.HTPWindow = MakeUI("HowToPlayWindow", start).GetComponent<RectTransform>();
        menu.HTPWindow.localPosition = menu.OriginVector;
        MakeText("HowToPlay", menu.HTPWindow, "Tap to jump, tap again in the air to dive.");
        menu.CreditsWindow = MakeUI("CreditsWindow", start).GetComponent<RectTransform>();
        menu.CreditsWindow.localPosition = menu.OriginVector;
        MakeText("CreditsText", menu.CreditsWindow, "Made by a small game studio.");

        menu.RTPregame = MakeUI("Pregame", m).GetComponent<RectTransform>();
        RectTransform[] logos = new RectTransform[6];
        // Six logo images under the Pregame panel, assigned to Logo1 through Logo6 in order.
        for (int i = 0; i < 6; i++) logos[i] = MakeUI("Logo" + (i + 1), menu.RTPregame, typeof(Image)).GetComponent<RectTransform>();
        menu.Logo1 = logos[0]; menu.Logo2 = logos[1]; menu.Logo3 = logos[2];
        menu.Logo4 = logos[3]; menu.Logo5 = logos[4]; menu.Logo6 = logos[5];
        menu.CDText = MakeText("Countdown", menu.RTPregame, "").rectTransform;
    }

    static void BuildGameOver(Transform canvas)
    {
        var panel = MakeUI("GameOver", canvas, typeof(GameOverScript)).GetComponent<GameOverScript>();
        Transform p = panel.transform;
        panel.GameText = MakeText("GAME", p, "GAME");
        panel.OverText = MakeText("OVER", p, "OVER");
        panel.YearLabelText = MakeText("YearLabel", p, "Survived");
        panel.YearValueText = MakeText("YearValue", p, "");
        panel.YearPostfixText = MakeText("YearPostfix", p, "years");
        panel.HighestMoneyLabelText = MakeText("HighestMoneyLabel", p, "Highest money");
        panel.HighestMoneyValueText = MakeText("HighestMoneyValue", p, "");
        panel.AccuMoneyLabelText = MakeText("AccuMoneyLabel", p, "Wealth accumulated");
        panel.AccuMoneyValueText = MakeText("AccuMoneyValue", p, "");
        panel.FinalScoreLabelText = MakeText("FinalScoreLabel", p, "Final score");
        // One Text serves as both FinalScoreValueText and ScoreText, so both fields always show
        // the same value.
        panel.FinalScoreValueText = panel.ScoreText = MakeText("FinalScore", p, "");
        panel.PlayerTitle = MakeText("PlayerTitle", p, "");
        MakeButton("Skip", p, panel.HandleSkipScoreTween);
        panel.RestartButton = MakeButton("Restart", p, panel.RestartGame).GetComponent<RectTransform>();
        panel.QuitButton = MakeButton("Quit", p, panel.QuitGame).GetComponent<RectTransform>();
        // The burst uses DestroyPS, while the fountain uses DestroyPSOptimized, whose ps field is
        // pointed back at the fountain's own ParticleSystem.
        panel.coinBurst = Effect("CoinBurst", prefabs, 1f, typeof(PSLayer), typeof(DestroyPS)).gameObject;
        var fountain = Effect("CoinFountain", prefabs, 2f, typeof(PSLayer), typeof(DestroyPSOptimized));
        fountain.GetComponent<DestroyPSOptimized>().ps = fountain;
        panel.coinFountain = fountain.gameObject;
        panel.fountainsToSpawn = 1;
        // Ten separate blank sprites at the player's size of 0.8 by 1.6, one for each playerSprite
        // field.
        panel.playerSprite1 = Blank(0.8f, 1.6f); panel.playerSprite2 = Blank(0.8f, 1.6f);
        panel.playerSprite3 = Blank(0.8f, 1.6f); panel.playerSprite4 = Blank(0.8f, 1.6f);
        panel.playerSprite5 = Blank(0.8f, 1.6f); panel.playerSprite6 = Blank(0.8f, 1.6f);
        panel.playerSprite7 = Blank(0.8f, 1.6f); panel.playerSprite8 = Blank(0.8f, 1.6f);
        panel.playerSprite9 = Blank(0.8f, 1.6f); panel.playerSprite10 = Blank(0.8f, 1.6f);
    }
}
