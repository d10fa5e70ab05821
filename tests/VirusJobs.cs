/*
 * Tests that play the virus game through Harness helpers. Each fact first starts a scene with
 * Start or StartGame, feeds Play scripted steps (clicks, hovers, key presses, waits), then checks
 * scene objects, UI texts and fields on Controller. MusicPlayers counts live music players so
 * tests can check that scene changes keep exactly one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the virus game, played through the scenes of examples/Play.</summary>
public class VirusJobs : Harness
{
    /// <summary>
    /// Matches the "(Clone)" suffix Unity gives instantiated copies, so a player placed under
    /// another name is not counted.
    /// </summary>
    static int MusicPlayers => Engine.Objects.Count(o => o.name == "MusicPlayer(Clone)");

    [Fact]
    public void MenuStartsTheGameKeepsOneMusicPlayerAndQuits()
    {
        Start("Menu");
        Assert.Equal(1, MusicPlayers);
        Play("click ButtonStart");
        Assert.Equal("Game", Scene);
        Assert.Equal(1, MusicPlayers);

        Start("Menu");
        Play("click ButtonExit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheHudCountsCoinsTimeAndImmunity()
    {
        StartGame();
        // Just over three seconds shows 3 coins and 00:03 before the fourth second ticks.
        Play("wait 3.1");
        Assert.Equal("3", TextOf("Coins"));
        Assert.Equal("00:03", TextOf("Timer"));
        // Immunity drops from 50 to 30, matching the 30 % text; the people sprite's expected
        // colour has hue 0.1 and saturation 0.5.
        Controller.ChangeImmunity(-20);
        Play("wait 0.1");
        Assert.Equal("Иммунитет: 30 %", TextOf("Immunity"));
        Assert.Equal(Color.HSVToRGB(0.1f, 0.5f, 1f).ToString(), Controller.peopleSpr.color.ToString());
    }

    [Fact]
    public void AnOpenAbilityPaysAndSendsAVirusElseAMessageShowsAndFades()
    {
        StartGame();
        // Starting from 6 coins, one click leaves about 1, so Ability01 costs 5, as its hover text
        // says.
        Controller.ChangeCoin(6);
        Play("click Ability01");
        Assert.Equal(1f, Controller.coin, 1);
        Assert.NotNull(Find("Virus01(Clone)"));
        // After three seconds the virus clone is gone and immunity is 0.1 below its starting 50.
        Play("wait 3");
        Assert.Null(Find("Virus01(Clone)"));
        Assert.Equal(49.9f, Controller.immunity, 3);

        // With about 1 coin left the click is refused; Ability02 is refused because it is not yet
        // researched.
        Play("click Ability01");
        Assert.Equal("Недостаточно игдкойнов!!!", TextOf("Message"));
        Play("click Ability02");
        Assert.Equal("Еще не изучено!!!", TextOf("Message"));
        Play("wait 3");
        // An alpha below 0.2 after three seconds shows that the message has faded.
        Assert.True(Find("Message").GetComponent<Text>().color.a < 0.2f);
    }

    [Fact]
    public void ResearchOpensUpgradesAndGoesBack()
    {
        StartGame();
        Controller.ChangeCoin(100);
        Play("click Development");
        Assert.Null(Find("HotBar"));
        // Clicking Ability01 on the research screen upgrades it to 0.15 and raises its next
        // upgrade cost above 7.
        Play("click Ability01");
        Assert.Equal(0.15f, Controller.impactAbility["Ability01"], 3);
        Assert.Equal(Controller.costUpAbility["Ability01"].ToString(), TextOf("UpCost01"));
        Assert.True(Controller.costUpAbility["Ability01"] > 7);
        Play("click Cancel");
        Assert.NotNull(Find("HotBar"));
        Assert.Null(Find("Research"));
    }

    [Fact]
    public void HoveringAButtonDescribesItAndLeavingHidesIt()
    {
        StartGame();
        Play("hover Ability01");
        Text description = Controller.textDescription;
        Assert.True(description.enabled);
        Assert.Contains("Вирус 1-го порядка", description.text);
        Assert.Contains("5 игдкоинс", description.text);
        // Leaving is triggered by sending OnMouseExit straight to the button.
        Find("Ability01").SendMessage("OnMouseExit");
        Assert.False(description.enabled);
    }

    [Fact]
    public void ScanOnceLearntShowsTheOpponentsLevels()
    {
        StartGame();
        Assert.Null(Find("ScanCivic"));
        Controller.ChangeCoin(100);
        Play("click Development", "click Scan", "click Cancel");
        Assert.StartsWith("1. 0.1\n2. 1\n3. 10\n4. False", TextOf("ScanCivic"));
        Assert.StartsWith("1. 0.1", TextOf("ScanCovid"));
    }

    [Fact]
    public void TheOpponentUpgradesOnTimersAndSendsPills()
    {
        StartGame(true);
        Play("wait 0.1");
        Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("Pill"));
        Play("wait 7");
        Assert.True(Controller.immunity > 50f);
        Play("wait 11");
        Assert.Equal(0.15f, Controller.aiImpactAbility["Ability01"], 3);

        // Subtracting immunity minus 5 sets immunity to exactly 5, e.g. 60 becomes 5.
        Controller.ChangeImmunity(-Controller.immunity + 5);
        Play("wait 0.1");
        Assert.NotNull(Find("Pill06(Clone)"));
        Play("wait 3");
        Assert.True(Controller.immunity > 90f);
    }

    [Fact]
    public void AtAnEdgeOfImmunityTheWinnerShowsAfterFiveSecondsAndEscapeGoesToTheMenu()
    {
        Start("Menu");
        GameObject music = Find("MusicPlayer(Clone)");
        Play("click ButtonStart");
        // Disabling CivicAI keeps the opponent from changing immunity, so the drop of 100 is not
        // offset.
        Find("CivicAI").GetComponent<CivicAI>().enabled = false;
        Controller.ChangeImmunity(-100);
        Play("wait 0.1");
        WinnerTimer timer = Find("WinnerTimer").GetComponent<WinnerTimer>();
        Assert.Equal("covid", timer.winner);
        Play("wait 5.5");
        Assert.Equal("CovidWins", timer.selfSpr.sprite.name);
        Assert.Null(Find("People"));

        Play("wait 1", "press Escape", "wait 0.1");
        Assert.Equal("Menu", Scene);
        // Unity's bool conversion is false for a destroyed object: the first player is gone, yet
        // the new menu has one.
        Assert.False(music);
        Assert.Equal(1, MusicPlayers);
    }

    [Fact]
    public void TheShadowFadesOutAndTheVirusSwaysWithinItsBounds()
    {
        StartGame();
        Image shadow = Find("Shadow").GetComponent<Image>();
        Play("wait 0.5");
        // Half a second in, the shadow is about half faded, and it is removed by 1.1 seconds.
        Assert.InRange(shadow.color.a, 0.4f, 0.6f);
        Play("wait 0.6");
        Assert.Null(Find("Shadow"));

        Transform covid = Find("Covid").transform;
        float angle = covid.eulerAngles.z;
        // Forty quarter-second steps cover ten seconds, and every step must stay within the
        // bounds.
        for (int i = 0; i < 40; i++)
        {
            Play("wait 0.25");
            Assert.InRange(covid.position.x, -5.27f, -4.73f);
            Assert.InRange(covid.localScale.x, 0.89f, 1.11f);
            Assert.InRange(covid.eulerAngles.z, 0f, 165.2f);
        }
        // A changed angle shows that the virus actually rotates.
        Assert.NotEqual(angle, covid.eulerAngles.z);
    }
}
