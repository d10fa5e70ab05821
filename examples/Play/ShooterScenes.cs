// The host's part of Unity's scene loading (a stand-in, not Unity): the shooter's scenes
// startup, menu and game, built in code.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildStartup()
    {
        Make("DataController").AddComponent<DataController>();
        Make("LocalizationManager").AddComponent<LocalizationManager>();
        Make("StartupManager").AddComponent<StartupManager>();
    }

    static void BuildMenu()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        GameObject canvas = Make("Canvas");
        MenuButton(canvas, "NewGame", 0, () => { menu.NewGame(); menu.PlayGame("game"); });
        MenuButton(canvas, "Continue", 1, () => { menu.Continue(); menu.PlayGame("game"); });
        MenuButton(canvas, "ResetData", 2, menu.ResetData);
        MenuButton(canvas, "Quit", 3, menu.QuitGame);
    }

    static void MenuButton(GameObject canvas, string name, int index, UnityEngine.Events.UnityAction onClick)
    {
        GameObject label = Make(name + "Label", Button(name, canvas, onClick));
        label.AddComponent<TextMeshProUGUI>();
        Add<LocalizedTextMeshPro>(label, "key", "main_menu", "index", index);
    }

    static void BuildGame()
    {
        // Game first: its Start loads the saved values before the others start.
        Game game = Add<Game>(Make("Game"), "difficult", 1f, "difficultStep", 0.2f);
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        game.cam = cam.transform;

        GameObject canvas = Make("Canvas");
        UI ui = game.ui = canvas.AddComponent<UI>();
        GameObject player = Make("Player");
        PauseMenu pause = BuildPauseMenu(canvas);
        game.player = BuildPlayer(player, game);
        BuildHud(canvas, ui, game, pause);
        game.waveManager = BuildWaves();
        game.map = BuildMap(canvas, ui, game);
        GameObject coin = Shape("Coin", null, 2f, 0f);
        coin.tag = "Coin";
        Circle(coin, 0.3f, true);
    }

    static PauseMenu BuildPauseMenu(GameObject canvas)
    {
        GameObject root = Make("PauseMenu", canvas);
        GameObject panel = Make("PauseMenuUI", root, active: false);
        PauseMenu pause = Add<PauseMenu>(root, "pauseMenuUI", panel);
        MainMenu menu = root.AddComponent<MainMenu>();
        Button("Resume", panel, pause.Resume);
        Button("Save", panel, menu.SaveGame);
        Button("Menu", panel, pause.LoadMenu);
        Button("Restart", panel, pause.Restart);
        Button("Quit", panel, pause.QuitGame);
        return pause;
    }

    static Player BuildPlayer(GameObject root, Game game)
    {
        root.tag = "Player";
        root.layer = PlayerLayer;
        root.AddComponent<Rigidbody2D>();
        Circle(root, 0.5f, false);
        Animator anim = root.AddComponent<Animator>();
        AudioSource audio = root.AddComponent<AudioSource>();
        GameObject gfx = Shape("GFX", root);
        GameObject armor = Shape("Armor", gfx);
        GameObject weaponPos = Make("WeaponPos", root);
        GameObject weaponGfx = Shape("WeaponGFX", weaponPos);
        GameObject firePoint = Make("FirePoint", weaponPos, 0.6f, 0f);

        // The weapon manager starts before the player, whose Start shows the current weapon's ammo.
        game.weaponManager = Add<WeaponManager>(root,
            "weaponGFX", weaponGfx.GetComponent<SpriteRenderer>(),
            "pistolsData", Weapons(0, 5, 12, 0.4f), "machineGunsData", Weapons(1, 3, 30, 0.1f),
            "shotGunsData", Weapons(2, 12, 6, 0.8f), "riflesData", Weapons(3, 20, 5, 1f),
            "pistolLevel", 0, "machineGunLevel", -1, "shotGunLevel", -1, "rifleLevel", -1,
            "ammunition", new[] { 48, 0, 0, 0 }, "reloadTime", new[] { 1f, 1.5f, 2f, 2f },
            "firePoint", firePoint.transform, "bulletPrefab", Bullet("Bullet", PlayerBulletLayer),
            "shootEffect", Effect("ShootEffect"));
        return Add<Player>(root, "moveSpeed", 5f, "GFX", gfx.transform, "weaponManager", game.weaponManager,
            "weaponPos", weaponPos.transform, "meleeAttackPoint", Make("MeleePoint", root, 0.8f, 0f).transform,
            "meleeWeaponGFX", Shape("MeleeWeapon", root, active: false), "meleeAttackRate", 1,
            "meleeCollPrefab", Effect("MeleeSwing", true), "meleeAttackCollSpeed", 5f, "meleeAttackRange", 1.2f,
            "meleeAttackDamage", 5, "enemyLayers", (LayerMask)(1 << EnemyLayer),
            "armorLevel", 0, "armorHealth", new[] { 100, 150, 200 },
            "armorSpriteRenderer", armor.GetComponent<SpriteRenderer>(), "armorGFX", Blanks("Armor", 3),
            "bottle", Shape("Bottle", root, active: false), "currentHealthPotions", 1, "maxHealthPotions", 3,
            "anim", anim, "audioSource", audio, "shootSound", new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() },
            "reloadSound", new AudioClip(), "changeWeaponSound", new AudioClip(), "meleeSound", new AudioClip(),
            "consumePotionSound", new AudioClip(), "woundSound", new AudioClip(),
            "deathEffect", Effect("DeathEffect"), "shootEffect", Effect("ShootEffect"), "stepEffect", Effect("StepEffect"),
            "legsPos", Make("Legs", root, 0f, -0.4f).transform);
    }

    static WeaponData[] Weapons(int type, int damage, int ammo, float rate) => new[]
    {
        new WeaponData { weaponType = type, gfx = Blank("Weapon" + type + "_0"), firePointPosition = new Vector3(0.6f, 0f), damage = damage, currentAmmo = ammo, maxAmmo = ammo, attackRate = rate, bulletSpeed = 15f, rotationSpeed = 20f },
        new WeaponData { weaponType = type, gfx = Blank("Weapon" + type + "_1"), firePointPosition = new Vector3(0.7f, 0f), damage = damage * 2, currentAmmo = ammo * 2, maxAmmo = ammo * 2, attackRate = rate * 0.8f, bulletSpeed = 18f, rotationSpeed = 20f },
    };

    static void BuildHud(GameObject canvas, UI ui, Game game, PauseMenu pause)
    {
        GameObject death = Make("DeathScreen", canvas, active: false);
        Label("DeathText", death, "Вы погибли");
        Button("DeathRestart", death, pause.Restart);
        Button("DeathMenu", death, pause.LoadMenu);
        GameObject outro = Make("OutroScreen", canvas, active: false);
        Label("OutroText", outro, "Уровень пройден");
        Button("EndLevel", outro, game.EndLevel);
        Set(ui, "healthSlider", Add<Slider>(Make("HealthSlider", canvas), "maxValue", 100f),
            "healthPotionsText", Label("HealthPotions", canvas), "weaponImage", Add<Image>(Make("WeaponImage", canvas)),
            "ammoText", Label("Ammo", canvas),
            "textHelp", Label("TextHelp", canvas, "E - использовать", false).gameObject,
            "cursors", new[] { new Texture2D { name = "TradeCursor" }, new Texture2D { name = "AimCursor" } },
            "deathScreen", death, "outroScreen", outro,
            "transitionPanel", Add<Image>(Make("Transition", canvas, active: false)), "screenDelay", 1f);
    }

    static WaveManager BuildWaves()
    {
        GameObject root = Make("WaveManager");
        GameObject melee = Enemy("MeleeEnemy", EnemyType.Melee, 10, 10, 1.5f, 1f, 1f, 0f, false);
        GameObject shooter = Enemy("ShooterEnemy", EnemyType.Shooter, 10, 5, 1f, 1.5f, 5f, 6f, true);
        GameObject mage = Enemy("MageEnemy", EnemyType.Mage, 8, 8, 1f, 2.5f, 6f, 3f, true);
        List<Wave> waves = new List<Wave>();
        for (int i = 0; i < 15; i++)
        {
            // Waves 0-4 for difficult below 2, 5-9 below 3, 10-14 above.
            GameObject[] enemies = i < 5 ? new[] { melee, shooter, mage } : i < 10 ? new[] { melee, shooter } : new[] { shooter, mage };
            waves.Add(new Wave { reward = 5 + i, enemy = enemies, spawnRates = new float[enemies.Length], spawnCount = new int[enemies.Length] });
            for (int x = 0; x < enemies.Length; x++)
            {
                waves[i].spawnRates[x] = 0.5f;
                waves[i].spawnCount[x] = 1;
            }
        }
        Transform[] points = { Make("SpawnPoint", root, 4f, 3f).transform, Make("SpawnPoint", root, -4f, 3f).transform,
            Make("SpawnPoint", root, 4f, -3f).transform, Make("SpawnPoint", root, -4f, -3f).transform };
        return Add<WaveManager>(root, "waves", waves, "spawnPoints", points,
            "boss", Enemy("Boss", EnemyType.Shooter, 40, 10, 1f, 1f, 6f, 6f, true),
            "bossSpawnPoint", Make("BossSpawnPoint", root, 0f, 3f).transform);
    }

    static GameObject Enemy(string name, EnemyType type, int health, int damage, float speed, float rate, float range, float projectileSpeed, bool rotateWeapon)
    {
        GameObject root = Engine.Prefab(name);
        root.layer = EnemyLayer;
        Circle(root, 0.5f, false);
        GameObject weaponPos = Make("WeaponPos", root);
        Add<Enemy>(root, "type", type, "health", health, "damage", damage, "moveSpeed", speed,
            "attackRate", rate, "attackRange", range, "meleeRecoil", 5f, "projectileSpeed", projectileSpeed,
            "projectilePrefab", Bullet("EnemyProjectile", EnemyBulletLayer), "firePoint", Make("FirePoint", weaponPos, 0.6f, 0f).transform,
            "rotateWeapon", rotateWeapon, "weaponPos", weaponPos.transform, "rotationSpeed", 10f,
            "GFXPos", Shape("GFX", root).transform, "anim", root.AddComponent<Animator>(),
            "hitParticleEffect", Effect("HitEffect"), "deathParticleEffect", Effect("EnemyDeathEffect"),
            "deadObject", Effect("DeadBody"), "rig", root.AddComponent<Rigidbody2D>());
        return root;
    }

    static GameObject Bullet(string name, int layer)
    {
        GameObject bullet = Engine.Prefab(name);
        bullet.layer = layer;
        bullet.AddComponent<Rigidbody2D>();
        Circle(bullet, 0.2f, true);
        Add<SpriteRenderer>(bullet, "sprite", Blank(name));
        Add<Projectile>(bullet, "lifeTime", 3f);
        return bullet;
    }

    static GameObject Effect(string name, bool moving = false)
    {
        GameObject effect = Engine.Prefab(name);
        Add<SpriteRenderer>(effect, "sprite", Blank(name));
        if (moving)
        {
            effect.AddComponent<Rigidbody2D>();
        }
        return effect;
    }

    static Map BuildMap(GameObject canvas, UI ui, Game game)
    {
        GameObject root = Make("Map");
        GameObject[] ways = { Way("NorthWay", WaypointDirection.North, 0f, 4f), Way("EastWay", WaypointDirection.East, 6f, 0f),
            Way("SouthWay", WaypointDirection.South, 0f, -4f), Way("WestWay", WaypointDirection.West, -6f, 0f) };
        GameObject[] buildings = { Building("BuildingLeft", -3f, 2.5f), Building("BuildingRight", 3f, 2.5f) };
        GameObject trader = Shape("Trader", null, -3f, -2f, false);
        trader.tag = "Trader";
        Circle(trader, 1f, true);
        BuildTrade(canvas, ui, game, trader);
        return Add<Map>(root, "mapLengthMax", 4, "maxMapWidth", 10, "minMapWidth", -10, "maxMapHeight", 10, "minMapHeight", -10,
            "northWayObject", ways[0], "eastWayObject", ways[1], "southWayObject", ways[2], "westWayObject", ways[3],
            "northFence", Shape("NorthFence", null, 0f, 4.5f), "eastFence", Shape("EastFence", null, 6.5f, 0f),
            "southFence", Shape("SouthFence", null, 0f, -4.5f), "westFence", Shape("WestFence", null, -6.5f, 0f),
            "buildings", buildings, "trader", trader, "currentMovesToTrader", 2, "maxMovesToTrader", 2,
            "currentMovesToNextDifficultLvl", 5, "maxMovesToNextDifficultLvl", 5);
    }

    static GameObject Way(string name, WaypointDirection direction, float x, float y)
    {
        GameObject way = Shape(name, null, x, y);
        way.tag = "Waypoint";
        Circle(way, 0.7f, true);
        Add<Waypoint>(way, "waypointDirection", direction, "waypointGFX", Blanks(name, 2));
        return way;
    }

    static GameObject Building(string name, float x, float y)
    {
        GameObject building = Make(name, null, x, y);
        SpriteRenderer[] renderers = { Shape("Walls", building).GetComponent<SpriteRenderer>(), Shape("Roof", building).GetComponent<SpriteRenderer>() };
        Graphics[] sets = { new Graphics { sprites = Blanks("HouseA", 2) }, new Graphics { sprites = Blanks("HouseB", 2) }, new Graphics { sprites = Blanks("HouseC", 2) } };
        Add<GraphicsSetUp>(building, "spriteRenderers", renderers, "graphics", sets);
        return building;
    }

    static void BuildTrade(GameObject canvas, UI ui, Game game, GameObject trader)
    {
        GameObject menu = Make("TradeMenu", canvas, active: false);
        Trade trade = Add<Trade>(trader, "tradeMenu", menu,
            "pistolPrices", new[] { 0, 30, 0 }, "machineGunPrices", new[] { 20, 50, 0 },
            "shotGunPrices", new[] { 30, 60, 0 }, "riflePrices", new[] { 40, 80, 0 },
            "weaponAmmoPrice", new[] { 5, 10, 10, 15 }, "armorPrice", new[] { 0, 40, 80, 0 }, "healthPotionPrice", 10);
        Set(trade, "pistols", Offers(menu, "Pistol", trade.BuyWeaponPistol), "machineGuns", Offers(menu, "MachineGun", trade.BuyWeaponMachineGun),
            "shotGuns", Offers(menu, "ShotGun", trade.BuyWeaponShotGun), "rifles", Offers(menu, "Rifle", trade.BuyWeaponRifle),
            "armors", new[] { Make("Armor0", menu, active: false), Button("BuyArmor1", menu, () => trade.BuyArmor(1), false),
                Button("BuyArmor2", menu, () => trade.BuyArmor(2), false), Label("ArmorSoldOut", menu, "Продано", false).gameObject });
        Text[] ammoPrices = new Text[4];
        for (int i = 0; i < ammoPrices.Length; i++)
        {
            int index = i;
            Button("BuyAmmo" + i, menu, () => trade.BuyAmmoForWeapon(index));
            ammoPrices[i] = Label("AmmoPrice" + i, menu);
        }
        Button("BuyPotion", menu, trade.BuyHealthPotion);
        Button("CloseTrade", menu, () => { trade.SetActiveTradeMenu(false); game.player.SetActivePlayer(true); ui.ChangeCursor(1); });
        Set(ui, "pistolPriceText", Label("PistolPrice", menu), "machineGunPriceText", Label("MachineGunPrice", menu),
            "shotGunPriceText", Label("ShotGunPrice", menu), "riflePriceText", Label("RiflePrice", menu),
            "weaponAmmoPriceTexts", ammoPrices, "armorPriceText", Label("ArmorPrice", menu), "healthPotionPriceText", Label("PotionPrice", menu),
            "moneyText", Label("Money", menu));
    }

    // The menu shows offer level+1 of each weapon: levels 0 and 1 are bought, the last is sold out.
    static GameObject[] Offers(GameObject menu, string weapon, System.Action<int> buy) => new[]
    {
        Button("Buy" + weapon + "0", menu, () => buy(0), false),
        Button("Buy" + weapon + "1", menu, () => buy(1), false),
        Label(weapon + "SoldOut", menu, "Продано", false).gameObject,
    };
}
