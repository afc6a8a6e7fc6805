// The host's part: the two scenes, built in code where Unity would load its scene files. Values
// set here stand in for the inspector's. Art is blank named sprites; sounds are named clips.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Keeps Register from adding the two scenes a second time.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        // Menu is added first, so it is build index 0, the scene Engine.Start loads, and Game is
        // index 1.
        Engine.AddScene(Menu);
        Engine.AddScene(Game);
    }

    /// <summary>
    /// Objects sit on the ground plane with y 0. SetParent with false keeps the local position, so
    /// x and z are relative to the parent when one is given. SetActive runs last, after the parent
    /// is known.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float z = 0, GameObject parent = null, string tag = "Untagged", int layer = 0, bool active = true)
    {
        var g = new GameObject(name) { tag = tag, layer = layer };
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, 0, z);
        g.SetActive(active);
        return g;
    }

    static SpriteRenderer Art(GameObject g, string sprite)
    {
        var r = g.AddComponent<SpriteRenderer>();
        // Each sprite is a new blank sprite that carries only the name.
        r.sprite = new Sprite(sprite);
        return r;
    }

    static BoxCollider Box(GameObject g, float size = 1f, bool trigger = false)
    {
        var b = g.AddComponent<BoxCollider>();
        // size sets the x and z extent, and the height stays 1.
        b.size = new Vector3(size, 1, size);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// Clips are half a second long unless a length is given.
    /// </summary>
    static AudioClip Clip(string name, float length = 0.5f) => new AudioClip(name, length);

    static AudioSource Sound(GameObject g, AudioClip clip = null)
    {
        var a = g.AddComponent<AudioSource>();
        a.clip = clip;
        return a;
    }

    static Text Label(GameObject g, string text)
    {
        var t = g.AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Callers get the CanvasRenderer and reach the object through its gameObject, for example to
    /// add a Slider or to nest tutorial steps.
    /// </summary>
    static CanvasRenderer Panel(string name, GameObject parent, bool active = true)
    {
        var g = Obj(name, parent: parent, active: active);
        return g.AddComponent<CanvasRenderer>();
    }

    /// <summary>An object on layer 9, which the mouse can use.</summary>
    static T Usable<T>(string name, float x, float z, string description, GameObject parent = null) where T : SelectableObject, new()
    {
        // The object's sprite takes the object's own name, for example "Stone". A 1-unit box
        // collider is added before the script, and the script's description is set at once.
        var g = Obj(name, x, z, parent, layer: 9);
        Art(g, name);
        Box(g);
        var s = g.AddComponent<T>();
        s.description = description;
        return s;
    }

    static PickUppable Item(string name, float x, float z, string description, bool heavy = false) =>
        Item<PickUppable>(name, x, z, description, heavy);

    static T Item<T>(string name, float x, float z, string description, bool heavy = false) where T : PickUppable, new()
    {
        // Items are root objects built by Usable, so each one has layer 9, art and a box collider,
        // plus a Rigidbody with drag 10.
        var item = Usable<T>(name, x, z, description);
        item.isHeavy = heavy;
        item.gameObject.AddComponent<Rigidbody>().drag = 10f;
        return item;
    }

    static void Menu()
    {
        var canvas = Obj("Canvas");
        // Host's start command finds this MenuScript through Active<MenuScript>, because it is the
        // only one in the menu scene.
        var start = Obj("Start", parent: canvas);
        Label(start, "Start");
        start.AddComponent<MenuScript>();
    }

    static void Game()
    {
        // Host.Aim reads Camera.main when it places the mouse. The camera starts 10 units above
        // the origin.
        var cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(0, 10, 0);
        cam.AddComponent<Camera>();
        var follow = cam.AddComponent<SmoothCameraFollow>();
        cam.AddComponent<CameraStretch>().angle = 30f;
        var shake = cam.AddComponent<CameraShake>();
        // The shake starts disabled, with a duration of 2 s ready for whatever enables it.
        shake.enabled = false;
        shake.shakeDuration = 2f;

        var selection = Obj("Selection", tag: "Selection");
        Art(selection, "SelectionNear");

        // The canvas: core UI, tutorials, lose screen and win text.
        var canvas = Obj("Canvas", tag: "Canvas");
        // The UIController's fields are filled from the canvas children built below.
        var ui = canvas.AddComponent<UIController>();
        var hearts = Panel("Hearts", canvas);
        var hotbar = Panel("Hotbar", canvas);
        var fuelBar = Panel("FuelBar", canvas);
        var fuelSlider = fuelBar.gameObject.AddComponent<Slider>();
        var fuelText = Label(Obj("FuelText", parent: fuelBar.gameObject), "");
        var decayText = Label(Obj("DecayText", parent: fuelBar.gameObject), "");
        Obj("BossBar", parent: canvas, tag: "Slider").AddComponent<Slider>();
        // Hearts, hotbar and fuel bar form the core UI. The hearts and hotbar objects are also
        // handed to PlayerAction and PlayerInventory below.
        ui.coreUI = new[] { hearts, hotbar, fuelBar };
        // Each tutorial is an array of panel, step 1 and step 2, in that order, as Tutorial
        // returns it.
        ui.tut1 = Tutorial("MoveTutorial", canvas, "Walk with the arrow keys", "Click things near you to use them");
        ui.tut2 = Tutorial("FireTutorial", canvas, "Feed the fire before it goes out", "Grow it past the marks on the bar");
        ui.tut3 = Tutorial("ItemTutorial", canvas, "Pick items with 1-5 or the wheel", "Right click to look at things");
        ui.fadeDuration = 2f;
        ui.tutFadeDuration = 1.5f;
        // The lose screen starts inactive. Its Restart child holds the ReloadHandler, so Host's
        // restart command finds it only after something activates the lose screen.
        var loseScreen = Obj("LoseScreen", parent: canvas, active: false);
        Label(loseScreen, "Game over");
        Obj("Restart", parent: loseScreen).AddComponent<ReloadHandler>();
        // The win text starts inactive, like the lose screen.
        ui.winText = Obj("WinText", parent: canvas, active: false);
        Label(ui.winText, "You won!");

        // These templates reach the player scripts below as heartPrefab, slotPrefab, thoughtPrefab
        // and deadBody.
        var heart = Obj("Heart").MakePrefab();
        heart.AddComponent<Image>().sprite = new Sprite("HeartFull");
        var slot = Obj("Slot").MakePrefab();
        slot.AddComponent<Image>();
        // The slot's icon starts fully transparent, with alpha 0.
        Obj("Icon", parent: slot).AddComponent<Image>().color = new Color(0, 0, 0, 0);
        var thought = Obj("Thought").MakePrefab();
        Label(Obj("Text", parent: thought), "");
        var deadBody = Obj("DeadBody").MakePrefab();
        Art(deadBody, "DeadBody");

        // One tutorial object at (0, 2) is shared by PlayerMovement and Fireplace.
        var tutorial = Obj("Tutorial", 0, 2);
        Art(Obj("Arrows", parent: tutorial), "TutorialArrows").sharedMaterial = new Material("TutorialMaterial");

        // The player: body, hand with the held-item anchor, feet, shadow and lantern.
        var player = Obj("Player", tag: "Player");
        // The player carries both a 3D box and a 2D box of size 0.8.
        player.AddComponent<Rigidbody>().drag = 8f;
        Box(player, 0.8f);
        player.AddComponent<BoxCollider2D>().size = new Vector3(0.8f, 0.8f, 0);
        // The player has two audio sources: the voice on the root plays the hurt sound, and the
        // one on Feet plays footsteps.
        var voice = Sound(player);
        var body = Obj("Body", parent: player);
        Art(body, "Player");
        var animator = body.AddComponent<Animator>();
        // HeldSpot sits 0.6 along local x inside Hand.
        Obj("HeldSpot", 0.6f, 0, Obj("Hand", parent: player));
        var feet = Sound(Obj("Feet", parent: player));
        Art(Obj("Shadow", parent: player), "Shadow");
        Obj("Lantern", parent: player).AddComponent<Light>();

        var action = player.AddComponent<PlayerAction>();
        action.maxHp = 6;
        action.healRate = 5f;
        action.thoughtPrefab = thought;
        action.audioSource = voice;
        action.hurtSound = Clip("Hurt");
        action.loseUI = loseScreen;
        action.selectionnear = new Sprite("SelectionNear");
        action.selectionfar = new Sprite("SelectionFar");
        action.hpUI = hearts.gameObject;
        action.heartPrefab = heart;
        action.heartFull = new Sprite("HeartFull");
        action.heartHalf = new Sprite("HeartHalf");
        action.heartEmpty = new Sprite("HeartEmpty");
        action.deadBody = deadBody;
        var inventory = player.AddComponent<PlayerInventory>();
        inventory.invUI = hotbar.gameObject;
        inventory.slotPrefab = slot;
        inventory.activeSlotColor = new Color(1f, 0.85f, 0.3f, 1f);
        var movement = player.AddComponent<PlayerMovement>();
        movement.tutorial = tutorial;
        movement.footstepSounds = new[] { Clip("Step1", 0.3f), Clip("Step2", 0.3f) };
        movement.audioSource = feet;
        movement.an = animator;
        // The camera's SmoothCameraFollow tracks the player's transform.
        follow.target = player.transform;

        var sun = Obj("Sun");
        sun.AddComponent<Animation>();
        var sunScript = sun.AddComponent<Sun>();
        // The sun drives two lights, a main light and a fill light.
        sunScript.lights = new[] { Obj("SunLight", parent: sun).AddComponent<Light>(), Obj("FillLight", parent: sun).AddComponent<Light>() };
        sunScript.fightColor = new Color(1f, 0.25f, 0.1f, 1f);

        var music = Obj("Music");
        var musicController = music.AddComponent<MusicController>();
        musicController.audioSource = Sound(music);
        var bossMusic = Obj("BossMusic", parent: music);
        // Boss music has its own child object and a 200 s clip. musicController.bossFight gets its
        // AudioSource, while ui.bossFightMusic gets the object itself.
        musicController.bossFight = Sound(bossMusic, Clip("BossTheme", 200f));
        musicController.musicClips = new[] { Clip("Theme1", 120f), Clip("Theme2", 120f), Clip("Theme3", 120f) };
        ui.bossFightMusic = bossMusic;

        // The fire: four stages on layer 9, each with logs, flames and glow.
        var fire = Obj("Fire", 0, 5);
        var fireplace = fire.AddComponent<Fireplace>();
        // The loop builds four stages, Stage0 to Stage3, all at the fire's origin, and only Stage0
        // starts active. Flames and Glow are inactive in Stage0 and active in stages 1 to 3.
        for (int s = 0; s < 4; s++)
        {
            var stage = Usable<FireplaceStage>("Stage" + s, 0, 0, "A fireplace. It needs fuel.", fire);
            stage.gameObject.SetActive(s == 0);
            Art(Obj("Logs", parent: stage.gameObject), "Logs" + s);
            var flames = Obj("Flames", parent: stage.gameObject, active: s > 0).AddComponent<ParticleSystem>();
            var emission = flames.emission;
            // Every stage's flames get a constant 50 per second, which Host's show prints as
            // particles=50/s while they play.
            emission.rateOverTime = new ParticleSystem.MinMaxCurve(50f);
            flames.Play();
            Obj("Glow", parent: stage.gameObject, active: s > 0).AddComponent<Light>();
        }
        fireplace.fireBurst = Obj("Burst", parent: fire).AddComponent<ParticleSystem>();
        // RewardSpot sits 2 units along x from the fire.
        fireplace.rewardParticle = Obj("RewardSpot", 2, 0, fire).AddComponent<ParticleSystem>();
        fireplace.loseSmoke = Obj("Smoke", parent: fire).AddComponent<ParticleSystem>();
        fireplace.audioSource = Sound(fire);
        fireplace.fireSounds = new[] { Clip("Crackle1", 1f), Clip("Crackle2", 1f) };
        fireplace.loseSound = Clip("LoseSound", 3f);
        fireplace.slider = fuelSlider;
        fireplace.fuelText = fuelText;
        fireplace.decayText = decayText;
        fireplace.tutorial = tutorial;
        fireplace.player = player;
        fireplace.mainCamera = cam.GetComponent<Camera>();
        fireplace.sun = sun;
        fireplace.musicController = music;
        fireplace.LoseUI = loseScreen;
        fireplace.initialFuel = 30f;
        fireplace.initialDecayGrowth = 0.02f;
        // There are four thresholds, one for each of the four stages built above.
        fireplace.stageTresholds = new[] { 60f, 150f, 300f, 500f };

        // The match lies at (1, 1), next to the player's start at the origin.
        Item("Match", 1, 1, "A match. It could light something.");
        World(fireplace);
    }

    static CanvasRenderer[] Tutorial(string name, GameObject canvas, string first, string second)
    {
        // The panel starts active and both steps start inactive.
        var panel = Panel(name, canvas);
        var step1 = Panel("Step1", panel.gameObject, false);
        Label(step1.gameObject, first);
        var step2 = Panel("Step2", panel.gameObject, false);
        Label(step2.gameObject, second);
        return new[] { panel, step1, step2 };
    }

    /// <summary>The rest of the world, added by the other jobs.</summary>
    static void World(Fireplace fireplace)
    {
        Item("Stone", -1, 1, "A smooth stone.");
        Item("Feather", -1, -1, "A light feather.");
        Item("Pebble", 0, -2, "A small pebble.");
        Item("Leaf", -2, 0, "A dry leaf.");
        Item("Twig", 1.5f, -2.2f, "A thin twig.");
        // The crate is the only item among these marked heavy.
        Item("Crate", 2, -1, "A heavy crate. It takes both hands.", heavy: true);
        Gathering(fireplace);
        Boss(fireplace);
        Characters();
        Buildings();
    }

    static GameObject Prefab(string name)
    {
        // The template gets a sprite named the same as the object.
        var g = Obj(name).MakePrefab();
        Art(g, name);
        return g;
    }

    static GameObject Fuel(string name, int burnValue)
    {
        // The item is built at the origin with a Burnable of the given value. It is returned as a
        // GameObject so the caller can turn it into a template or move it.
        var fuel = Item(name, 0, 0, "It would burn well.");
        fuel.gameObject.AddComponent<Burnable>().burnValue = burnValue;
        return fuel.gameObject;
    }

    /// <summary>Trees, rocks and the uranium tank to break, tools, the bucket, oil, the refinery and the lever.</summary>
    static void Gathering(Fireplace fireplace)
    {
        // Fuel runs twice here. The first Wood becomes the template, and the second is a separate
        // Wood placed in the world at (3, 0, 1).
        var wood = Fuel("Wood", 20).MakePrefab();
        Fuel("Wood", 20).transform.position = new Vector3(3, 0, 1);
        // The tree at (-7, 3) takes 3 hits and leaves a stump. It accepts "Axe" or "Axe(Clone)",
        // and the clone name matters because Engine.Clone names copies "X(Clone)".
        Gatherable("Tree", -7, 3, 3, Prefab("Stump"), wood, "Axe", "Axe(Clone)");
        var rock = Gatherable("Rock", -7, 5, 2, Prefab("Rubble"), Fuel("Coal", 40).MakePrefab(), "Pickaxe", "Pickaxe(Clone)");
        // The bush has no remains and gets an empty tool list. Its berries item becomes the
        // template it drops.
        Gatherable("Bush", -7, 1, 1, null, Item("Berries", 0, 0, "Sweet berries.").gameObject.MakePrefab());
        Item("Axe", -4, 3, "An axe for trees.");
        Item("Pickaxe", -4, 5, "A pickaxe for rocks.");
        var sword = Item("Sword", -4, 7, "A sharp sword.");
        sword.gameObject.AddComponent<MeleeWeapon>();
        var tank = Usable<UraniumTank>("UraniumTank", -7, 7, "A sealed tank. Something glows inside.");
        tank.destroyedPrefab = Prefab("BrokenTank");
        tank.materialPrefab = Fuel("Uranium", 100).MakePrefab();
        tank.clip = Clip("Clang");
        // The rewards are the three fuel templates: wood, coal from the rock, and uranium from the
        // tank.
        fireplace.rewards = new[] { wood, rock.materialPrefab, tank.materialPrefab };

        var bucket = Item("Bucket", 4, 3, "An empty bucket.").gameObject.AddComponent<Bucket>();
        // The bucket's default sprite is read back from its own renderer, which is the blank
        // "Bucket" sprite.
        bucket.defaultSprite = bucket.GetComponent<SpriteRenderer>().sprite;
        var oilStain = Prefab("OilStain");
        // Two oil pools at (6, 3) and (6, 1.5) share one OilStain template, and both give "Oil"
        // worth 50.
        foreach (var (name, z) in new[] { ("Oil", 3f), ("OilSpill", 1.5f) })
        {
            var oil = Usable<Liquid>(name, 6, z, "A pool of crude oil.");
            oil.liquidName = "Oil";
            oil.burnValue = 50;
            oil.bucketSprite = new Sprite("BucketOil");
            oil.destroyedPrefab = oilStain;
            oil.clip = Clip("Slosh");
        }

        // The refinery sits at the group's origin, (6, 6), and its tap sits 1.5 further along x.
        var refineryGroup = Obj("RefineryGroup", 6, 6);
        Art(Obj("RefinerySprite", parent: refineryGroup), "RefineryEmpty");
        var refinery = Usable<Refinery>("Refinery", 0, 0, "A refinery. It turns oil into fuel.", refineryGroup);
        refinery.timeToRefine = 8f;
        refinery.sprite1 = new Sprite("RefineryEmpty");
        refinery.sprite2 = new Sprite("RefineryWorking");
        refinery.sprite3 = new Sprite("RefineryDone");
        // The clock template carries a Timer and a ClockFace child.
        refinery.clockPrefab = Obj("Clock").MakePrefab();
        refinery.clockPrefab.AddComponent<Timer>();
        Art(Obj("Face", parent: refinery.clockPrefab), "ClockFace");
        var tap = Usable<RefineryBucket>("RefineryTap", 1.5f, 0, "The refinery's tap.", refineryGroup);
        tap.liquidName = "Fuel";
        // Refined fuel is worth 150 against oil's 50.
        tap.burnValue = 150;
        tap.bucketSprite = new Sprite("BucketFuel");
        tap.clip = Clip("Pour");

        var barrier = Obj("Barrier", 6, -3);
        Art(barrier, "BarrierClosed");
        // The barrier is a solid 1-unit box. The lever keeps a reference to it and to the
        // BarrierOpen sprite.
        Box(barrier);
        var lever = Usable<Lever>("Lever", 4, -3, "A rusty lever.");
        lever.target = barrier;
        lever.targetSpriteSwitch = new Sprite("BarrierOpen");
        lever.audioSource = Sound(lever.gameObject, Clip("LeverClick"));
    }

    /// <summary>
    /// Each gatherable gets a hit sound named after it, for example "HitTree".
    /// </summary>
    static Gatherable Gatherable(string name, float x, float z, int durability, GameObject destroyed, GameObject material, params string[] tools)
    {
        var g = Usable<Gatherable>(name, x, z, "It could be broken for materials.");
        g.validItems = tools;
        g.durability = durability;
        g.destroyedPrefab = destroyed;
        g.materialPrefab = material;
        g.clip = Clip("Hit" + name);
        return g;
    }

    /// <summary>The demon that the last stage calls, its fireballs, and the gun.</summary>
    static void Boss(Fireplace fireplace)
    {
        var demon = Usable<Demon>("Demon", 0, 0, "A demon of fire!");
        // The tag is set after Usable has built the object as Untagged.
        demon.gameObject.tag = "Demon";
        demon.gameObject.AddComponent<Rigidbody>().drag = 5f;
        demon.audioSource = Sound(demon.gameObject, Clip("DemonHurt"));
        demon.an = demon.gameObject.AddComponent<Animator>();
        demon.idleTime = 3;
        demon.moveTime = 2;
        demon.moveSpeed = 3;
        demon.fireballSpeed = 6f;
        var fireball = Prefab("Fireball");
        fireball.AddComponent<Fireball>();
        fireball.AddComponent<Rigidbody>();
        // The fireball's box is a 0.5 trigger.
        Box(fireball, 0.5f, true);
        demon.fireball = fireball;
        demon.endExplosion = Prefab("Explosion");
        demon.endExplosion.AddComponent<ParticleSystem>().Play();
        // The demon is configured completely before it becomes the template stored as
        // fireplace.demon.
        fireplace.demon = demon.gameObject.MakePrefab();

        // Gun goes through Item<Gun>, so it is also a PickUppable with a Rigidbody.
        var gun = Item<Gun>("Gun", 3, -3, "A gun. Click away from things to shoot.");
        gun.damage = 50;
        gun.knockback = 1f;
        gun.firerate = 0.3f;
        gun.bulletPrefab = Prefab("Bullet");
        var bullet = gun.bulletPrefab.AddComponent<Bullet>();
        bullet.speed = 15f;
        bullet.time = 2f;
        gun.bulletPrefab.AddComponent<Rigidbody>();
        // The bullet template has a 0.3 trigger box. Bullets travel at 15 and have a time of 2.
        Box(gun.bulletPrefab, 0.3f, true);
    }

    /// <summary>Townsfolk, an enemy, the gate and its guard, the spearman, and a follower.</summary>
    static void Characters()
    {
        // One speech template is shared by every character.
        var speech = Obj("Speech").MakePrefab();
        Label(Obj("Text", parent: speech), "");
        var villager = Character("Villager", -14, -14, 6, speech);
        var walk = villager.gameObject.AddComponent<NPCMove>();
        walk.moveSpeed = 2;
        walk.idleTime = 3;
        walk.moveTime = 2;
        walk.speech = "Lovely night for a fire!";
        // Child 0 is the Body that Character builds first, so this reads the animator on the body.
        walk.an = villager.transform.GetChild(0).GetComponent<Animator>();

        var enemy = Character("Enemy", 20, 0, 4, speech).gameObject.AddComponent<Enemy>();
        enemy.moveSpeed = 3;
        enemy.aggroRange = 5f;
        enemy.damageRange = 1.5f;

        var gate = Obj("Gate", 20, 12);
        Art(gate, "GateClosed");
        gate.AddComponent<Gate>().openedSprite = new Sprite("GateOpen");
        // The guard is a child of the gate, so it stands at local (0, -2), which is world (20, 0,
        // 10). The Bars box of size 3 sits at the gate's own position.
        var guard = Character("Guard", 0, -2, 3, speech, gate).gameObject.AddComponent<Guard>();
        Box(Obj("Bars", 0, 0, gate), 3);
        guard.damageRange = 1.2f;

        var spearman = Character("Spearman", 20, -12, 6, speech);
        Art(Obj("Spear", 0.5f, 0, spearman.gameObject), "Spear");
        spearman.gameObject.AddComponent<Spearman>().damageRange = 1.5f;

        var dog = Obj("Dog", -3, -3);
        Art(dog, "Dog");
        var follow = dog.AddComponent<FollowScript>();
        follow.moveSpeed = 4;
        follow.followDistance = 2f;
    }

    /// <summary>A character tagged Damageable on layer 9: body at child 0, health bar at child 1.</summary>
    static NPC Character(string name, float x, float z, int hp, GameObject speech, GameObject parent = null)
    {
        // Characters use tag Damageable and layer 9. Body is created before HealthBar, so Body is
        // child 0 and the bar is child 1. Adding a child ahead of them would shift GetChild(0) in
        // Characters.
        var g = Obj(name, x, z, parent, "Damageable", 9);
        var body = Obj("Body", parent: g);
        Art(body, name).sharedMaterial = new Material("CharacterMaterial");
        body.AddComponent<Animator>();
        // The health bar floats 1 unit along local z from the character.
        var bar = Obj("HealthBar", 0, 1, g).AddComponent<Slider>();
        Box(g);
        g.AddComponent<Rigidbody>().drag = 8f;
        var npc = g.AddComponent<NPC>();
        npc.description = "Someone from the town.";
        // Every character is marked heavy.
        npc.isHeavy = true;
        npc.maxHp = hp;
        npc.healRate = 3f;
        npc.slider = bar;
        npc.speechPrefab = speech;
        npc.audioSource = Sound(g, Clip("Ouch"));
        return npc;
    }

    /// <summary>A house whose roof hides while the player is inside, a signpost drawn by depth, and the dev material.</summary>
    static void Buildings()
    {
        // The house's 3-unit trigger box and its RoofTriggers share (-5, -2). The roof is a
        // separate root object at the same spot, tagged Roof.
        var house = Obj("House", -5, -2);
        Box(house, 3, true);
        house.AddComponent<RoofTriggers>().exitDirection = Direction.South;
        Art(Obj("Roof", -5, -2, tag: "Roof"), "Roof");

        var sign = Obj("Signpost");
        // The signpost is raised 0.3 on y. Its non-Default sorting layer makes Host's show print
        // its order and layer.
        sign.transform.position = new Vector3(-9, 0.3f, 2);
        Art(sign, "Signpost").sortingLayerName = "BehindPlayer";
        var trigger = sign.AddComponent<BoxCollider2D>();
        trigger.size = new Vector3(2, 1, 0);
        trigger.isTrigger = true;
        sign.AddComponent<PlayerEnterableObject>();

        // One material object is shared by DevBlock and Block, so a value set on it shows on both.
        var shared = new Material("BlockMaterial");
        shared.SetInt("_Enabled", 1);
        var dev = Obj("DevBlock", -3, 5);
        Art(dev, "DevBlock").sharedMaterial = shared;
        dev.AddComponent<DevMaterial>();
        Art(Obj("Block", -2, 5), "Block").sharedMaterial = shared;
    }
}
