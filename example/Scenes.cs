using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The two scenes, built in code as their scene files would build them, and registered by name.
/// World units: the ground's top is at y = -3; the camera shows 10 units of height on a 1280 x 720
/// screen. UI positions are screen pixels from the bottom left.
/// </summary>
public static class Scenes
{
    public const string Main = "Main Menu";
    public const string Tutorial = "BasicTutorialToMove";
    public const int PlayerLayer = 8, GroundLayer = 9, EnemyLayer = 10, KillLayer = 11, CheckpointLayer = 12;
    const float PlayerY = -2.2f;

    public static void Register()
    {
        Engine.RegisterScene(Main, BuildMain);
        Engine.RegisterScene(Tutorial, BuildTutorial);
    }

    /// <summary>An enemy whose animator plays its death, then disables it.</summary>
    static GameObject Enemy(string name, bool seeksWaypoints, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject enemy = Obj(name, x, y, parent, EnemyLayer, "Enemy");
        enemy.Body(0);
        enemy.Box(1, 1, true);
        GameObject model = Obj("Model", x, y, enemy.transform);
        model.AddComponent<SkinnedMeshRenderer>();
        model.AddComponent<CharacterRootInfo>().BaseObject = enemy;
        Animator animator = model.AddComponent<Animator>();
        animator.AddState("Die", 0.5f, seeksWaypoints ? new StateMachineBehaviour[] { new MarkDisable(), new StopTracking() } : new[] { new MarkDisable() });
        animator.AddState("Disable", 0.1f, new DisableEnemy { resetParametreNames = new[] { "Die", "Disable" } });
        if (seeksWaypoints)
        {
            var seeker = enemy.AddComponent<WaypointSeeker>();
            enemy.AddComponent<WaypointEnemyDeath>().Set("seeker", seeker);
        }
        else
        {
            enemy.AddComponent<BasicEnemyDeath>();
        }
        return enemy;
    }

    static void BuildMain()
    {
        Obj("SaveManager").AddComponent<SaveManager>();
        Obj("SettingsManager").AddComponent<SettingsManager>();

        Transform audio = Obj("Audio Sources").transform;
        AudioSource Sound(string name, string tag = "audio_sound") => Obj(name, parent: audio, tag: tag).AddComponent<AudioSource>();
        AudioSource music = Sound("Music", "audio_music");
        music.Play();

        GameObject cameraObject = Obj("Main Camera", tag: "MainCamera");
        cameraObject.transform.position = new Vector3(0, 0, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CameraController>().followPlayer = true;
        cameraObject.AddComponent<CamShake>().shakeTimer = -1;
        GameObject impact = Obj("TouchImpact").Inactive();
        impact.AddComponent<SpriteRenderer>();
        var touchImpact = cameraObject.AddComponent<TouchImpactScript>();
        touchImpact.impact = impact;
        var tracking = cameraObject.AddComponent<MouseTrackingEmitter>();
        tracking.emitter = Obj("TouchParticles").AddComponent<ParticleSystem>();

        GameObject scoreObject = Obj("ScoreManager");
        var score = scoreObject.AddComponent<ScoreManagerScript>();
        var milestone = scoreObject.AddComponent<DistanceMilestone>();
        milestone.scoreManager = score;

        // Pools and what they copy.
        GameObject pools = Obj("ObjectPools");
        var poolManager = pools.AddComponent<ObjectPoolManager>();
        ObjectPool Pool(string name, GameObject prefab, int amount)
        {
            var pool = Obj(name, parent: pools.transform).AddComponent<ObjectPool>();
            pool.pooledObject = prefab;
            pool.pooledAmount = amount;
            return pool;
        }
        ObjectPoolManager.ObjectPoolPair Pair(ObjectPool pool) => new ObjectPoolManager.ObjectPoolPair { name = pool.name, pool = pool };

        GameObject coin = Obj("coin");
        coin.Body(0);
        coin.AddComponent<CircleCollider2D>().isTrigger = true;
        coin.AddComponent<PickUpPoint>();
        ObjectPool coinPool = Pool("CoinPool", coin.Inactive(), 40);

        GameObject generatorObject = Obj("ScoreObjectGenerator");
        var shapes = generatorObject.AddComponent<CoinShapeCast>();
        shapes.shapes = new[]
        {
            new CoinShapeCast.StarShapes { points = new[] { new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, -1), new Vector2(-1, 0) } },
            new CoinShapeCast.StarShapes { points = new[] { new Vector2(-1, 0), new Vector2(0, 0), new Vector2(1, 0) } },
        };
        var generator = generatorObject.AddComponent<ScoreObjectGenerator>();
        generator.coinPool = coinPool;
        generator.coinShapeCasts = new[] { new ScoreObjectGenerator.ShapeCastEntry { milestoneRequirement = 0, coinShapeCast = shapes } };
        var coinGenerator = Obj("CoinGenerator").AddComponent<CoinGeneratorScript>();
        coinGenerator.coinPool = coinPool;
        coinGenerator.distanceBetweenCoins = 1;

        // A platform piece, flush with the ground, that puts coins out when it is placed.
        GameObject platform = Obj("Platform", layer: GroundLayer);
        platform.Box(6, 0.5f, false);
        var coinPath = Obj("CoinPath", -2, 1.05f, platform.transform).AddComponent<CoinPath>();
        coinPath.generator = generator;
        coinPath.endPoint = Obj("End", 2, 1.05f, platform.transform).transform;
        coinPath.lines = 1;
        var coinVector = Obj("CoinVector", -2, 2.6f, platform.transform).AddComponent<CoinVector>();
        coinVector.generator = generator;
        coinVector.count = 3;
        coinVector.length = 3;
        coinVector.direction = Vector3.right;
        var centredVector = Obj("CentredCoinVector", 0, 3.6f, platform.transform).AddComponent<CoinVector>();
        centredVector.generator = generator;
        centredVector.pathOrigin = CoinVector.PathOrigin.CENTRED;
        centredVector.count = 3;
        centredVector.direction = Vector3.right;
        GameObject area = Obj("CoinSpawnArea", 0, 6, platform.transform);
        area.Box(4, 2, true);
        area.AddComponent<CoinSpawnArea>();
        poolManager.platformPools = Pool("PlatformPool", platform.Inactive(), 2);

        poolManager.dumbEnemiesPools = new[] { Pair(Pool("DumbEnemyPool", Enemy("DumbEnemy", false).Inactive(), 2)) };
        GameObject seekerEnemy = Enemy("SeekerEnemy", true);
        seekerEnemy.AddComponent<AutoAquireWaypoint>();
        poolManager.waypointEnemies = new[] { Pair(Pool("SeekerEnemyPool", seekerEnemy.Inactive(), 2)) };
        GameObject chaser = Enemy("ChaserEnemy", true);
        chaser.AddComponent<AutoAquirePlayer>();
        Obj("EnemySpawner").AddComponent<EnemySpawner>().EnemyPool = Pool("ChaserEnemyPool", chaser.Inactive(), 1);

        GameObject magnetField = Obj("MagnetField").Inactive();
        var fieldCollider = magnetField.AddComponent<CircleCollider2D>();
        fieldCollider.isTrigger = true;
        fieldCollider.radius = 4;
        magnetField.AddComponent<MagnetField>().Set("c2d", fieldCollider).power = 30;
        ObjectPool PowerUp<T>(string name, Buff.BUFF_TYPE type, float duration, string key) where T : Buff
        {
            GameObject item = Obj(name);
            item.AddComponent<CircleCollider2D>().isTrigger = true;
            item.AddComponent<PowerUps>();
            item.AddComponent<PowerUpBouncing>().Set("bounceAmount", 0.2f).Set("bounceSpeed", 6f);
            item.AddComponent<PowerUpSpinner>().Set("spinRate", 90f);
            T buff = item.AddComponent<T>();
            buff.Set("buffType", type).Set("duration", duration).Set("buffDurationKey", key).Set("clip", new AudioClip { name = name });
            if (buff is BuffMagnetField)
            {
                buff.Set("magnetField", fieldCollider);
            }
            if (buff is SlowdownBuff)
            {
                buff.Set("minimumTimescale", 0.5f).Set("startupEase", DG.Tweening.Ease.OutQuad).Set("inPercent", 0.2f)
                    .Set("endEase", DG.Tweening.Ease.InQuad).Set("outPercent", 0.2f);
            }
            return Pool(name + "Pool", item.Inactive(), 1);
        }
        ObjectPool superFillPool = PowerUp<SuperFillBuff>("SuperFillPowerUp", Buff.BUFF_TYPE.GAME_SPEED, 0, "");
        poolManager.powerupPools = new[]
        {
            Pair(PowerUp<BuffMagnetField>("MagnetPowerUp", Buff.BUFF_TYPE.SCORE_MULTIPLIER, 5, "Magnet")),
            Pair(PowerUp<DoublePointBuff>("DoublePointsPowerUp", Buff.BUFF_TYPE.SCORE_MULTIPLIER, 5, "Double Points")),
            Pair(PowerUp<InfiniteSlashBuff>("InfiniteSlashPowerUp", Buff.BUFF_TYPE.SLASH_COUNT_MODIFIER, 3, "Infinite Slash")),
            Pair(PowerUp<SlowdownBuff>("SlowMotionPowerUp", Buff.BUFF_TYPE.GAME_SPEED, 4, "Slow Motion")),
            Pair(superFillPool),
        };

        GameObject powerUpObject = Obj("PowerUpManager");
        var powerUps = powerUpObject.AddComponent<PowerUpManager>();
        powerUps.PowerupPool = superFillPool;
        powerUpObject.AddComponent<SuperSlashBuff>().Set("buffType", Buff.BUFF_TYPE.SLASH_COUNT_MODIFIER).Set("duration", 5f)
            .Set("buffDurationKey", "Super Duration").Set("clip", new AudioClip { name = "Super" });

        var effects = Obj("EffectsController").AddComponent<EffectsController>();
        effects.effects = new[] { new EffectsController.Effect { id = "CoinCollect", particles = Obj("CoinParticles").AddComponent<ParticleSystem>() } };

        GameObject lineMaker = Obj("LineMaker");
        var lineTemplate = Obj("LineTemplate", parent: lineMaker.transform).Inactive().AddComponent<LineRenderer>();
        lineMaker.AddComponent<LineMaker>().Set("showLines", true).Set("lineRenderer", lineTemplate).Set("layerName", "Lines");

        // The UI, drawn in this order (later on top).
        Transform canvas = Ui("Canvas", null, 640, 360, 1280, 720).transform;
        GameObject background = Ui("Background", canvas, 640, 360, 1280, 720);
        background.AddComponent<RawImage>().raycastTarget = false;
        CanvasRenderer backgroundRenderer = background.AddComponent<CanvasRenderer>();
        background.AddComponent<ScrollingUVs>().Set("ScrollingParametres", new ScrollingUVs.ScrollingSet { velocity = new Vector2(0.05f, 0), speedScale = 1 });

        score.scoreText = Label("ScoreText", canvas, 200, 690);
        score.highScoreText = Label("HighScoreText", canvas, 1080, 690);
        GameObject jumpButton = Panel("JumpButton", canvas, 1180, 100, 160, 160);
        GameObject slashIcon = Panel("SlashIcon", canvas, 1180, 270, 100, 100);
        slashIcon.GetComponent<Image>().raycastTarget = false;
        var superBar = Ui("SuperBar", canvas, 640, 40, 400, 30).AddComponent<Slider>();
        Button superButton = Btn("SuperButton", canvas, 1180, 420);
        var superTriggers = superButton.gameObject.AddComponent<SuperStateTriggers>();
        superTriggers.SuperActivatedSound = Sound("SuperActivatedSound");
        superButton.onClick.AddListener(superTriggers.SuperSlashActivate);
        var superSystem = Obj("SuperSystem").AddComponent<SuperSystemScript>();
        superSystem.SuperButton = superButton.gameObject;
        superSystem.FullSuperMeterSound = Sound("FullSuperMeterSound");
        superSystem.superBar = superBar;
        Transform debugTexts = Ui("DebugTexts", canvas, 0, 0, 0, 0).transform;

        // The player.
        GameObject player = Obj("Player", -4, PlayerY, layer: PlayerLayer, tag: "Player");
        player.Body(3);
        player.Box(1, 1.6f, false);
        var controller = player.AddComponent<PlayerController>();
        var slash = player.AddComponent<SlashBehaviour>();
        player.AddComponent<PlayerOrientator>();
        var groundCheck = Obj("GroundCheck", -4, -3, player.transform).AddComponent<PlayerGroundCheck>();
        groundCheck.gameObject.Box(0.8f, 0.2f, true);
        groundCheck.whatIsGround = 1 << GroundLayer;
        GameObject slashCheck = Obj("SlashCheck", -4, PlayerY, player.transform);
        slashCheck.Box(1.6f, 2, true);
        var slashCollision = slashCheck.AddComponent<SlashCollisionCheck>();
        slashCollision.GroundCC = groundCheck;
        slashCollision.mask = 1 << EnemyLayer;
        GameObject killedCheck = Obj("PlayerKilledCheck", -4, PlayerY, player.transform, tag: "Player");
        killedCheck.Box(0.8f, 1.4f, true);
        killedCheck.AddComponent<PlayerKilledCheck>();
        var generalCheck = killedCheck.AddComponent<GeneralPlayerKilledCheck>();
        generalCheck.playerController = controller;
        generalCheck.whatWillKill = 1 << KillLayer;
        GameObject model = Obj("Model", -4, PlayerY, player.transform);
        model.AddComponent<CharacterRootInfo>().BaseObject = player;
        Animator animator = model.AddComponent<Animator>();
        animator.AddState("Die", 0.5f, new DisablePlayer());
        TrailRenderer Trail(string name) => Obj(name, -4, PlayerY, player.transform).AddComponent<TrailRenderer>();
        TrailRenderer red = Trail("TrailRed"), white = Trail("TrailWhite"), super = Trail("SuperTrail");
        red.gameObject.AddComponent<TrailLayer>().layerName = "Trails";
        white.gameObject.AddComponent<TrailTransformer1>().value = 0.05f;
        var jitter = Obj("TrailJitter", -4, PlayerY, player.transform).AddComponent<TrailTransformer2>();
        jitter.trail1 = red.gameObject;
        jitter.trail2 = super.gameObject;
        jitter.OrigTransform = model;
        jitter.RandomLow = 0.01f;
        jitter.RandomHigh = 0.05f;
        GameObject lightning = Obj("Lightning", -4, PlayerY, player.transform);
        lightning.AddComponent<ParticleSystem>();
        var trails = Obj("TrailEffects", -4, PlayerY, player.transform).AddComponent<TrailWidthRandomizer>();
        trails.REGRed = red.gameObject;
        trails.REGWhite = white.gameObject;
        trails.SUPRed = super.gameObject;
        trails.Lightning = lightning;
        trails.Background = backgroundRenderer;
        trails.waitTimerforLightning = 0.5f;
        Obj("PlayerWaypoint", -4, PlayerY, player.transform, tag: "PlayerWaypoint").AddComponent<Waypoint>();

        controller.Cam = camera;
        controller.slashBehaviour = slash;
        controller.debugText = Label("DebugText", debugTexts, 0, 0);
        controller.displaytouchphase = Label("TouchPhase", debugTexts, 0, 0);
        controller.displaytouchcount1 = Label("TouchCount", debugTexts, 0, 0);
        controller.displayreset = Label("TouchReset", debugTexts, 0, 0);
        controller.successful1 = Label("SwipeSucceeded", debugTexts, 0, 0);
        controller.failed1 = Label("SwipeFailed", debugTexts, 0, 0);
        debugTexts.gameObject.SetActive(false);
        controller.basePlayerState = new PlayerState
        {
            controlEnabled = true, speedMultiplier = 1.1f, jumpForce = 12, availableJumps = 2, maxJumps = 2,
            availableSlashes = 1, maxSlashes = 1, slashDistance = 6.5f,
            speed = 7, distanceTravelledPerSpeedup = 15, speedUpCheckpoint = 15, maxSpeed = 14,
        };
        controller.initialVelocity = new Vector2(7, 0);
        controller.groundCheckers = new[] { groundCheck };
        controller.myAnimator = animator;
        controller.jumpSound = Sound("JumpSound");
        controller.deathSound = Sound("DeathSound");
        controller.tut_TrialRed = red.gameObject;
        controller.tut_TrailWhite = white.gameObject;
        controller.jumptoggle = jumpButton;
        slash.Set("postSlashImmortality", 0.2f);
        slash.vSlashAngleTolerance = 30;
        slash.hSlashAngleTolerance = 30;
        slash.GroundLayer = 1 << GroundLayer;
        slash.myAnimator = animator;
        slash.slashParticleSystem = Obj("SlashParticles", -4, PlayerY, player.transform).AddComponent<ParticleSystem>();
        slash.slashtoggle = slashIcon;
        slash.slashSound = Sound("SlashSound");
        slash.Extra5LayeredSlash = Sound("Extra5LayeredSlash");
        slash.killSound = Sound("KillSound");
        slash.killSoundOneShot = new AudioClip { name = "KillOneShot" };
        score.thePlayer = player.transform;
        Sound("CoinSound");

        // The level: ground with a pit at x 90 to 93, the score start, the kill zone under the
        // screen, and the markers that place pooled pieces.
        Obj("Ground", 40, -4, layer: GroundLayer).Box(100, 2, false);
        Obj("Ground2", 1046.5f, -4, layer: GroundLayer).Box(1907, 2, false);
        var scoreStart = Obj("ScoreStart", -2, 0).AddComponent<ScoreStartTrigger>();
        scoreStart.gameObject.Box(1, 20, true);
        scoreStart.scoreManager = score;
        scoreStart.whatIsPlayer = 1 << PlayerLayer;
        GameObject killZone = Obj("KillZone", 0, 0, layer: KillLayer);
        killZone.Box(60, 2, true, 0, -9.3f);
        killZone.AddComponent<DeathZonePosAdjust>();
        Obj("PlatformMarker", 20, -3.25f).AddComponent<PlatformMarker>();
        Obj("EnemyMarker", 30, PlayerY).AddComponent<EM_Dumb>();
        Obj("WaypointEnemyMarker", 60, 0).AddComponent<EM_Waypoint>().target = Obj("Waypoint", 62, PlayerY).AddComponent<Waypoint>();
        Obj("PowerUpMarker", 75, PlayerY).AddComponent<PUM_Basic>();
        Obj("RandomPowerUpMarker", 110, PlayerY).AddComponent<PUM_Random>();
        Obj("PlatformMarker2", 130, -3.25f).AddComponent<PlatformMarker>();

        // Pause: the menu's background covers the screen, the pause button included.
        Button pauseButton = Btn("PauseButton", canvas, 60, 660);
        GameObject pauseMenu = Panel("PauseMenu", canvas, 640, 360, 1280, 720);
        var pause = Obj("PauseControl").AddComponent<PauseMenuScript>();
        pause.pauseMenu = pauseMenu;
        pause.repeatingBGMsample = music;
        var pauseIcon = pauseButton.gameObject.AddComponent<ButtonIconChange>();
        pauseIcon.Icon_default = pauseButton.GetComponent<Image>().sprite = new Sprite { name = "Pause" };
        pauseIcon.Icon_new = new Sprite { name = "Play" };
        pauseButton.onClick.AddListener(pauseIcon.ChangeIcon);
        pauseButton.onClick.AddListener(pause.pauseGame);
        Btn("ResumeButton", pauseMenu.transform, 640, 460, pauseIcon.ChangeIcon, pause.resumeGame);
        Btn("PauseRestartButton", pauseMenu.transform, 640, 360, pauseIcon.ChangeIcon, pause.RestartGame);
        Btn("PauseQuitButton", pauseMenu.transform, 640, 260, pause.quitToMain);
        pauseMenu.SetActive(false);

        // Ads.
        GameObject ads = Obj("Ads");
        var playAd = ads.AddComponent<PlayAd>();
        ads.AddComponent<RewardAdAvailability>();

        // Death menu with the tally.
        GameObject deathMenuObject = Panel("DeathMenu", canvas, 640, 360, 1280, 720);
        Transform dm = deathMenuObject.transform;
        var deathMenu = deathMenuObject.AddComponent<DeathMenuScript>();
        deathMenu.score_txt = Label("DeathScore", dm, 640, 620);
        deathMenu.highscore_txt = Label("DeathHighScore", dm, 640, 570);
        deathMenu.runDistance_txt = Label("DeathDistance", dm, 400, 500);
        deathMenu.coingain_txt = Label("DeathCoins", dm, 400, 460);
        deathMenu.killgain_txt = Label("DeathKills", dm, 400, 420);
        deathMenu.totalCoins_txt = Label("DeathTotalCoins", dm, 880, 500);
        deathMenu.coinWallet_txt = Label("DeathWallet", dm, 880, 460);
        var breakdown = deathMenuObject.AddComponent<ScoreBreakDown>();
        breakdown.Set("displayTime", 1f).Set("waitTime", 0.5f).Set("textFadeTime", 0.5f);
        breakdown.scoreBreakdown = Label("ScoreBreakdown", dm, 640, 380);
        breakdown.coinBreakdown = Label("CoinBreakdown", dm, 880, 380);
        Btn("RestartButton", dm, 640, 200, deathMenu.RestartGame);
        Btn("MainMenuButton", dm, 400, 200, deathMenu.quitToMain);
        Btn("SkipButton", dm, 640, 120, breakdown.SkipBreakDown);
        Btn("RewardAdButton", dm, 640, 280, playAd.ShowNonSkippableAd);
        deathMenu.DisableAdButtonOverlap = Panel("DisableAdButtonOverlap", dm, 640, 280, 160, 60, false);

        // Main menu.
        GameObject mainMenu = Panel("MainMenu", canvas, 640, 360, 1280, 720);
        Transform mm = mainMenu.transform;
        var menu = mainMenu.AddComponent<MenuManager>();
        menu.MainMenu = mainMenu;
        menu.player = player;
        Button tapToStart = Btn("TapToStart", mm, 640, 360);
        ((RectTransform)tapToStart.transform).sizeDelta = new Vector2(600, 200);
        var tapOrder = tapToStart.gameObject.AddComponent<TapToStartOnClickOrder>();
        tapOrder.themenu = mainMenu;
        tapToStart.onClick.AddListener(tapOrder.callOnclickOrder);
        Text tapText = Label("TapToStartText", tapToStart.transform, 640, 360, "Tap to start");
        var blink = tapText.gameObject.AddComponent<MainMenuTextBlink>();
        blink.minTransparency = 0.2f;
        blink.totalTime = 1;
        Btn("InfoButton", mm, 100, 60, menu.Info_OnOff);
        Btn("ShopButton", mm, 300, 60, menu.Shop_OnOff);
        Button settingsButton = Btn("SettingsButton", mm, 500, 60);
        Btn("QuitButton", mm, 1180, 60, menu.QuitGame);
        Btn("MenuButton", dm, 880, 200, () => menu.GameObj_OnOff(deathMenuObject), menu.ToMainMenu);

        Transform adsPanel = Ui("AdsPanel", mm, 1100, 600, 300, 200).transform;
        var adsTimer = adsPanel.gameObject.AddComponent<AdsTimer>();
        adsTimer.counterText = Label("AdCounter", adsPanel, 1100, 560);
        adsTimer.currency_text = Label("MenuCurrency", adsPanel, 1100, 660);
        adsTimer.playAdsButton = Btn("WatchAdButton", adsPanel, 1100, 610, adsTimer.StartCounter);

        GameObject quests = Panel("QuestPanel", canvas, 640, 360, 500, 400);
        Label("QuestText", quests.transform, 640, 360, "Slash 10 enemies");
        var questToggle = Btn("QuestButton", mm, 700, 60);
        questToggle.gameObject.AddComponent<QuestPanelActivate>().QuestPanel = quests;
        questToggle.onClick.AddListener(questToggle.GetComponent<QuestPanelActivate>().triggerQuestPanel);

        // Link rewards.
        GameObject rewardObject = Panel("RewardPanel", canvas, 640, 360, 500, 300);
        var reward = rewardObject.AddComponent<RewardPanel>();
        reward.Set("rewardAmount", 200).Set("panelCloseTime", 1);
        reward.currency_text = Label("RewardCurrency", rewardObject.transform, 640, 420);
        reward.amount_text = Label("RewardAmount", rewardObject.transform, 640, 370);
        reward.reward_sound = Sound("RewardSound");
        reward.confirm_button = Btn("ClaimButton", rewardObject.transform, 640, 300, reward.GetReward);
        rewardObject.SetActive(false);
        for (int i = 1; i <= 3; i++)
        {
            string id = "web" + i;
            Button link = Btn($"Link{i}Button", mm, 100, 200 + 80 * i);
            var opener = link.gameObject.AddComponent<OpenLink>();
            link.onClick.AddListener(() => opener.OpenUrl("https://example.com/reward/" + id));
            link.onClick.AddListener(() => reward.OpenPanel(id));
            var marker = link.gameObject.AddComponent<RewardGraphic>();
            marker.saveID = id;
            marker.Set("rewardGraphics", Panel($"Link{i}Marker", link.transform, 170, 200 + 80 * i, 20, 20));
        }
        Btn("ResetRewardsButton", mm, 100, 520, reward.ResetReward);

        // Info, with a blocking panel behind it.
        GameObject blocking = Panel("BlockingPanel", canvas, 640, 360, 1280, 720, false);
        GameObject info = Panel("InfoBackground", canvas, 640, 360, 800, 500);
        info.AddComponent<ToggleBlockingPanel>().BlockingPanel = blocking;
        Label("InfoText", info.transform, 640, 400, "Run, jump and slash.");
        Btn("CloseInfoButton", info.transform, 640, 200, menu.Info_OnOff);
        info.SetActive(false);
        menu.InfoBackground = info;

        // Shop.
        GameObject shop = Panel("ShopPanel", canvas, 640, 360, 1280, 720);
        Transform sp = shop.transform;
        menu.ShopPanel = shop;
        var loader = shop.AddComponent<ShopItemLoader>();
        var infoPanel = shop.AddComponent<InfoPanel>();
        loader.currencyText = infoPanel.currencyText = Label("ShopCurrency", sp, 1100, 680);
        GameObject items = Ui("ShopItems", sp, 400, 360, 600, 500);
        items.AddComponent<VerticalLayoutGroup>().spacing = 5;
        var tabs = items.AddComponent<ShopTab>();
        loader.itemParent = items;
        loader.powerUp_img = new Sprite { name = "PowerUpBox" };
        loader.passive_img = new Sprite { name = "PassiveBox" };
        Btn("PowerUpsTab", sp, 250, 660, tabs.switchTab_powerup);
        Btn("PassivesTab", sp, 450, 660, tabs.switchTab_passive);
        Btn("CloseShop", sp, 1180, 60, menu.Shop_OnOff);
        GameObject title = Ui("ShopTitle", sp, 640, 680, 200, 40);
        title.AddComponent<ItemName_Editor>().itemName = "Upgrades";
        Label("Text", Ui("Name", title.transform, 640, 680, 200, 40).transform, 640, 680);
        Button help = Btn("ShopHelpButton", sp, 1180, 660);
        var showInfo = help.gameObject.AddComponent<ShowItemInfo>();
        showInfo.InfoBackground = info;
        help.onClick.AddListener(showInfo.showInfo);

        GameObject itemInfo = Panel("ItemInfo", sp, 1000, 360, 400, 500);
        Transform ii = itemInfo.transform;
        infoPanel.infoPanel = itemInfo;
        infoPanel.nameText = Label("InfoName", ii, 1000, 560);
        infoPanel.generalText = Label("InfoGeneral", ii, 1000, 510);
        infoPanel.currentTierText = Label("InfoTierNow", ii, 1000, 460);
        infoPanel.nextTierText = Label("InfoTierNext", ii, 1000, 410);
        infoPanel.costText = Label("InfoCost", ii, 1000, 360);
        infoPanel.Icon = Panel("InfoIcon", ii, 1000, 300, 60, 60).GetComponent<Image>();
        infoPanel.buyButton = Btn("BuyButton", ii, 1000, 200, infoPanel.BuyItem);
        infoPanel.BuyUpgradeSound = Sound("BuyUpgradeSound");
        itemInfo.SetActive(false);

        GameObject template = Panel("ShopItemTemplate", sp, 400, 360, 500, 80);
        var item = template.AddComponent<ShopItem>();
        template.AddComponent<Button>().onClick.AddListener(() => infoPanel.Info_On(item));
        item.itemName = Label("Label", template.transform, 300, 360);
        item.icon = Panel("Icon", template.transform, 180, 360, 60, 60).GetComponent<Image>();
        item.currentCost = Label("Cost", template.transform, 520, 360, "", 100);
        item.BoxPanel = Panel("Boxes", template.transform, 600, 360, 90, 30);
        for (int i = 1; i <= Upgrades.maxTier; i++)
        {
            Panel("Box" + i, item.BoxPanel.transform, 570 + 30 * (i - 1), 360, 25, 25);
        }
        item.box_empty = new Sprite { name = "BoxEmpty" };
        item.box_filled = new Sprite { name = "BoxFilled" };
        var expand = template.AddComponent<ShopItemExpand>();
        expand.expandMultiplier = 2;
        expand.Child = Label("Details", template.transform, 400, 320, "More about this upgrade").gameObject;
        expand.Child.SetActive(false);
        Btn("Expand", template.transform, 640, 360, expand.Expand);
        template.SetActive(false);
        loader.templateItem = template;

        GameObject sidePanel = Panel("SidePanel", sp, 1180, 360, 200, 300);
        GameObject arrow = Panel("ArrowButton", sp, 1060, 360, 40, 40);
        var arrowExpand = arrow.AddComponent<ArrowExpand>();
        arrowExpand.panel_rt = (RectTransform)sidePanel.transform;
        arrowExpand.Icon_dock = new Sprite { name = "Dock" };
        arrowExpand.Icon_expand = new Sprite { name = "Expand" };
        arrowExpand.slideSpeed = 10;
        arrow.AddComponent<Button>().onClick.AddListener(arrowExpand.OnArrowClick);
        Btn("ArrowDownButton", sp, 1060, 300, arrowExpand.OnArrowClickDown);
        shop.SetActive(false);

        // Settings.
        GameObject settings = Panel("SettingsPanel", canvas, 640, 360, 800, 600);
        Transform st = settings.transform;
        // Sound and music buttons; at launch each one's saved setting is handed to its toggle.
        void AudioButton(string name, float x, string key)
        {
            Button b = Btn(name, st, x, 500);
            var toggle = b.gameObject.AddComponent<AudioToggle>();
            toggle.icon_default = new Sprite { name = name + "On" };
            toggle.icon_pressed = new Sprite { name = name + "Off" };
            b.onClick.AddListener(toggle.ToggleTriggered);
            var applier = Obj(key + "Preference").AddComponent<PreferenceValueApplier>();
            applier.key = key;
            applier.valueSetter = new PreferenceValueApplier.IntEvent();
            applier.valueSetter.AddListener(toggle.ApplySavedValue);
        }
        AudioButton("SoundButton", 500, "SoundOn");
        AudioButton("MusicButton", 780, "MusicOn");
        var touchApply = settings.AddComponent<TouchWindowApply>();
        Slider SettingSlider(string name, float y, float min, float max)
        {
            var s = Ui(name, st, 640, y, 400, 30).AddComponent<Slider>();
            s.minValue = min;
            s.maxValue = max;
            return s;
        }
        Slider drag = SettingSlider("DragThresholdSlider", 400, 1, 100);
        Slider window = SettingSlider("TouchWindowSlider", 330, 0.01f, 0.5f);
        var tapToggle = Ui("TapSlashToggle", st, 640, 260, 60, 30).AddComponent<Toggle>();
        touchApply.Set("dragThresholdSlider", drag).Set("touchWindowSlider", window).Set("touchTaptoggle", tapToggle);
        drag.onValueChanged.AddListener(v => touchApply.UpdateDragThreshold());
        window.onValueChanged.AddListener(v => touchApply.UpdateTouchWindow());
        tapToggle.onValueChanged.AddListener(v => touchApply.ToggleTouch());
        var dragText = Label("DragThresholdValue", st, 900, 400, "", 100).gameObject.AddComponent<PushSliderValueToText>();
        dragText.slider = drag;
        dragText.text = dragText.GetComponent<Text>();
        drag.onValueChanged.AddListener(v => dragText.PushText());
        Btn("CloseSettings", st, 640, 120, () => menu.GameObj_OnOff(settings));
        settings.SetActive(false);
        settingsButton.onClick.AddListener(() => menu.GameObj_OnOff(settings));
        settingsButton.onClick.AddListener(touchApply.UpdateSlideValues);

        Obj("TutorialLoader").AddComponent<TutorialLoader>();

        var game = Obj("GameManager").AddComponent<GameManager>();
        game.thePlayer = player;
        game.TheScoreManager = score;
        game.repeatingBGMsample = music;
        game.theDeathMenu = deathMenu;
        controller.theGameManager = menu.game_manager = game;
        deathMenuObject.SetActive(false);
    }

    /// <summary>
    /// The tutorial, loaded beside the game scene: it lies left of the level, from x -310 to the
    /// level's start, with a pit at -250.
    /// </summary>
    static void BuildTutorial()
    {
        Obj("TutorialGround", -280, -4, layer: GroundLayer).Box(60, 2, false);
        Obj("TutorialGround2", -128.5f, -4, layer: GroundLayer).Box(237, 2, false);
        GameObject root = Obj("TutorialRoot");
        root.AddComponent<ResetTutorial>();
        for (int i = 0; i < 2; i++)
        {
            GameObject checkpoint = Obj("Checkpoint" + (i + 1), i == 0 ? -300 : -240, PlayerY, root.transform, CheckpointLayer);
            checkpoint.Box(1, 4, true);
            checkpoint.AddComponent<CheckPointInfo>().CheckPointPriority = i;
        }
        var death = Obj("TutorialDeath", parent: root.transform).AddComponent<PlayerCheckpointCheck>();
        death.whatIsCheckpoint = 1 << CheckpointLayer;

        Enemy("TutorialEnemy", false, -270, PlayerY, root.transform).AddComponent<ResetForTutorial>();

        var swap = Obj("DeathSwapZone", -290, 0, root.transform).AddComponent<DeathImplementationSwap>();
        swap.gameObject.Box(1, 20, true);
        swap.DeathBehaviourToSwap = death;
        swap.whatIsPlayer = 1 << PlayerLayer;

        GameObject hints = Ui("TutorialCanvas", null, 640, 360, 1280, 720);
        Label("TutorialHint", hints.transform, 640, 600, "Swipe to slash, tap the jump button to jump", 600).raycastTarget = false;
        GameObject end = Obj("TutorialEnd", -20, 0);
        end.Box(1, 20, true);
        end.AddComponent<TutorialEndTrigger>().Set("layerMask", (LayerMask)(1 << PlayerLayer)).Set("playerTag", "Player")
            .Set("tutorialObjectToDisable", root).Set("CanvasObjectToDisable", hints);
    }
}
