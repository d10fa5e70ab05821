using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the shooter, played through the scenes of examples/Play.</summary>
public class ShooterJobs : Harness
{
    static Player Player => Game.game.player;
    static WeaponManager Weapons => Game.game.weaponManager;
    static float Health => Find("HealthSlider").GetComponent<Slider>().value;

    static void ToMenu()
    {
        Start("startup");
        Play("wait 3.1");
    }

    static Enemy FirstEnemy()
    {
        Play("wait 0.6");
        return Game.game.waveManager.curEnemies[0].GetComponent<Enemy>();
    }

    static void KillAll(System.Collections.Generic.List<GameObject> enemies)
    {
        foreach (GameObject enemy in enemies.ToArray())
        {
            enemy.GetComponent<Enemy>().TakeDamage(100);
        }
    }

    [Fact]
    public void StartupLoadsTheMenuThreeSecondsAfterLocalizationIsReady()
    {
        Start("startup");
        Play("wait 2.9");
        Assert.True(LocalizationManager.instance.GetIsReady());
        Assert.Equal("startup", Scene);
        Play("wait 0.2");
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void LabelsShowTheTextOfTheirKeyAndIndexOrTheNotFoundText()
    {
        ToMenu();
        Assert.Equal("Новая игра", Find("NewGameLabel").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("Выход", Find("QuitLabel").GetComponent<TextMeshProUGUI>().text);
        LocalizedTextMeshPro label = Find("QuitLabel").GetComponent<LocalizedTextMeshPro>();
        label.index = 4;
        label.SetText();
        Assert.Equal("Текст не найден", Find("QuitLabel").GetComponent<TextMeshProUGUI>().text);
        label.key = "no_such_key";
        label.index = 0;
        label.SetText();
        Assert.Equal("Текст не найден", Find("QuitLabel").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void MainMenuStartsContinuesResetsAndQuits()
    {
        ToMenu();
        DataController.instance.data.money = 7;
        DataController.instance.Save();
        Play("click Continue", "wait 0.1");
        Assert.Equal("game", Scene);
        Assert.Equal(7, Player.GetMoneyAmount());

        Play("press Cancel", "click Menu", "click NewGame", "wait 0.1");
        Assert.Equal("game", Scene);
        Assert.Equal(0, Player.GetMoneyAmount());

        Play("press Cancel", "click Menu");
        DataController.instance.data.money = 5;
        DataController.instance.Save();
        Play("click ResetData");
        DataController.instance.Load();
        Assert.Equal(0, DataController.instance.data.money);

        Assert.Contains("QUIT!", Printed("click Quit"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SaveInTheGameAndContinueLoadsPlayerWeaponsAndMap()
    {
        ToMenu();
        Play("click NewGame", "wait 0.5");
        Assert.NotNull(Find("Trader"));
        Player.AddMoney(15);
        Player.TakeDamage(30);
        Play("mouse 5 0", "press Fire1", "press Reload", "wait 1.1", "press Cancel", "click Save", "click Menu");
        Assert.Contains("\"money\": 15", File.ReadAllText(Path.Combine(SaveFolder, "save.json")));

        Play("click Continue", "wait 0.1");
        Assert.Equal(15, Player.GetMoneyAmount());
        Assert.Equal(70f, Health);
        Assert.Equal(47, Weapons.ammunition[0]);
        Assert.Null(Find("Trader"));
    }

    [Fact]
    public void AxesMoveThePlayerAndTheWeaponAndSpriteFollowTheMouse()
    {
        Start("game");
        Play("axis Horizontal 1", "wait 0.3", "axis Horizontal 0");
        Assert.InRange(Player.transform.position.x, 1.4f, 1.6f);
        Assert.NotNull(Find("StepEffect(Clone)"));
        Input.mousePosition = Player.transform.position + new Vector3(0f, 5f);
        Play("wait 0.3");
        Assert.InRange(Find("WeaponPos").transform.eulerAngles.z, 85f, 95f);

        Play("mouse -5 0", "wait 0.1");
        Assert.Equal(180f, Find("GFX").transform.eulerAngles.y, 1);
        Play("mouse 5 0", "wait 0.1");
        Assert.Equal(0f, Find("GFX").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void FireSpendsARoundAndItsProjectileHurtsAnEnemyButAnEmptyMagazineFiresNothing()
    {
        Start("game", 2);
        Enemy enemy = FirstEnemy();
        Input.mousePosition = enemy.transform.position;
        Play("hold Fire1", "wait 0.1", "release Fire1");
        Assert.Equal("11/48", TextOf("Ammo"));
        Play("wait 0.6");
        Assert.Equal(5, Get<int>(enemy, "health"));
        Assert.Null(Find("Bullet(Clone)"));

        Weapons.currentWeapon.currentAmmo = 0;
        Play("hold Fire1", "wait 0.5");
        Assert.Null(Find("Bullet(Clone)"));
    }

    [Fact]
    public void ReloadFillsTheMagazineAfterTheReloadTime()
    {
        Start("game");
        Play("wait 0.5", "press Fire1", "press Reload");
        Assert.Equal("11/48", TextOf("Ammo"));
        Play("wait 1.1");
        Assert.Equal("12/47", TextOf("Ammo"));
    }

    [Fact]
    public void MeleeHurtsAnEnemyInRangeOncePerRate()
    {
        Start("game", 2);
        Enemy enemy = FirstEnemy();
        Play("wait 0.4");
        Player.transform.position = enemy.transform.position - new Vector3(1f, 0f);
        Play("press MeleeAttack", "press MeleeAttack");
        Assert.Equal(5, Get<int>(enemy, "health"));
        Play("wait 1", "press MeleeAttack", "wait 0.1");
        Assert.False(enemy);
    }

    [Fact]
    public void OnlyAnOwnedWeaponIsTakenAndTheUIFollows()
    {
        Start("game");
        Play("wait 0.1", "press MachineGun");
        Assert.Equal(0, Weapons.currentWeapon.weaponType);
        Weapons.OwnNewWeapon(1);
        Weapons.machineGunLevel = 0;
        Play("press MachineGun");
        Assert.Equal("Weapon1_0", Find("WeaponImage").GetComponent<Image>().sprite.name);
        Assert.Equal("30/0", TextOf("Ammo"));
    }

    [Fact]
    public void APotionRestoresFullHealthWhileOneIsLeft()
    {
        Start("game");
        Play("wait 0.1");
        Player.TakeDamage(30);
        Play("press Consume");
        Assert.Equal(100f, Health);
        Assert.Equal("0/3", TextOf("HealthPotions"));
        Player.TakeDamage(30);
        Play("press Consume");
        Assert.Equal(70f, Health);
    }

    [Fact]
    public void DamageLowersTheSliderAndDeathStopsThePlayerAndShowsTheDeathScreen()
    {
        Start("game");
        Play("wait 0.1");
        Player.TakeDamage(40);
        Assert.Equal(60f, Health);
        Player.TakeDamage(60);
        Assert.Equal(0f, Health);
        Assert.False(Player.enabled);
        Play("wait 1.1");
        Assert.NotNull(Find("DeathScreen"));
    }

    [Fact]
    public void EnemiesChaseHitShootScaleWithDifficultyAndLeaveTheWaveWhenDead()
    {
        Start("game", 2);
        Enemy melee = FirstEnemy();
        float distance = Vector3.Distance(melee.transform.position, Player.transform.position);
        Play("wait 1");
        Assert.True(Vector3.Distance(melee.transform.position, Player.transform.position) < distance);
        // The wave's shooter and mage die before their first shot, so only the melee hits.
        KillAll(Game.game.waveManager.curEnemies.GetRange(1, 2));
        Play("wait 3.5");
        Assert.True(Health < 100f);
        melee.TakeDamage(100);
        Assert.Empty(Game.game.waveManager.curEnemies);

        Game.game.difficult = 2f;
        GameObject[] shooterAndMage = Get<System.Collections.Generic.List<Wave>>(Game.game.waveManager, "waves")[10].enemy;
        Enemy shooter = Object.Instantiate(shooterAndMage[0], new Vector3(4f, 0f), Quaternion.identity).GetComponent<Enemy>();
        Enemy mage = Object.Instantiate(shooterAndMage[1], new Vector3(0f, 4f), Quaternion.identity).GetComponent<Enemy>();
        Play("wait 1.54");
        Assert.Equal(20, Get<int>(shooter, "health"));
        Projectile shot = Find("EnemyProjectile(Clone)").GetComponent<Projectile>();
        Assert.True(shot.rig.velocity.magnitude > 0f && shot.followSpeed == 0f);
        Play("wait 1");
        Assert.Equal(3f, Find("EnemyProjectile(Clone)").GetComponent<Projectile>().followSpeed);
    }

    [Fact]
    public void ClearingAWavePaysItsRewardAndOpensTheWays()
    {
        Start("game", 2);
        Waypoint north = Find("NorthWay").GetComponent<Waypoint>();
        Assert.False(north.isOpen);
        Play("wait 1.6");
        KillAll(Game.game.waveManager.curEnemies);
        Play("wait 0.1");
        int wave = Get<int>(Game.game.waveManager, "waveNumber");
        Assert.Equal(Get<System.Collections.Generic.List<Wave>>(Game.game.waveManager, "waves")[wave].reward, Player.GetMoneyAmount());
        Assert.True(north.isOpen);
    }

    [Fact]
    public void UseAtAnOpenWaypointMovesToTheNextRoomAndARoomComeBackToKeepsItsWays()
    {
        Start("game");
        Set(Game.game.map, "currentMovesToNextDifficultLvl", 1);
        Play("wait 0.1");
        Player.transform.position = Find("WestWay").transform.position;
        Play("wait 0.1", "press Use", "wait 0.6");
        Assert.Equal(new Vector3(6f, 0f).ToString(), Player.transform.position.ToString());
        Assert.Equal(Player.transform.position.ToString(), Game.game.cam.position.ToString());
        Assert.Null(Find("EastWay"));
        Assert.Equal(1.2f, Game.game.difficult, 3);

        Player.StartCoroutine(Game.game.map.GoToNextLocation(WaypointDirection.East));
        Play("wait 0.6");
        Assert.NotNull(Find("WestWay"));
        Assert.Null(Find("NorthWay"));
        Assert.Null(Find("EastWay"));
    }

    [Fact]
    public void TheTraderSellsForMoneyAndStopsTimeWhileOpen()
    {
        Start("game");
        Set(Game.game.map, "currentMovesToTrader", 0);
        Play("wait 0.1");
        Player.transform.position = Find("Trader").transform.position;
        Player.AddMoney(25);
        Play("wait 0.1", "press Use");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("30", TextOf("PistolPrice"));

        Play("click BuyPistol1", "click BuyMachineGun0");
        Assert.Equal(0, Weapons.pistolLevel);
        Assert.Equal(0, Weapons.machineGunLevel);
        Assert.Equal("5", TextOf("Money"));

        Player.AddMoney(100);
        Play("click BuyAmmo0", "click BuyArmor1", "click BuyPotion");
        Assert.Equal(60, Weapons.ammunition[0]);
        Assert.Equal(150f, Health);
        Assert.Equal("2/3", TextOf("HealthPotions"));
        Assert.Equal("50", TextOf("Money"));

        Play("click CloseTrade", "axis Horizontal 1", "wait 0.2");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Player.enabled);
        Assert.True(Player.transform.position.x > -3f);
    }

    [Fact]
    public void TheBossRoomSpawnsTheBossAndItsDeathShowsTheOutro()
    {
        Start("game");
        Set(Game.game.map, "mapLengthCurrent", 4);
        Play("wait 0.1");
        Find("Boss(Clone)").GetComponent<Enemy>().TakeDamage(1000);
        Play("wait 1.1");
        Assert.NotNull(Find("OutroScreen"));
        Assert.False(Get<bool>(Game.game.waveManager, "waveActive"));
        Assert.Contains("Level has Ended!", Printed("click EndLevel"));
    }

    [Fact]
    public void ACoinWalkedOverAddsOneMoneyAndIsGone()
    {
        Start("game");
        Play("axis Horizontal 1", "wait 0.4");
        Assert.Equal(1, Player.GetMoneyAmount());
        Assert.Null(Find("Coin"));
    }

    [Fact]
    public void PauseMenuStopsTimeAndRestartsLoadsAndQuits()
    {
        Start("game");
        Play("press Cancel");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PauseMenuUI"));
        Play("press Cancel");
        Assert.Equal(1f, Time.timeScale);

        Play("press Cancel", "click Restart", "axis Horizontal 1", "wait 0.2");
        Assert.Equal("game", Scene);
        Assert.True(Player.transform.position.x > 0.5f);

        Play("press Cancel", "click Menu");
        Assert.Equal("menu", Scene);
        Assert.Equal(1f, Time.timeScale);

        Start("game");
        Play("press Cancel", "click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void CommaSetsMoneyAndHealthTo999()
    {
        Start("game");
        Play("press Comma");
        Assert.Equal(999, Player.GetMoneyAmount());
        Assert.Equal(999, Player.currentHealth);
        Assert.Equal("999", Get<Text>(Game.game.ui, "moneyText").text);
    }
}
