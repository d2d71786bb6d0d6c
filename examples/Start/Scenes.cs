// The game's scenes, built in code the way Unity's scene files hold them: the objects, their
// components and their inspector values, with blank placeholders for art and sound. Unity's part,
// not the game's: every rule they show runs in src/.
using System.Collections.Generic;
using Animals;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code and registers each under its name; the engine calls a builder when
/// that scene is loaded.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layers are given by index; the masks used below shift 1 by the index, so GroundLayer 8 gives
    /// mask 256, WaterLayer 512 and BiomeLayer 1024.
    /// </summary>
    public const int GroundLayer = 8;
    public const int WaterLayer = 9;
    public const int BiomeLayer = 10;

    public static void Register()
    {
        Engine.RegisterScene("Menu", BuildMenu);
        // The level scene names match DataController.location names, because ButtonMission loads
        // the scene named by currentLocation.ToString(); HILLS builds a wolf level and SAVANNA a
        // deer level.
        Engine.RegisterScene("HILLS", () => BuildLevel(AnimalController.EntityTypes.Wolf));
        Engine.RegisterScene("SAVANNA", () => BuildLevel(AnimalController.EntityTypes.Deer));
    }

    /// <summary>
    /// The save both scenes hold: two locations, one animal each, three missions.
    /// </summary>
    static void FillSave(DataController data)
    {
        // `animals = { ... }` is a collection initializer, which calls Add on the list
        // LocationData already holds rather than assigning a new one, so that list must be created
        // by LocationData.
        data.locations = new List<LocationData>
        {
            new LocationData { location = DataController.location.HILLS, animals = { AnimalController.EntityTypes.Wolf }, missions = 3 },
            new LocationData { location = DataController.location.SAVANNA, animals = { AnimalController.EntityTypes.Deer }, missions = 3 },
        };
    }

    // ---------------------------------------------------------------- menu

    static void BuildMenu()
    {
        Make("Main").AddComponent<MainController>();
        // Each scene builds its own DataController and fills it with the same save.
        FillSave(Make("Controllers").AddComponent<DataController>());
        GUIController gui = Make("Canvas").AddComponent<GUIController>();

        // Only the start screen is built active; every other screen starts hidden until showScreen
        // reveals it.
        ScreenStart start = MakeScreen<ScreenStart>(gui, true);
        MakeButton("Play", start.transform, () => gui.showScreen<ScreenSelectLocation>());

        ScreenSelectLocation locations = MakeScreen<ScreenSelectLocation>(gui, false);
        // One location button is built for each value of the location enum, so adding a value to
        // the enum adds a button.
        foreach (DataController.location location in System.Enum.GetValues(typeof(DataController.location)))
        {
            Button button = MakeButton(location.ToString(), locations.transform);
            // The screen is inactive, so under Unity's rules this component's Awake, which reads
            // btn, is held back until the screen is first shown, after btn is set below.
            ButtonLocation buttonLocation = button.gameObject.AddComponent<ButtonLocation>();
            buttonLocation.buttonLocation = location;
            buttonLocation.btn = button;
            // The lock image is a child of the button, so it moves and hides with it.
            buttonLocation.lockImg = MakeImage("Lock", button.transform).gameObject;
            locations.locationButtons.Add(buttonLocation);
        }

        ScreenSelectAnimal animals = MakeScreen<ScreenSelectAnimal>(gui, false);
        animals.backGroundImg = MakeImage("Background", animals.transform);
        animals.container = Make("Strip", animals.transform).AddComponent<RectTransform>();
        animals.elementWidth = 200;
        animals.padding = 20;
        foreach (DataController.location location in System.Enum.GetValues(typeof(DataController.location)))
        {
            // One blank background sprite entry is added for each location.
            animals.imgsDataForBG.Add(new ImageDataForBackgrounds { locations = location, sprite = new Sprite() });
        }
        // Only Wolf, Deer and Bear get buttons here; Rabbit and Boar have none on this screen.
        foreach (AnimalController.EntityTypes animal in new[] { AnimalController.EntityTypes.Wolf, AnimalController.EntityTypes.Deer, AnimalController.EntityTypes.Bear })
        {
            Button button = MakeButton(animal.ToString(), animals.container);
            ButtonAnimal buttonAnimal = button.gameObject.AddComponent<ButtonAnimal>();
            buttonAnimal.buttonAnimal = animal;
            buttonAnimal.btn = button;
            // fullObject is the button's own object, not a separate wrapper.
            buttonAnimal.fullObject = button.gameObject;
            buttonAnimal.lockImg = MakeImage("Lock", button.transform).gameObject;
            animals.animalButtons.Add(buttonAnimal);
        }

        ScreenSelectMode modes = MakeScreen<ScreenSelectMode>(gui, false);
        modes.mission_mode = MakeImage("MissionPicture", modes.transform);
        modes.survive_mode = MakeImage("SurvivalPicture", modes.transform);
        foreach (DataController.location location in System.Enum.GetValues(typeof(DataController.location)))
        {
            // Each location gets a pair of blank mode pictures, one for missions and one for
            // survival.
            modes.sprites.Add(new ModeSpriteInfo { location = location, mode_mission_img = new Sprite(), mode_survive_img = new Sprite() });
        }
        // One mode button is built for each value of the mode enum.
        foreach (DataController.mode mode in System.Enum.GetValues(typeof(DataController.mode)))
        {
            Button button = MakeButton(mode.ToString(), modes.transform);
            ButtonMode buttonMode = button.gameObject.AddComponent<ButtonMode>();
            buttonMode.buttonMode = mode;
            buttonMode.btn = button;
            buttonMode.lockImg = MakeImage("Lock", button.transform).gameObject;
            modes.modeButtons.Add(buttonMode);
        }

        ScreenSelectMission missions = MakeScreen<ScreenSelectMission>(gui, false);
        missions.enableBTN = new Sprite();
        missions.disableBTN = new Sprite();
        GameObject missionList = Make("MissionList", missions.transform);
        missionList.AddComponent<RenameChildes>().buttonText = "Mission";
        // Four mission buttons are built: their names run "Mission [1]" to "Mission [4]" and their
        // labels "1" to "4", while missionNumder is zero-based, so clicking "Mission [1]" sets
        // currentMission to 0.
        for (int i = 0; i < 4; i++)
        {
            Button button = MakeButton("Mission [" + (i + 1) + "]", missionList.transform);
            MakeText("Text", button.transform, (i + 1).ToString());
            ButtonMission buttonMission = button.gameObject.AddComponent<ButtonMission>();
            buttonMission.missionNumder = i;
            buttonMission.btn = button;
            // The Image looked up here is the one MakeButton put on the button's own object.
            buttonMission.btnImg = button.GetComponent<Image>();
            buttonMission.lockImg = MakeImage("Lock", button.transform).gameObject;
            // Each mission button gets exactly one star.
            buttonMission.stars.Add(MakeImage("Star", button.transform).gameObject);
            missions.missionButtons.Add(buttonMission);
        }

        // Every scene ends with a Loading object, the menu included.
        MakeLoading();
    }

    // ---------------------------------------------------------------- level

    /// <summary>
    /// A location's level: the controllers, the screens, the ground with a lake and a forest, the
    /// player animal and what it meets, the missions, a cliff that loses and a pit that kills.
    /// </summary>
    static void BuildLevel(AnimalController.EntityTypes animal)
    {
        GameManager gameManager = Make("GameManager").AddComponent<GameManager>();
        Make("Main").AddComponent<MainController>();

        GameObject controllers = Make("Controllers");
        FillSave(controllers.AddComponent<DataController>());
        // AnimalController.Init reads DataController.currentAnimal, and DataController is named
        // here in its dependency list.
        controllers.AddComponent<AnimalController>().dependencies = new List<string> { "DataController" };
        controllers.AddComponent<CombatController>();
        controllers.AddComponent<GoldController>();
        LocalizationController localization = controllers.AddComponent<LocalizationController>();
        // The keys "level" and "exp" are the ones given to Experience as LocalizationKeyLevel and
        // LocalizationKeyExp in MakePlayer.
        localization.translations.Add(new Translation { key = "level", text = "Level" });
        localization.translations.Add(new Translation { key = "exp", text = "Exp" });
        MissionController missionController = controllers.AddComponent<MissionController>();
        missionController.dependencies = new List<string> { "DataController" };

        Camera camera = MakeCamera();
        SoundController sound = controllers.AddComponent<SoundController>();
        // All three sound sources sit on the camera object, along with a fourth added later for
        // TapSound.
        sound.monoSource1 = camera.gameObject.AddComponent<AudioSource>();
        sound.monoSource2 = camera.gameObject.AddComponent<AudioSource>();
        sound.monoSource3 = camera.gameObject.AddComponent<AudioSource>();
        sound.gameSounds = new GameSounds { ambient = Clip("ambient"), win = Clip("win"), lose = Clip("lose"), click = Clip("click") };
        // One SoundGroup is added for each EntityTypes value, five in all, with placeholder clips
        // named like "Wolf attack" and "Wolf hit".
        foreach (AnimalController.EntityTypes type in System.Enum.GetValues(typeof(AnimalController.EntityTypes)))
        {
            sound.npcSounds.Add(new SoundGroup
            {
                type = type, attacking = Clip(type + " attack"), gotHit = Clip(type + " hit"), dying = Clip(type + " die"),
                drink = Clip(type + " drink"), eating = Clip(type + " eat"), jumping = Clip(type + " jump"), steps = Clip(type + " steps"),
            });
        }

        // The world.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400), GroundLayer, false);
        // The lake is a solid box (not a trigger) on the water layer, 20 by 20 and centred at
        // (-30, 0.1, -30).
        GameObject lake = Box("Lake", new Vector3(-30, 0.1f, -30), new Vector3(20, 0.2f, 20), WaterLayer, false);
        Food water = MakeFood(lake, Food.FoodType.Water, Food.Parameter.Thrust, 30);
        // The lake's water is marked endless.
        water.foodEndless = true;
        // The forest trigger is centred at x 100 with width 200, so it spans x 0 to 200 across the
        // whole 400-deep ground, and only rabbits are listed as allowed there.
        Box("Forest", new Vector3(100, 0, 0), new Vector3(200, 50, 400), BiomeLayer, true)
            .AddComponent<BiomeSetUp>().allowedTypes.Add(AnimalController.EntityTypes.Rabbit);

        GUIController gui = Make("Canvas").AddComponent<GUIController>();
        // The game screen starts shown; the stats, lose and victory screens start hidden.
        ScreenGame game = MakeScreen<ScreenGame>(gui, true);
        game.currentLevel = MakeText("Level", game.transform, "1");
        ScreenStats stats = MakeScreen<ScreenStats>(gui, false);
        MakeButton("Restart", MakeScreen<ScreenLose>(gui, false).transform, gui.Restart);
        ScreenVictory victory = MakeScreen<ScreenVictory>(gui, false);
        victory.goldAmount = MakeText("Reward", victory.transform);
        // The victory screen's next-mission button calls straight into this level's
        // MissionController.
        victory.nextMissionButton = MakeButton("NextMission", victory.transform, missionController.NextMission);
        // The Menu button loads the menu scene by the name registered in Register.
        MakeButton("Menu", victory.transform, () => UnityEngine.SceneManagement.SceneManager.LoadScene("Menu"));
        Player player = MakePlayer(animal, gui, game, stats, camera);
        gameManager.playerTransform = player.transform;

        // What the player meets.
        MakeFood(Box("Carrot", new Vector3(3, 0.5f, 0), Vector3.one, 0, false), Food.FoodType.Carrot, Food.Parameter.Hunger, 20);
        // This coin is the item the third mission's TaskPickUpItem waits for, since both use
        // ItemType.COIN.
        GameObject coin = Box("Coin", new Vector3(-3, 0.5f, 3), Vector3.one, 0, false);
        coin.AddComponent<Item>().currentType = Item.ItemType.COIN;
        // The wild deer is neutral and does not fight; PossibleFamilyMember is given the
        // TextIndicator that MakeAnimal put on its Label child.
        GameObject recruit = MakeAnimal("WildDeer", AnimalController.EntityTypes.Deer, DmgTaker.Type.neutral, false);
        recruit.transform.position = new Vector3(-3, 0.5f, 0);
        PossibleFamilyMember possible = recruit.AddComponent<PossibleFamilyMember>();
        possible.textIndicator = recruit.GetComponentInChildren<TextIndicator>();
        // The boar is an enemy fighter, which is the type the second mission's TaskKill accepts.
        GameObject boar = MakeAnimal("Boar", AnimalController.EntityTypes.Boar, DmgTaker.Type.enemy, true);
        boar.transform.position = new Vector3(0, 0.5f, 3);

        // The wildlife pool.
        PullController pull = controllers.AddComponent<PullController>();
        // Layer masks, not layer indices: 256, 512 and 1024.
        pull.groundLayer = 1 << GroundLayer;
        pull.waterLayer = 1 << WaterLayer;
        pull.biomeLayer = 1 << BiomeLayer;
        pull.radiusOfSpawn = 60;
        pull.radiusOfPlayerZone = 10;
        pull.pullUpdateTime = 2;
        pull.squadLeader = player.GetComponent<SquadLeader>();
        pull.limits.Add(new LimitAnimal { type = AnimalController.EntityTypes.Rabbit, amount = 20 });
        pull.limits.Add(new LimitAnimal { type = AnimalController.EntityTypes.Deer, amount = 4 });
        // Both wildlife templates are marked as prefabs, so they stay out of play and only their
        // copies appear.
        pull.animalsSetttings.Add(new AnimalType { type = AnimalController.EntityTypes.Rabbit, animal = Prefab(MakeAnimal("Rabbit", AnimalController.EntityTypes.Rabbit, DmgTaker.Type.neutral, false)) });
        pull.animalsSetttings.Add(new AnimalType { type = AnimalController.EntityTypes.Deer, animal = Prefab(MakeAnimal("Stag", AnimalController.EntityTypes.Deer, DmgTaker.Type.neutral, false)) });

        // The missions: eat then reach the hill top; kill a boar; pick up the coin.
        Transform finish = Make("Finish").transform;
        // The finish point lies 40 units ahead of the player's start along z; TaskReach is given
        // this transform.
        finish.position = new Vector3(0, 0, 40);
        GameObject missions = Make("Missions");
        // MakeMission names missions by their position in the list and sets their gold: "Mission
        // 1" gives 50, "Mission 2" gives 80 and "Mission 3" gives 100.
        Mission first = MakeMission(missions, missionController, 50);
        TaskEat eat = Make("EatTask", first.transform).AddComponent<TaskEat>();
        eat.foodTypes.Add(Food.FoodType.Carrot);
        // A task only counts once it is added to its mission's tasks list; being a child object of
        // the mission is not enough.
        first.tasks.Add(eat);
        TaskReach reach = Make("ReachTask", first.transform).AddComponent<TaskReach>();
        reach.pointFinish = finish;
        first.tasks.Add(reach);
        TaskKill kill = Make("KillTask", MakeMission(missions, missionController, 80).transform).AddComponent<TaskKill>();
        kill.allowedTypes.Add(AnimalController.EntityTypes.Boar);
        // Make parented the task to the mission object, so the task's parent holds the Mission
        // that MakeMission added.
        kill.transform.parent.GetComponent<Mission>().tasks.Add(kill);
        TaskPickUpItem pickUp = Make("PickUpTask", MakeMission(missions, missionController, 100).transform).AddComponent<TaskPickUpItem>();
        pickUp.itemType = Item.ItemType.COIN;
        pickUp.transform.parent.GetComponent<Mission>().tasks.Add(pickUp);

        // The cliff loses the game; the pit kills what falls in, as the zombie game kills.
        Box("Cliff", new Vector3(100, 0, -100), new Vector3(10, 4, 10), 0, true).AddComponent<LoseTrigger>();
        // The cliff and the pit both use layer 0 and trigger colliders, so objects pass into them
        // rather than hitting them.
        Box("Pit", new Vector3(-100, 0, 100), new Vector3(10, 4, 10), 0, true).AddComponent<RespawnZombie>();
        GameObject blood = Make("Blood");
        blood.AddComponent<UnityStandardAssets.Utility.TimedObjectDestructor>();
        GameObject bots = Make("Bots");
        // The blood object gets a TimedObjectDestructor and is then marked as a prefab, so
        // BotController receives it as a template.
        bots.AddComponent<BotController>().bloodEffect = Prefab(blood);
        TapSound tapSound = bots.AddComponent<TapSound>();
        // TapSound gets its own sound source, a fourth one on the camera.
        tapSound.source = camera.gameObject.AddComponent<AudioSource>();
        tapSound.zombieDie = Clip("zombie die");
        gameManager.taskController = bots.AddComponent<TaskController>();
        // The kill goal is 10; the counter text is a direct child of the canvas, not of a screen.
        gameManager.taskController.zombieToKill = 10;
        gameManager.taskController.counterText = MakeText("Kills", gui.transform);
        // LevelComplete is built inactive and is handed to the task controller.
        gameManager.taskController.levelComplete = Make("LevelComplete", gui.transform, false);

        MakeLoading();
    }

    static Player MakePlayer(AnimalController.EntityTypes animal, GUIController gui, ScreenGame game, ScreenStats stats, Camera camera)
    {
        // The player object is named after its animal, such as "Wolf", and is tagged "Player".
        GameObject go = Make(animal.ToString());
        go.tag = "Player";
        go.transform.position = new Vector3(0, 0.5f, 0);
        go.AddComponent<BoxCollider>();
        Player player = go.AddComponent<Player>();
        player.animalType = animal;
        // SetMovement sets the shared movement values first; jump speed and jump cooldown are then
        // set for the player only.
        SetMovement(player);
        player.jumpSpeed = 4;
        player.jumpCD = 1;


        DmgTaker hp = go.AddComponent<DmgTaker>();
        hp.maxHP = 100;
        hp.canTakeDmg = true;
        hp.type = DmgTaker.Type.ally;
        // The HP, hunger and thirst bars are children of the game screen, so they show and hide
        // with it.
        hp.hpIndicator = MakeBar("HP", game.transform);
        DmgDealer dealer = go.AddComponent<DmgDealer>();
        dealer.maxDmg = 20;
        dealer.attackCD = 1;
        dealer.autoTargetRange = 4;
        // The attack zone is a trigger sphere of radius 2, centred 1.5 units in front of the body.
        dealer.attackZone = Sphere("AttackZone", go.transform, new Vector3(0, 0, 1.5f), 2);
        Hunger hunger = go.AddComponent<Hunger>();
        Thirst thirst = go.AddComponent<Thirst>();
        // Hunger and Thirst are both Parameters and get the same maximum, interval and drain.
        foreach (Parameter parameter in new Parameter[] { hunger, thirst })
        {
            parameter.maxValue = 100;
            parameter.interval = 2;
            parameter.barDrainerVal = 1;
        }
        hunger.indicator = MakeBar("Hunger", game.transform);
        thirst.indicator = MakeBar("Thirst", game.transform);
        // Stat upgrade keys include the animal, such as "hp_Wolf", so each animal keeps its own
        // upgrade progress.
        Upgrades(hp, "hp_" + animal, 20);
        Upgrades(dealer, "dmg_" + animal, 5);
        Upgrades(hunger, "hunger_" + animal, 20);
        Upgrades(thirst, "thirst_" + animal, 20);

        Experience experience = go.AddComponent<Experience>();
        experience.PrefsExp = "exp_" + animal;
        experience.PrefsLvl = "lvl_" + animal;
        experience.LocalizationKeyLevel = "level";
        experience.LocalizationKeyExp = "exp";
        // The experience thresholds are 30, 60, 100 and 150.
        experience.expToReach.AddRange(new[] { 30, 60, 100, 150 });

        FoodConsumer consumer = go.AddComponent<FoodConsumer>();
        consumer.foodEatRange = Sphere("EatRange", go.transform, Vector3.zero, 2);
        consumer.intervalTime = 0.1f;
        // The Eat and Drink buttons both call OnClickEatFood and start hidden.
        consumer.eatButton = MakeButton("Eat", game.transform, consumer.OnClickEatFood, false);
        consumer.drinkButton = MakeButton("Drink", game.transform, consumer.OnClickEatFood, false);

        // The auto-squad first, so it is the one GetComponent<SquadLeader> finds.
        SquadLeader squad = go.AddComponent<SquadLeader>();
        // A single interact sphere of radius 4 is shared by the family and baby leaders.
        SphereCollider interactZone = Sphere("InteractZone", go.transform, Vector3.zero, 4);
        FamilyLeader family = go.AddComponent<FamilyLeader>();
        family.player = player;
        family.names.AddRange(new[] { "Ash", "Bell", "Cole" });
        family.zoneToInteract = interactZone;
        family.PrefsName = "family_" + animal;
        family.AdultFamilyMemberPrefab = MakeMemberPrefab<FamilyMember>("Adult", animal);
        BabyLeader babies = go.AddComponent<BabyLeader>();
        babies.player = player;
        babies.names.AddRange(new[] { "Dot", "Elm", "Fig" });
        babies.zoneToInteract = interactZone;
        babies.PrefsName = "babies_" + animal;
        babies.ChildeFamilyMemberPrefab = MakeMemberPrefab<BabyMember>("Baby", animal);
        // Family limits are level 0 → 1, level 1 → 2 and level 2 → 3, and baby limits follow the
        // same table.
        for (int i = 1; i <= 3; i++)
        {
            family.familySizeLimits.Add(new LimitFamilySize { level = i - 1, FamilySize = i });
            babies.perLevelLimits.Add(new LimitBabyPerLevel { level = i - 1, FamilySize = i });
        }
        // The auto-squad is handed both the family leader and the baby leader as its other
        // leaders.
        squad.OtherLeaders.AddRange(new SquadLeader[] { family, babies });
        // The herd and baby buttons start hidden.
        family.AddToHerdButton = MakeButton("AddToHerd", game.transform, family.OnClickAddToFamily, false);
        babies.makeBabyButton = MakeButton("MakeBaby", game.transform, babies.OnClickAddToFamily, false);

        MakeButton("Attack", game.transform, dealer.DealDMGToNearestDmgTaker);
        // The attack dial's cdImage is the Image that MakeImage put on the same object.
        gui.attackCD = MakeImage("AttackDial", game.transform).gameObject.AddComponent<CDIndicator>();
        gui.attackCD.cdImage = gui.attackCD.GetComponent<Image>();
        MakeButton("Stats", game.transform, () => gui.showScreen<ScreenStats>());
        Cheats cheats = Make("Cheats", game.transform).AddComponent<Cheats>();
        // The cheat buttons are children of the Cheats object inside the game screen.
        MakeButton("TimeScale2", cheats.transform, () => cheats.SetTimeScale(2));
        MakeButton("Speed2", cheats.transform, () => cheats.SetPlayerSpeed(2));
        MakeButton("ToFinish", cheats.transform, cheats.tpNearTheFinish);

        FillStats(stats, gui, hp, dealer, hunger, thirst);

        FollowCamera follow = camera.gameObject.AddComponent<FollowCamera>();
        follow.target = player;
        // The follow camera uses the same offset, 6 up and 10 behind, for both its before and
        // after positions.
        follow.positionOffsetBefore = new Vector3(0, 6, -10);
        follow.positionOffsetAfter = new Vector3(0, 6, -10);
        NavigationArrow arrow = Make("Arrow", go.transform).AddComponent<NavigationArrow>();
        // The navigation arrow floats 3 units above the player and moves with it, as its child.
        arrow.transform.localPosition = new Vector3(0, 3, 0);
        return player;
    }

    /// <summary>
    /// Fills the stats screen with a cost text, a value text, a level slider and an upgrade button
    /// for each of HP, damage, hunger and water; each button calls the UpgradeStat of that stat's
    /// component.
    /// </summary>
    static void FillStats(ScreenStats stats, GUIController gui, DmgTaker hp, DmgDealer dealer, Hunger hunger, Thirst thirst)
    {
        Transform t = stats.transform;
        stats.upgradeGoldInfo = MakeText("Gold", t);
        stats.currentLevel = MakeText("Level", t);
        stats.expInfo = MakeText("Exp", t);
        stats.expSliderBar = MakeSlider("ExpBar", t);
        stats.upgradeHPCost = MakeText("HPCost", t);
        stats.currentHPValue = MakeText("HP", t);
        stats.upgradeHPSlider = MakeSlider("HPLevel", t);
        stats.upgradeHPButton = MakeButton("UpgradeHP", t, hp.UpgradeStat);
        stats.upgradeDmgCost = MakeText("DmgCost", t);
        stats.currentDmgValue = MakeText("Dmg", t);
        stats.upgradeDmgSlider = MakeSlider("DmgLevel", t);
        stats.upgradeDmgButton = MakeButton("UpgradeDmg", t, dealer.UpgradeStat);
        stats.upgradeHungerCost = MakeText("HungerCost", t);
        stats.currentHungerValue = MakeText("Hunger", t);
        stats.upgradeHungerSlider = MakeSlider("HungerLevel", t);
        stats.upgradeHungerButton = MakeButton("UpgradeHunger", t, hunger.UpgradeStat);
        stats.upgradeWaterCost = MakeText("WaterCost", t);
        stats.currentWaterValue = MakeText("Water", t);
        stats.upgradeWaterSlider = MakeSlider("WaterLevel", t);
        stats.upgradeWaterButton = MakeButton("UpgradeWater", t, thirst.UpgradeStat);
        stats.avatar = new Sprite();
        stats.youDontHaveFamilyMembers = MakeText("NoFamily", t, "No family yet");
        stats.youDontHaveFamilyChildes = MakeText("NoChildren", t, "No children yet");
        // Three member slots and three child slots are built, matching the largest family size
        // limit of 3.
        for (int i = 0; i < 3; i++)
        {
            stats.familyMembers.Add(MakeFamilySlot("Member" + i, t));
            stats.familyChildes.Add(MakeFamilySlot("Child" + i, t));
        }
        MakeButton("Back", t, () => gui.showScreen<ScreenGame>());
    }

    static FamilyMemberGUI MakeFamilySlot(string name, Transform parent)
    {
        // Each slot starts hidden and holds an icon and a name text.
        Transform container = Make(name, parent, false).transform;
        return new FamilyMemberGUI { container = container, animalIcon = MakeImage("Icon", container), familyName = MakeText("Name", container) };
    }

    /// <summary>
    /// A wild or family animal: it moves, can be hurt, and shows a label; a fighter also bites.
    /// </summary>
    static GameObject MakeAnimal(string name, AnimalController.EntityTypes type, DmgTaker.Type kind, bool fighter)
    {
        GameObject go = Make(name);
        // Every animal built here is tagged "NPC" and has 40 HP and a health bar; killing one
        // gives 30 experience.
        go.tag = "NPC";
        go.AddComponent<BoxCollider>();
        NPC npc = go.AddComponent<NPC>();
        npc.type = type;
        // SetMovement sets movementForce to 5, so the NPC's lower value of 2 must be set after it.
        SetMovement(npc);
        npc.movementForce = 2;
        DmgTaker hp = go.AddComponent<DmgTaker>();
        hp.maxHP = 40;
        hp.canTakeDmg = true;
        hp.type = kind;
        GameObject bar = Make("HealthBar", go.transform);
        // The health indicator and its bar image sit on the same HealthBar object.
        hp.hpBar = bar.AddComponent<HealthIndicator>();
        hp.hpBar.bar = bar.AddComponent<Image>();
        go.AddComponent<ExpSource>().expForKilling = 30;
        GameObject label = Make("Label", go.transform);
        label.AddComponent<TextMesh>();
        label.AddComponent<TextIndicator>();
        // Each animal gets its own meat template: it restores 40 hunger, disappears 30 seconds
        // after being dropped, and is marked as a prefab to be dropped on death.
        GameObject meat = Make("Meat");
        Food food = MakeFood(meat, Food.FoodType.Meat, Food.Parameter.Hunger, 40);
        meat.AddComponent<BoxCollider>();
        food.isDesapear = true;
        food.desapearTime = 30;
        go.AddComponent<DropAfterDeath>().dropedEntity = Prefab(meat);
        if (fighter)
        {
            // Only fighters bite: 5 damage every 1.5 seconds, with the same attack zone shape the
            // player has.
            DmgDealer dealer = go.AddComponent<DmgDealer>();
            dealer.maxDmg = 5;
            dealer.attackCD = 1.5f;
            dealer.autoTargetRange = 4;
            dealer.attackZone = Sphere("AttackZone", go.transform, new Vector3(0, 0, 1.5f), 2);
        }
        return go;
    }

    static NPC MakeMemberPrefab<T>(string name, AnimalController.EntityTypes animal) where T : SquadMember
    {
        // Family member templates are ally animals that do not fight, with the SquadMember type T
        // added and the label's TextIndicator given to it.
        GameObject go = MakeAnimal(name, animal, DmgTaker.Type.ally, false);
        go.AddComponent<T>().textIndicator = go.GetComponentInChildren<TextIndicator>();
        // The template is marked as a prefab and handed back as its NPC component.
        return Prefab(go).GetComponent<NPC>();
    }

    static void SetMovement(Entity entity)
    {
        entity.animator = entity.gameObject.AddComponent<Animator>();
        entity.movementForce = 5;
        entity.rotationSpeed = 90;
        // The ground mask is 1 << 8 = 256; the ground ray is 1 unit long.
        entity.groundLayer = 1 << GroundLayer;
        entity.raycastLength = 1;
    }

    static Food MakeFood(GameObject go, Food.FoodType type, Food.Parameter parameter, int amount)
    {
        Food food = go.AddComponent<Food>();
        food.currentFoodType = type;
        // Each call adds one restore entry, such as hunger +20 for the carrot.
        food.paramsToRestore.Add(new RestoreData { par = parameter, amount = amount });
        go.GetComponent<DmgTaker>().maxHP = 1;
        return food;
    }

    /// <summary>
    /// Three upgrade levels, each adding the same value, with gold costs of 10, 20 and 30.
    /// </summary>
    static void Upgrades(Upgradeble stat, string prefsKey, int valuePerLevel)
    {
        stat.PrefsKey = prefsKey;
        for (int i = 1; i <= 3; i++)
        {
            stat.valuePerLevel.Add(new ValueUpInfo { valuePerLevel = valuePerLevel, goldCost = 10 * i });
        }
    }

    static Mission MakeMission(GameObject missions, MissionController controller, int gold)
    {
        // The mission number is taken from the count before the mission is added, so the first
        // mission is named "Mission 1".
        Mission mission = Make("Mission " + (controller.missions.Count + 1), missions.transform).AddComponent<Mission>();
        mission.goldForComplite = gold;
        controller.missions.Add(mission);
        return mission;
    }

    // ---------------------------------------------------------------- building blocks

    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A child is placed at its parent's origin; a root object keeps its default position.
        if (parent != null)
        {
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
        }
        // An inactive object is hidden together with all its children.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Marks an object built in the scene as a prefab: it stays out of play, copies of it play.
    /// </summary>
    public static GameObject Prefab(GameObject go)
    {
        Engine.MarkPrefab(go);
        return go;
    }

    public static GameObject Box(string name, Vector3 position, Vector3 size, int layer, bool trigger)
    {
        GameObject go = Make(name);
        // Carrot, coin, cliff and pit pass layer 0.
        go.layer = layer;
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    public static SphereCollider Sphere(string name, Transform parent, Vector3 localPosition, float radius)
    {
        GameObject go = Make(name, parent);
        // Make has already zeroed the local position; it is replaced here with the offset passed
        // in.
        go.transform.localPosition = localPosition;
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        // Every sphere is a trigger.
        sphere.isTrigger = true;
        return sphere;
    }

    static Camera MakeCamera()
    {
        GameObject go = Make("Main Camera");
        // The "MainCamera" tag is the tag Unity's Camera.main searches for.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    static AudioClip Clip(string name)
    {
        // AudioClip.Create with 44100 samples, 1 channel and a frequency of 44100 gives a
        // one-second mono placeholder clip.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    static T MakeScreen<T>(GUIController gui, bool active) where T : Animals.Screen
    {
        // Each screen object is named after its type, such as "ScreenStart", and placed under the
        // canvas.
        return Make(typeof(T).Name, gui.transform, active).AddComponent<T>();
    }

    public static Button MakeButton(string name, Transform parent, UnityAction onClick = null, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        // Each button carries an Image on its own object; ButtonMission reads this image as
        // btnImg.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            // A button built without an action gets its click listeners later, from components
            // such as ButtonLocation.
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static Text MakeText(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        // Text defaults to empty unless a value is passed in.
        label.text = text;
        return label;
    }

    public static Image MakeImage(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    static Slider MakeSlider(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Slider>();
    }

    static GUIIndicator MakeBar(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        GUIIndicator indicator = go.AddComponent<GUIIndicator>();
        // The bar is an Image on the same object as its indicator.
        indicator.bar = go.AddComponent<Image>();
        return indicator;
    }

    static void MakeLoading()
    {
        Loading loading = Make("Loading").AddComponent<Loading>();
        // The loading screen starts hidden, with its progress slider as a child.
        loading.Back = Make("LoadingScreen", loading.transform, false);
        loading.Progress = MakeSlider("Progress", loading.Back.transform);
    }
}
