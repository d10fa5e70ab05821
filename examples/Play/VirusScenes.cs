// The host's part of Unity's scene loading (a stand-in, not Unity): the virus game's scenes
// Menu and Game, built in code.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void BuildVirusMenu()
    {
        GameObject music = Engine.Prefab("MusicPlayer");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicPlayer>();
        Add<MainMenuButton>(Shape("ButtonStart", null, 0f, 1f), "player", music);
        Add<MainMenuButton>(Shape("ButtonExit", null, 0f, -1f), "player", music);
    }

    static void BuildVirusGame()
    {
        // Controller first: the others look it up in their Awake.
        Controller controller = Make("Controller").AddComponent<Controller>();
        GameObject canvas = Make("Canvas");
        GameObject people = Shape("People");
        Circle(people, 0.8f, false);
        Shape("Covid", null, -5f, 0f).AddComponent<AnimCovid>();
        Shape("Civic", null, 5f, 0f);

        GameObject hotbar = Make("HotBar", canvas);
        GameObject research = Make("Research", canvas);
        DrawAbilityDescription hotDraw = Add<DrawAbilityDescription>(hotbar, "controller", controller);
        DrawAbilityDescription upDraw = Add<DrawAbilityDescription>(research, "controller", controller);
        string[] names = { "Ability01", "Ability02", "Ability03", "Ability04", "Ability05", "Ability06", "Scan" };
        for (int i = 0; i < names.Length; i++)
        {
            string cost = "textCost0" + (i + 1);
            GameObject hot = Make(names[i], hotbar);
            GameObject up = Make(names[i], research);
            hot.AddComponent<Image>();
            up.AddComponent<Image>();
            // Scan's hot bar info is the scan panel: it shows the opponent's levels beside the player's.
            GameObject hotInfo = names[i] == "Scan" ? ScanPanel(hot, controller) : hot;
            Text hotCost = Label("HotCost0" + (i + 1), hotInfo);
            Text upCost = Label("UpCost0" + (i + 1), up);
            Set(hotDraw, cost, hotCost);
            Set(upDraw, cost, upCost);
            hotInfo = names[i] == "Scan" ? hotInfo : hotCost.gameObject;
            GameObject upInfo = upCost.gameObject;
            Add<SetVarToDrawDescription>(hot, "obj", i < 6 ? Virus("Virus0" + (i + 1)) : null, "selfButton", hot, "sameButton", up,
                "infoSelf", hotInfo, "infoSame", upInfo, "status", i == 0);
            Add<SetVarToDrawDescription>(up, "selfButton", up, "sameButton", hot, "infoSelf", upInfo, "infoSame", hotInfo, "status", true);
        }
        upDraw.textCost08 = Label("UpCost08", OwnButton("Income", research));
        OwnButton("Development", hotbar);
        OwnButton("Cancel", research);

        Text message = Label("Message", canvas);
        Image messageImage = Add<Image>(Make("MessageImage", canvas));
        Add<AlphaMessage>(messageImage.gameObject, "textMessage", message, "imageMessage", messageImage);
        GameObject winner = Make("WinnerTimer", canvas);
        WinnerTimer timer = Add<WinnerTimer>(winner, "timeRemaining", 5f, "selfSpr", winner.AddComponent<Image>(),
            "bgSpr", Add<Image>(Make("WinnerBackground", winner)), "textTimer", Label("WinnerTime", winner),
            "textESC", Label("WinnerEsc", winner, "Esc - в меню"), "spr05", Blank("5"), "spr04", Blank("4"), "spr03", Blank("3"),
            "spr02", Blank("2"), "spr01", Blank("1"), "sprCivic", Blank("CivicWins"), "sprCovid", Blank("CovidWins"), "people", people);
        Set(controller, "immunity", 50f, "hotbar", hotbar, "research", research,
            "textDescription", Label("Description", canvas), "imageDescription", Add<Image>(Make("DescriptionImage", canvas)),
            "textTimer", Label("Timer", canvas), "textImmunity", Label("Immunity", canvas), "textCoin", Label("Coins", canvas),
            "textMessage", message, "imageMessage", messageImage, "spriteOn", Blank("On"), "spriteScan", Blank("ScanOn"),
            "spriteOff", Blank("Off"), "winnerTimer", timer, "peopleSpr", people.GetComponent<SpriteRenderer>());

        GameObject shadow = Make("Shadow", canvas);
        Add<ShadowAlpha>(shadow, "self", shadow.AddComponent<Image>());
        GameObject[] pills = new GameObject[6];
        for (int i = 0; i < pills.Length; i++)
        {
            pills[i] = Mover("Pill0" + (i + 1), PillLayer);
            pills[i].AddComponent<PillMoving>();
        }
        Add<CivicAI>(Make("CivicAI"), "boost", 1f, "pillObj", pills, "chanceUpgrade", new[] { 1f }, "chanceImpact", new[] { 1f });
    }

    static GameObject ScanPanel(GameObject scan, Controller controller)
    {
        GameObject panel = Make("ScanPanel", scan);
        controller.scanCivic = Label("ScanCivic", panel);
        controller.scanCovid = Label("ScanCovid", panel);
        return panel;
    }

    // Development, Income and Cancel have no twin on the other panel: each is its own.
    static GameObject OwnButton(string name, GameObject panel)
    {
        GameObject button = Make(name, panel);
        button.AddComponent<Image>();
        Add<SetVarToDrawDescription>(button, "selfButton", button, "sameButton", button, "infoSelf", button, "infoSame", button, "status", true);
        return button;
    }

    static GameObject Virus(string name)
    {
        GameObject virus = Mover(name, VirusLayer);
        virus.AddComponent<VirusMoving>();
        return virus;
    }

    static GameObject Mover(string name, int layer)
    {
        GameObject mover = Engine.Prefab(name);
        mover.layer = layer;
        Add<SpriteRenderer>(mover, "sprite", Blank(name));
        Circle(mover, 0.3f, false);
        mover.AddComponent<Rigidbody2D>();
        return mover;
    }
}
