using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on, in both games.</summary>
public class Rules : Harness
{
    [Theory]
    [InlineData(9, 48, 12, 45)]
    [InlineData(9, 2, 11, 0)]
    [InlineData(12, 48, 12, 48)]
    [InlineData(5, 0, 5, 0)]
    public void WeaponReloadTakesFromTheReserveWhatItHasAndNothingWhenFullOrEmpty(int current, int reserve, int expectedCurrent, int expectedReserve)
    {
        Start("game");
        Play("wait 0.1");
        WeaponManager weapons = Game.game.weaponManager;
        weapons.currentWeapon.currentAmmo = current;
        weapons.ammunition[0] = reserve;
        Assert.Equal(current != expectedCurrent, weapons.WeaponReload());
        Assert.Equal(expectedCurrent, weapons.currentWeapon.currentAmmo);
        Assert.Equal(expectedReserve, weapons.ammunition[0]);
    }

    [Theory]
    [InlineData(WaypointDirection.North, "SouthWay")]
    [InlineData(WaypointDirection.East, "WestWay")]
    [InlineData(WaypointDirection.South, "NorthWay")]
    [InlineData(WaypointDirection.West, "EastWay")]
    public void ANewRoomNeverOpensTheWayBackAndNeverClosesEveryWay(WaypointDirection direction, string wayBack)
    {
        for (int seed = 0; seed < 25; seed++)
        {
            Start("game", seed);
            Play("wait 0.1");
            Game.game.player.StartCoroutine(Game.game.map.GoToNextLocation(direction));
            Play("wait 0.6");
            Assert.Null(Find(wayBack));
            Assert.True(Find("NorthWay") || Find("EastWay") || Find("SouthWay") || Find("WestWay"));
        }
    }

    [Theory]
    [InlineData(1f, 0, 4)]
    [InlineData(2.5f, 5, 9)]
    [InlineData(3f, 10, 14)]
    public void AWaveIsPickedByDifficulty(float difficult, int first, int last)
    {
        Start("game");
        Game.game.difficult = difficult;
        HashSet<int> picked = new HashSet<int>();
        for (int i = 0; i < 60; i++)
        {
            Game.game.waveManager.NextWave();
            picked.Add(Get<int>(Game.game.waveManager, "waveNumber"));
        }
        Assert.All(picked, wave => Assert.InRange(wave, first, last));
        Assert.Equal(5, picked.Count);
    }

    [Theory]
    [InlineData(4, 0, "Boss(Clone)", "Trader")]
    [InlineData(0, 0, "Trader", "Boss(Clone)")]
    public void TheBossRoomComesBeforeTheTrader(int mapLengthCurrent, int movesToTrader, string shown, string hidden)
    {
        Start("game");
        Set(Game.game.map, "mapLengthCurrent", mapLengthCurrent);
        Set(Game.game.map, "currentMovesToTrader", movesToTrader);
        Play("wait 0.1");
        Assert.NotNull(Find(shown));
        Assert.Null(Find(hidden));
    }

    [Fact]
    public void WithNoSaveFileTheDataAreTheDefaults()
    {
        Directory.CreateDirectory(SaveFolder);
        File.Delete(Path.Combine(SaveFolder, "save.json"));
        Start("startup");
        Assert.Equal(new[] { 48, 0, 0, 0 }, DataController.instance.data.ammunition);
        Assert.Equal(-1, DataController.instance.data.machineGunLevel);
        Assert.Equal(100, DataController.instance.data.currentHealth);
    }

    [Theory]
    [InlineData(-60f, 0f, "Иммунитет: 0 %")]
    [InlineData(60f, 100f, "Иммунитет: 100 %")]
    [InlineData(-20.5f, 29.5f, "Иммунитет: 29.5 %")]
    public void ImmunityStaysWithinZeroAndHundred(float change, float expected, string text)
    {
        Start("Game");
        Controller.ChangeImmunity(change);
        Assert.Equal(expected, Controller.immunity);
        Assert.Equal(text, TextOf("Immunity"));
    }

    [Theory]
    [InlineData(-100f, "covid")]
    [InlineData(100f, "civic")]
    public void TheWinnerCountdownResetsWhenImmunityLeavesTheEdge(float change, string winner)
    {
        StartGame();
        Controller.ChangeImmunity(change);
        Play("wait 2.2");
        WinnerTimer timer = Find("WinnerTimer").GetComponent<WinnerTimer>();
        Assert.Equal(winner, timer.winner);
        Assert.True(timer.timeRemaining < 5f);
        Controller.ChangeImmunity(-change / 10f);
        Play("wait 0.1");
        Assert.Null(Find("WinnerTimer"));
        Assert.False(timer.status);
        Assert.Equal(5f, timer.timeRemaining);
    }

    [Theory]
    [InlineData("Ability02", 100f, false, null, true, 79f, 1f)]
    [InlineData("Ability02", 100f, true, null, true, 79f, 1.3f)]
    [InlineData("Ability04", 100f, true, "Уже изучено!!!", true, 100f, 0f)]
    [InlineData("Ability03", 0f, false, "Недостаточно игдкойнов!!!", false, 0f, 10f)]
    public void ResearchOpensUpgradesRefusesWhatIsLearntAndWhatIsNotPaidFor(string name, float coin, bool open, string message,
        bool openAfter, float coinAfter, float impactAfter)
    {
        StartGame();
        Controller.ChangeCoin(coin);
        Find(name).GetComponent<SetVarToDrawDescription>().status = open;
        GameObject hotButton = Find(name);
        Play("click Development", "click " + name);
        Assert.Equal(openAfter, hotButton.GetComponent<SetVarToDrawDescription>().status);
        Assert.Equal(coinAfter, Controller.coin, 0);
        Assert.Equal(impactAfter, Controller.impactAbility[name], 3);
        UnityEngine.UI.Text shown = Find("Message").GetComponent<UnityEngine.UI.Text>();
        Assert.Equal(message, shown.enabled ? shown.text : null);
    }

    [Theory]
    [InlineData(false, "Ability02", 50f, 49.9f, 0f, 0f)]
    [InlineData(false, "Ability03", 50f, 50f, 10f, 0f)]
    [InlineData(false, "Ability04", 50f, 50f, 0f, 0f)]
    [InlineData(false, "Ability05", 50f, 50f, 100f, 0f)]
    [InlineData(false, "Ability06", 30f, 70f, 0f, 0f)]
    [InlineData(true, "Ability02", 50f, 50.1f, 0f, 0f)]
    [InlineData(true, "Ability03", 50f, 50f, 0f, 10f)]
    [InlineData(true, "Ability04", 50f, 50f, 0f, 0f)]
    [InlineData(true, "Ability05", 50f, 50f, 0f, 100f)]
    [InlineData(true, "Ability06", 30f, 70f, 0f, 0f)]
    public void VirusesAndPillsApplyTheirAbilityOnReachingThePeople(bool pill, string ability, float immunity, float immunityAfter,
        float medImpact, float virusImpact)
    {
        Start("Game");
        CivicAI civic = Find("CivicAI").GetComponent<CivicAI>();
        civic.enabled = false;
        Controller.ChangeImmunity(immunity - 50f);
        GameObject virus02 = Find("Ability02").GetComponent<SetVarToDrawDescription>().obj;
        // Ability04 removes the other side's objects of ability 02, sent here from far away.
        GameObject other02 = ability != "Ability04" ? null : pill
            ? Object.Instantiate(virus02, new Vector3(-50f, 0f), Quaternion.identity)
            : Object.Instantiate(civic.pillObj[1], new Vector3(50f, 0f), Quaternion.identity);
        if (other02 != null && pill)
        {
            other02.GetComponent<VirusMoving>().ability = "Ability02";
        }
        else if (other02 != null)
        {
            other02.GetComponent<PillMoving>().ability = "Ability02";
        }
        if (pill)
        {
            int index = int.Parse(ability.Substring(7)) - 1;
            PillMoving sent = Object.Instantiate(civic.pillObj[index], Find("Civic").transform.position, Quaternion.identity).GetComponent<PillMoving>();
            sent.ability = ability;
            sent.impact = Controller.aiImpactAbility[ability == "Ability02" ? "Ability01" : ability];
            sent.time = Controller.aiImpactAbility["Ability02"];
        }
        else
        {
            Find(ability).GetComponent<SetVarToDrawDescription>().status = true;
            Controller.ChangeCoin(5000);
            Play("click " + ability);
        }
        Play("wait 3.5");
        Assert.Equal(immunityAfter, Controller.immunity, 2);
        Assert.Equal(medImpact, Controller.medImpact);
        Assert.Equal(virusImpact, Controller.virusImpact);
        Assert.True(other02 == null);
    }
}
