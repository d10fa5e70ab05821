/*
 * Holds the match state that the other components read and write: immunity kept between 0 and 100,
 * a fractional coin balance, string-keyed tables of ability names, descriptions, prices, impact
 * values and growth factors, and matching tables for the AI side. Awake draws the starting values
 * and maps ability keys to the research panel's price labels. Each frame, Update advances the
 * clock, adds coinGain per second to the coins, hands a winner to WinnerTimer once immunity
 * reaches either bound, and tints the crowd sprite. OnGUI redraws the timer and both scan
 * readouts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Controller : MonoBehaviour
{

    /* Общие параметры */
    public float time = 0f;
    /// <summary>
    /// ChangeImmunity keeps this within 0..100, and reaching 0 or 100 ends the match in Update.
    /// Some callers write it directly and then call ChangeImmunity(0) to clamp it and redraw the
    /// label.
    /// </summary>
    public float immunity = 0; // Показатель иммунитета 
    public float coin; // Монеты
    /// <summary>
    /// Copied from impactAbility["Income"] in Awake. Update multiplies it by frame time, so a value
    /// of 1 means one coin per second.
    /// </summary>
    public float coinGain; // Прирост монет в секунду

    /// <summary>
    /// Percent by which virus-side immunity changes are cut. GiveImpact02 multiplies them by (100 -
    /// virusImpact) / 100, so a value of 100 cancels them. Ability03 and Ability05 pills set it,
    /// and GiveImpact05 on a pill resets it to 0.
    /// </summary>
    public float virusImpact;
    /// <summary>
    /// The same percentage cut for medication effects. Ability01 pills and pill-driven GiveImpact02
    /// scale by (100 - medImpact) / 100. Ability04 pills and a virus-side GiveImpact05 reset it to
    /// 0.
    /// </summary>
    public float medImpact;

    public GameObject hotbar;
    public GameObject research;

    public Text textDescription;
    public Image imageDescription;
    public Text textTimer;
    public Text textImmunity;
    public Text textCoin;
    public Text textMessage;
    public Image imageMessage;

    public Sprite spriteOn;
    public Sprite spriteScan;
    public Sprite spriteOff;

    public WinnerTimer winnerTimer;
    /// <summary>
    /// Recoloured every frame in Update from the current immunity.
    /// </summary>
    public SpriteRenderer peopleSpr;
    public DrawAbilityDescription drawDescription;

    public Text scanCivic;
    public Text scanCovid;

    /// <summary>
    /// Hotbar titles, looked up in DrawInfo by the button object's name.
    /// </summary>
    public Dictionary<string, string> nameOfAbilities = new Dictionary<string, string>()
    {
        { "Ability01", "Вирус 1-го порядка" },
        { "Ability02", "Вирус 2-го порядка" },
        { "Ability03", "Вирус 3-го порядка" },
        { "Ability04", "Вирус 4-го порядка" },
        { "Ability05", "Вирус 5-го порядка" },
        { "Ability06", "Вирус 6-го порядка" },
        { "Scan", "Сканирование" },
        { "Development", "Развитие" },
    };

    /// <summary>
    /// DrawInfo formats these with {0} as the ability's own impactAbility value and {1} as
    /// Ability01's. With the starting values, Ability02 reads 0.1% for 1 sec.
    /// </summary>
    public Dictionary<string, string> descriptionOfAbilities = new Dictionary<string, string>()
    {
        { "Ability01", "Посылает вирус слабого воздействия (минус <color=#75FF33>{0} %</color> иммунитета)" },
        { "Ability02", "Посылает <color=#FFAC00>вирус 1-порядка</color> уменьшающий иммунитет на <color=#75FF33>{1}% в течении {0} сек.</color>" },
        { "Ability03", "Посылает вирус понижающий воздействие медикаментов (уменьшение на <color=#75FF33>{0} %</color> воздействия)" },
        { "Ability04", "Посылает вирус отключающий негативные эффекты медикаментов" },
        { "Ability05", "Посылает вирус отключающий воздействие медикаментов (длительность <color=#75FF33>{0} сек.</color>)" },
        { "Ability06", "Посылает вирус инвертирующий иммунитет людей" },
        { "Scan", "Провести сканирование текущей прокачки оппонента" },
        { "Development", "Улучшение текущих способностей" }
    };

    /// <summary>
    /// Current player-side strength of each ability, keyed like the button names. The units differ
    /// by key, as the description strings show (percent, seconds, or coins per second for Income).
    /// DrawInfo previews an upgrade as this value times qImpact.
    /// </summary>
    public Dictionary<string, float> impactAbility = new Dictionary<string, float>()
    {
        { "Ability01", 0.1f}, // Воздействие снижение иммунитета аби 1
        { "Ability02", 1f}, // Воздействие снижение иммунитета аби 2
        { "Ability03", 10f}, // Воздействие снижение эффективности лекарств аби 3
        { "Ability04", 0f}, // Воздействие отключения негативного эффекта аби 4
        { "Ability05", 3f}, // Воздействие отключения действия лекарств аби 5
        { "Ability06", 0f}, // Воздействие инвертирования иммунитета аби 6
        { "Scan", 0f},
        { "Development", 0f},
        { "Income", 1f}, // Прирост монет
        { "Cancel", 0f}
    };
    /// <summary>
    /// Research panel titles, including Cancel, which DrawInfo shows without a price line.
    /// </summary>
    public Dictionary<string, string> nameOfUpAbilities = new Dictionary<string, string>()
    {
        { "Cancel", "Закрыть" },
        { "Ability01", "Улучшение вируса 1-го порядка" },
        { "Ability02", "Улучшение вируса 2-го порядка" },
        { "Ability03", "Улучшение вируса 3-го порядка" },
        { "Ability04", "Улучшение вируса 4-го порядка" },
        { "Ability05", "Улучшение вируса 5-го порядка" },
        { "Ability06", "Улучшение вируса 6-го порядка" },
        { "Scan", "Открытие сканирования" },
        { "Income", "Улучшение экономического положения" },
    };

    /// <summary>
    /// DrawInfo fills {0} with the upgraded value, which is impactAbility times qImpact rounded to
    /// two decimals. For example, Income 1 × 1.7 is shown as 1.7 per second.
    /// </summary>
    public Dictionary<string, string> descriptionOfUpAbilities = new Dictionary<string, string>()
    {
        { "Ability01", "Повышает воздействие вируса до <color=#75FF33>{0} %</color>" },
        { "Ability02", "Повышает время действия вируса до <color=#75FF33>{0}  сек.</color> " },
        { "Ability03", "Повышает эффективность понижения воздействия медикаментов до <color=#75FF33>{0} %</color>" },
        { "Ability04", "Позволяет использовать вирус <color=#FFAC00>отключающий негативные эффекты</color> медикаментов" },
        { "Ability05", "Повышает время воздействия негативного эффекта вируса до <color=#75FF33>{0} сек.</color>" },
        { "Ability06", "Позволяет использовать вирус меняющий ход игры" },
        { "Scan", "Позволяет использовать <color=#FFAC00>СКАНИРОВАНИЕ</color>" },
        { "Income", "Повышает приток игдкоинов до <color=#FFAC00>{0} в сек.</color>" },
        { "Cancel", "***вернуться обратно***" }
    };

    /// <summary>
    /// Price to cast from the hotbar. The hotbar's DrawAbilityDescription rounds these to integers
    /// at startup and shows them in its labels.
    /// </summary>
    public Dictionary<string, float> costAbilities = new Dictionary<string, float>()
    {
        { "Ability01", 5 },
        { "Ability02", 15 },
        { "Ability03", 22 },
        { "Ability04", 29 },
        { "Ability05", 44 },
        { "Ability06", 1800 },
        { "Scan", 28 },
        { "Development", 0 },
        { "Income", 0 },
    };

    /// <summary>
    /// Price of the next upgrade per key. The research panel rounds and displays these, and
    /// refTextBox points at the label for each key.
    /// </summary>
    public Dictionary<string, float> costUpAbility = new Dictionary<string, float>()
    {
        { "Ability01", 7 },
        { "Ability02", 21 },
        { "Ability03", 30 },
        { "Ability04", 40 },
        { "Ability05", 60 },
        { "Ability06", 2000 },
        { "Scan", 28 },
        { "Income", 10 },
        { "Cancel", 0 }
    };

    /// <summary>
    /// Per-upgrade multiplier for impactAbility: Ability01's 0.1 × 1.5 previews as 0.15. A factor
    /// of 1 leaves the previewed value unchanged.
    /// </summary>
    public Dictionary<string, float> qImpact = new Dictionary<string, float>()
    {
        { "Ability01", 1.5f },
        { "Ability02", 1.3f },
        { "Ability03", 1.25f },
        { "Ability04", 1f },
        { "Ability05", 1.5f },
        { "Ability06", 1.5f },
        { "Scan", 1f },
        { "Income", 1.7f },
        { "Cancel", 0f }
    };

    public Dictionary<string, float> qCost = new Dictionary<string, float>()
    {
        { "Ability01", 1.5f },
        { "Ability02", 1.5f },
        { "Ability03", 1.5f },
        { "Ability04", 1.5f },
        { "Ability05", 1.5f },
        { "Ability06", 1.8f },
        { "Scan", 1.6f },
        { "Income", 1f },
        { "Cancel", 0f }
    };

    public Dictionary<string, float> qCostUp = new Dictionary<string, float>()
    {
        { "Ability01", 1.5f },
        { "Ability02", 1.5f },
        { "Ability03", 1.5f },
        { "Ability04", 1.5f },
        { "Ability05", 1.5f },
        { "Ability06", 1.8f },
        { "Scan", 1.6f },
        { "Income", 1.8f },
        { "Cancel", 0f }
    };

    /// <summary>
    /// Unlock state, held as the strings "open" or "close". Keys prefixed with Up are separate
    /// entries from the cast buttons' entries. OnGUI prints the raw string for Ability04 and
    /// Ability06 in the player scan.
    /// </summary>
    public Dictionary<string, string> abilityStatus = new Dictionary<string, string>()
    {
        { "Ability01", "open" },
        { "Ability02", "close" },
        { "Ability03", "close" },
        { "Ability04", "close" },
        { "UpAbility04", "open" },
        { "Ability05", "close" },
        { "UpAbility05", "open" },
        { "Ability06", "close" },
        { "UpAbility06", "open" },
        { "Scan", "close" },
        { "UpScan", "open" },
        { "Income", "open" },
        { "Development", "open" },
        { "Cancel", "open" }
    };

    /// <summary>
    /// Shown for a hotbar button whose SetVarToDrawDescription status is false. Entries exist only
    /// for the abilities that start closed.
    /// </summary>
    public Dictionary<string, string> descriptionCloseAbility = new Dictionary<string, string>()
    {
        { "Ability02", "<color=#75FF33>Вирус 2-го порядка</color>\n<color=#FF0000>Для использования изучите его</color>" },
        { "Ability03", "<color=#75FF33>Вирус 3-го порядка</color>\n<color=#FF0000>Для использования изучите его</color>" },
        { "Ability04", "<color=#75FF33>Вирус 4-го порядка</color>\n<color=#FF0000>Для использования изучите его</color>" },
        { "Ability05", "<color=#75FF33>Вирус 5-го порядка</color>\n<color=#FF0000>Для использования изучите его</color>" },
        { "Ability06", "<color=#75FF33>Вирус 6-го порядка</color>\n<color=#FF0000>Для использования изучите его</color>" },
        { "Scan", "<color=#75FF33>Cканирование</color>\n<color=#FF0000>Для использования изучите его</color>" },
    };

    /// <summary>
    /// Unlock text shown on the research panel while the matching hotbar button is closed. It is
    /// formatted with the same {0} and {1} values as the cast descriptions.
    /// </summary>
    public Dictionary<string, string> descriptionCloseUpAbility = new Dictionary<string, string>()
    {
        { "Ability02", "<color=#75FF33>Открытие вируса 2-го порядка</color>\nПозволяет посылать вирус 1-го порядка уменьшающий иммунитет на <color=#75FF33>{1}% в течении {0} сек.</color>" },
        { "Ability03", "<color=#75FF33>Открытие вируса 3-го порядка</color>\nПозволяет посылать вирус понижающий воздействие медикаментов\n(уменьшение на <color=#75FF33>{0} %</color> воздействия)" },
        { "Ability04", "<color=#75FF33>Открытие вируса 4-го порядка</color>\nПозволяет посылать вирус <color=#FFAC00>отключающий негативные эффекты</color> медикаментов" },
        { "Ability05", "<color=#75FF33>Открытие вируса 5-го порядка</color>\nПозволяет посылать вирус отключающий воздействие\nмедикаментов (длительность <color=#75FF33>{0} сек.</color>)" },
        { "Ability06", "<color=#75FF33>Открытие вируса 6-го порядка</color>\nПозволяет посылать вирус инвертирующий иммунитет людей" },
        { "Scan", "<color=#75FF33>Открытие сканирования</color>\nПозволяет провести сканирование текущей прокачки оппонента" }
    };

    /// <summary>
    /// AI-side price, impact and unlock tables, held apart from the player tables. OnGUI shows
    /// aiImpactAbility and aiStatusAbility in the scanCivic readout.
    /// </summary>
    public Dictionary<string, float> aiCostAbility = new Dictionary<string, float>()
    {
        { "Ability01", 5 },
        { "Ability02", 15 },
        { "Ability03", 22 },
        { "Ability04", 29 },
        { "Ability05", 44 },
        { "Ability06", 1800 },
        { "Scan", 28 },
        { "Income", 0 },
    };

    public Dictionary<string, float> aiCostUpAbility = new Dictionary<string, float>()
    {
        { "Ability01", 7 },
        { "Ability02", 21 },
        { "Ability03", 30 },
        { "Ability04", 40 },
        { "Ability05", 60 },
        { "Ability06", 2000 },
        { "Scan", 28 },
        { "Income", 10 },
        { "Cancel", 0 }
    };

    public Dictionary<string, float> aiImpactAbility = new Dictionary<string, float>()
    {
        { "Ability01", 0.1f},
        { "Ability02", 1f},
        { "Ability03", 10f},
        { "Ability04", 0f},
        { "Ability05", 3f},
        { "Ability06", 0f},
        { "Income", 1f},
    };

    public Dictionary<string, bool> aiStatusAbility = new Dictionary<string, bool>()
    {
        { "Ability01", true },
        { "Ability02", false },
        { "Ability03", false },
        { "Ability04", false },
        { "Ability05", false },
        { "Ability06", false },
        { "Scan", false },
        { "Income", true },
    };

    public Dictionary<string, bool> aiStatusUpAbility = new Dictionary<string, bool>()
    {
        { "Ability01", true },
        { "Ability02", true },
        { "Ability03", true },
        { "Ability04", true },
        { "Ability05", true },
        { "Ability06", true },
        { "Scan", true },
        { "Income", true },
    };

    /// <summary>
    /// Maps ability keys to the research panel's price labels and is filled once in Awake. Scan
    /// maps to textCost07 and Income to textCost08.
    /// </summary>
    public  Dictionary<string, Text> refTextBox = new Dictionary<string, Text>();

    
    /// <summary>
    /// Live Ability02 objects. An Ability04 pill destroys every entry in virus02Objects, and
    /// PillMoving adds its Ability02 pills to pill02Objects in Start.
    /// </summary>
    public List<GameObject> virus02Objects = new List<GameObject>();
    public List<GameObject> pill02Objects = new List<GameObject>();

    /// <summary>
    /// ChangeImmunity(0) only clamps and draws the starting value. The research panel is
    /// deactivated before its component is read; GetComponent still finds components on inactive
    /// objects. Add throws on a duplicate key, so this mapping must be built only once.
    /// </summary>
    private void Awake()
    {
        /* При старте */
        ChangeImmunity(0);
        textCoin.text = coin.ToString();
        coinGain = impactAbility["Income"];
        DrawMessage("");

        hotbar.SetActive(true);
        research.SetActive(false);
        drawDescription = research.GetComponent<DrawAbilityDescription>();

        refTextBox.Add("Ability01", drawDescription.textCost01);
        refTextBox.Add("Ability02", drawDescription.textCost02);
        refTextBox.Add("Ability03", drawDescription.textCost03);
        refTextBox.Add("Ability04", drawDescription.textCost04);
        refTextBox.Add("Ability05", drawDescription.textCost05);
        refTextBox.Add("Ability06", drawDescription.textCost06);
        refTextBox.Add("Scan", drawDescription.textCost07);
        refTextBox.Add("Income", drawDescription.textCost08);
    }

    /// <summary>
    /// Adds the change, clamps to 0..100 and redraws. For example, 99.5 + 1 gives 100.5, which is
    /// stored as 100. Passing 0 only clamps and refreshes the label.
    /// </summary>
    public void ChangeImmunity(float immunityChange)
    {
        immunity += immunityChange;
        if(immunity <= 0)
        {
            immunity = 0;
        }
        if(immunity >= 100)
        {
            immunity = 100;
        }
        // Formatting with f2 and parsing back rounds the value to two decimals and drops trailing
        // zeros: 37.456 shows as 37.46, and 50 shows as 50 rather than 50.00.
        textImmunity.text = "Иммунитет: " + float.Parse(immunity.ToString("f2")) + " %";
    }

    /// <summary>
    /// Coins stay fractional because Update adds coinGain × deltaTime every frame. The label
    /// truncates, so 4.97 shows as 4. Negative amounts are subtracted the same way.
    /// </summary>
    public void ChangeCoin(float _coin)
    {
        coin += _coin;
        textCoin.text = ((int)coin).ToString();
    }

    /// <summary>
    /// Stores a rounded value into the given table and optionally shows it. With intengering,
    /// Mathf.Round sends halves to the even integer, so 7 × 1.5 = 10.5 becomes 10. Otherwise the
    /// value keeps two decimals, so 1.2345 becomes 1.23.
    /// </summary>
    public void ChangeValues(Dictionary<string, float> dic, string keyDic, float value,
                                        Text text = null, bool intengering = false)
    {
        if(intengering)
            dic[keyDic] = (int)Mathf.Round(value);
        else
            dic[keyDic] = float.Parse(value.ToString("f2"));
        if (text != null)
            text.text = dic[keyDic].ToString();
    }

    /// <summary>
    /// Applies the same rounding as the table overload but returns the result instead of storing
    /// it.
    /// </summary>
    public float ChangeValues(float value, bool intengering = false)
    {
        if (intengering)
            value = (int)Mathf.Round(value);
        else
            value = float.Parse(value.ToString("f2"));
        return value;
    }

    /// <summary>
    /// The *= changes only the local parameter, so callers must keep the return value. For example,
    /// 5 with q 1.5 returns 7.5.
    /// </summary>
    public float Progression(float value, float q = 1f)
    {
        return value *= q;
    }

    /// <summary>
    /// An empty string hides the banner. Any other text shows it with opaque white text on a fixed
    /// backing colour at 0.75 alpha. It also writes matching starting alphas into the AlphaMessage
    /// component on the image.
    /// </summary>
    public void DrawMessage(string msg)
    {
        if(msg == "")
        {
            textMessage.enabled = false;
            imageMessage.enabled = false;
            return;
        }
        textMessage.color = new Color(1f, 1f, 1f, 1f);
        imageMessage.color = new Color(0.726f, 0.209f, 0.209f, 1.0f * 75f/100);

        textMessage.enabled = true;
        imageMessage.enabled = true;

        textMessage.text = msg;

        imageMessage.GetComponent<AlphaMessage>().alpha = 1.0f * 100; // Значение альфачастоты
        imageMessage.GetComponent<AlphaMessage>().textMessageAlpha = 1f;
        imageMessage.GetComponent<AlphaMessage>().imageMessageAlpha = 1.0f * 75/100;
    }

    /// <summary>
    /// Each winner check is guarded by winnerTimer.status, so only the first bound reached sets a
    /// winner. Zero immunity names "covid" and full immunity names "civic".
    /// </summary>
    void Update()
    {
        time += Time.deltaTime; // Счетчик с момента старта сцены
        ChangeCoin(coinGain * Time.deltaTime);
        if (immunity <= 0 && !winnerTimer.status)
        {
            winnerTimer.status = true;
            winnerTimer.gameObject.SetActive(true);
            winnerTimer.winner = "covid";
        }
        
        if(immunity >= 100 && !winnerTimer.status)
        {
            winnerTimer.status = true;
            winnerTimer.gameObject.SetActive(true);
            winnerTimer.winner = "civic";
        }

        // Hue is immunity / 300, so 0 gives red, 50 gives hue 1/6 (yellow) and 100 gives 1/3
        // (green).
        peopleSpr.color = Color.HSVToRGB(immunity / 300f, 0.5f, 1f);
        
    }

    private void OnGUI()
    {
        // time is cast to int before dividing: 125.7 seconds gives 125 / 60 = 2 and 125 % 60 = 5,
        // shown as 02:05.
        textTimer.text = ((int)time / 60).ToString("d2") + ":" +
            ((int)time % 60).ToString("d2");
        scanCivic.text = "1. " + aiImpactAbility["Ability01"] + 
                        "\n2. " + aiImpactAbility["Ability02"] + 
                        "\n3. " + aiImpactAbility["Ability03"] + 
                        "\n4. " + aiStatusAbility["Ability04"].ToString() + 
                        "\n5. " + aiImpactAbility["Ability05"] + 
                        "\n6. " + aiStatusAbility["Ability06"].ToString();
        scanCovid.text = "1. " + impactAbility["Ability01"] + 
                        "\n2. " + impactAbility["Ability02"] + 
                        "\n3. " + impactAbility["Ability03"] + 
                        "\n4. " + abilityStatus["Ability04"] +
                        "\n5. " + impactAbility["Ability05"] +
                        "\n6. " + abilityStatus["Ability06"];
    }

    /// <summary>
    /// Only an object named Scan gets the scan sprite when active. The info object is shown or
    /// hidden to match.
    /// </summary>
    public void SetActiveButton(GameObject button, GameObject info, bool active)
    {
        if (!active)
            button.GetComponent<Image>().sprite = spriteOff;
        else if(button.name == "Scan")
            button.GetComponent<Image>().sprite = spriteScan;
        else
            button.GetComponent<Image>().sprite = spriteOn;
        info.SetActive(active);
    }
}
