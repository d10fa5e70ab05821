/*
 * Runs a computer opponent. Each frame it adds the Controller's income to aiCoin and counts down
 * the per-slot timers in time. When a timer runs out it either spawns a pill prefab at the Civic
 * object or upgrades an ability in the Controller's dictionaries, then restarts that timer.
 * Upgrade intervals come from upgrade costs. Pill intervals are random within timeMax, which
 * Update resets every frame from the Controller's immunity. An object named "Controller" must
 * exist before Awake.
 */
using UnityEngine;

public class CivicAI : MonoBehaviour {

    public float boost;
    public float aiCoin;
    public bool _, __;

    public float waitingTime;
    /// <summary>
    /// Slots 0 to 3 and slot 5 time ability upgrades, and slots 7 to 12 time pills for Ability01 to
    /// Ability06.
    /// </summary>
    public float[] time = new float[13];
    public float timeImpact;
    public float timeUpgrade;
    public float timeFantom;

    public int Trigger;
    GameObject pill;
    public GameObject[] pillObj;
    // Timers 7-12 start with Update's values for immunity up to 50, where the game starts, so Awake's pill timers are not zero.
    [HideInInspector]
    public float[] timeMax = { 0, 0, 0, 0, 0, 0, 0, 4, 6, 20, 30, 30, 40 };
    Controller controller;
    float chance;
    public float[] chanceUpgrade;
    public float[] chanceImpact;
    public float gain;
    
    void Awake()
    {
        controller = GameObject.Find("Controller").GetComponent<Controller>();

        // gain is read only once, here. Later Income upgrades change the Controller's value but
        // not gain, so every upgrade interval divides by the starting income.
        gain = controller.aiImpactAbility["Income"];
        // With an upgrade cost of 10 and an income of 5, the first Income upgrade comes after 2.5
        // * 10 / 5 = 5 seconds.
        time[0] = 2.5f * controller.aiCostUpAbility["Income"] / gain;
        time[1] = 2.5f * controller.aiCostUpAbility["Ability01"] / gain;
        time[2] = 2.5f * controller.aiCostUpAbility["Ability02"] / gain;
        time[3] = 2.5f * controller.aiCostUpAbility["Ability03"] / gain;
        time[4] = Random.Range(timeMax[4] / 2, timeMax[4]);
        time[5] = 2.5f * controller.aiCostUpAbility["Ability05"] / gain;
        time[6] = Random.Range(timeMax[6] / 2, timeMax[6]);
        time[7] = Random.Range(timeMax[7] / 2, timeMax[7]);
        time[8] = Random.Range(timeMax[8] / 2, timeMax[8]);
        // The longer pill timers start between timeMax/1.15 and timeMax, for example about 17.4 to
        // 20 seconds for Ability03. Slots 7 and 8 instead start between half of timeMax and all of
        // it.
        time[9] = Random.Range(timeMax[9] / 1.15f, timeMax[9]);
        time[10] = Random.Range(timeMax[10] / 1.15f, timeMax[10]);
        time[11] = Random.Range(timeMax[11] / 1.15f, timeMax[11]);
        time[12] = 0;
    }

	void Waiting(float time)
    {
        waitingTime = time;
    }

    /// <summary>
    /// Marks the ability as upgraded and active. It then multiplies its impact, cost and upgrade
    /// cost by the Controller's q factors and writes each result back through ChangeValues.
    /// </summary>
    void AbilityUpgrade(string ability, bool status = true)
    {
        controller.aiStatusUpAbility[ability] = status;
        controller.aiStatusAbility[ability] = true;
        if (ability == "Income") {
            // Income alone passes an extra true argument and also cuts chanceUpgrade[0] by 10
            // percent on each upgrade, from 1 to 0.9 to 0.81.
            controller.ChangeValues(controller.aiImpactAbility, ability, controller.aiImpactAbility[ability] * controller.qImpact[ability], null, true);
            chanceUpgrade[0] = chanceUpgrade[0] * 0.9f;
        } else {controller.ChangeValues(controller.aiImpactAbility, ability, controller.aiImpactAbility[ability] * controller.qImpact[ability]);}
        // Ability02's new cost is based on Ability01's current cost rather than on its own.
        if (ability == "Ability02") { controller.ChangeValues(controller.aiCostAbility, ability, controller.aiCostAbility["Ability01"] * controller.qCost[ability]); } else { controller.ChangeValues(controller.aiCostAbility, ability, controller.aiCostAbility[ability] * controller.qCost[ability]); }
        controller.ChangeValues(controller.aiCostUpAbility, ability, controller.aiCostUpAbility[ability] * controller.qCostUp[ability]);
    }

    /// <summary>
    /// Flags the ability in the Controller and spawns the matching pillObj prefab at the Civic
    /// object's position. Ability01 maps to index 0 through Ability06 to index 5. It then sets the
    /// PillMoving values the pill will carry.
    /// </summary>
    void CreatePill(string ability, bool status = true)
    {
        controller.aiStatusAbility[ability] = status;
        controller.aiStatusUpAbility[ability] = true;

        switch (ability) {
            case "Ability01":
                pill = Instantiate(pillObj[0], GameObject.Find("Civic").transform.position, Quaternion.identity);
                break;
            case "Ability02":
                pill = Instantiate(pillObj[1], GameObject.Find("Civic").transform.position, Quaternion.identity);
                break;
            case "Ability03":
                pill = Instantiate(pillObj[2], GameObject.Find("Civic").transform.position, Quaternion.identity);
                break;
            case "Ability04":
                pill = Instantiate(pillObj[3], GameObject.Find("Civic").transform.position, Quaternion.identity);
                break;
            case "Ability05":
                pill = Instantiate(pillObj[4], GameObject.Find("Civic").transform.position, Quaternion.identity);
                break;
            case "Ability06":
                pill = Instantiate(pillObj[5], GameObject.Find("Civic").transform.position, Quaternion.identity);
                break;
        }
        pill.GetComponent<PillMoving>().ability = ability;
        // Ability02 pills carry Ability01's impact, and their own impact value becomes the
        // PillMoving time.
        if (ability == "Ability02") {
            pill.GetComponent<PillMoving>().impact = controller.aiImpactAbility["Ability01"];
            pill.GetComponent<PillMoving>().time = controller.aiImpactAbility[ability];
        } else { pill.GetComponent<PillMoving>().impact = controller.aiImpactAbility[ability];}
    }

	
    
    /// <summary>
    /// Income is multiplied by boost, so a boost of 0 stops aiCoin from growing.
    /// </summary>
    void Update () {
        
        //Criado por timer
        aiCoin += controller.aiImpactAbility["Income"] * Time.deltaTime * boost;
        // Ability06 waits out its cooldown and then spawns only at immunity 10 or below. Until
        // then time[12] stays at zero or less, so it spawns on the first frame that immunity
        // drops.
        if (time[12] > 0) { time[12] -= Time.deltaTime;
        } else if (controller.immunity <= 10f)
        {
            CreatePill("Ability06");
            time[12] = timeMax[12];
        }
        // When a pill timer reaches zero, it redraws from the current timeMax. A change of
        // immunity band therefore applies at the next draw, not to timers already running.
        if (time[11] > 0) {time[11] -= Time.deltaTime;
        }else {CreatePill("Ability05");time[11] = Random.Range(timeMax[11] / 1.15f, timeMax[11]);}
        if (time[10] > 0) {time[10] -= Time.deltaTime;
        }else {CreatePill("Ability04");time[10] = Random.Range(timeMax[10] / 1.15f, timeMax[10]);}
        if (time[9] > 0) {time[9] -= Time.deltaTime;
        }else {CreatePill("Ability03");time[9] = Random.Range(timeMax[9] / 1.15f, timeMax[9]);}
        if (time[8] > 0) {time[8] -= Time.deltaTime;
        }else {CreatePill("Ability02");time[8] = Random.Range(timeMax[8]/2, timeMax[8]);}
        if (time[7] > 0) {time[7] -= Time.deltaTime;
        }else {CreatePill("Ability01");time[7] = Random.Range(timeMax[7] / 2, timeMax[7]);}

        // Each timer restarts from the upgrade cost after AbilityUpgrade has already scaled it.
        // With qCostUp at 2, a 5-second interval becomes 10 seconds next time.
        if (time[5] > 0) {time[5] -= Time.deltaTime;
        }else {AbilityUpgrade("Ability05");time[5] = 2.5f * controller.aiCostUpAbility["Ability05"] / gain;}
        if (time[3] > 0) {time[3] -= Time.deltaTime;
        }else {AbilityUpgrade("Ability03");time[3] = 2.5f * controller.aiCostUpAbility["Ability03"] / gain;}
        if (time[2] > 0) {time[2] -= Time.deltaTime;
        }else {AbilityUpgrade("Ability02");time[2] = 2.5f * controller.aiCostUpAbility["Ability02"] / gain;}
        if (time[1] > 0) {time[1] -= Time.deltaTime;
        }else {AbilityUpgrade("Ability01");time[1] = 2.5f * controller.aiCostUpAbility["Ability01"] / gain;}
        if (time[0] > 0) {time[0] -= Time.deltaTime;
        }else {AbilityUpgrade("Income");time[0] = 2.5f * controller.aiCostUpAbility["Income"] / gain;}

        //Criado pelo nível de imunidade


        if (controller.immunity <= 25f)
        {
            // Lower immunity means shorter maximums and more frequent pills. At immunity 20,
            // Ability01 respawns every 1 to 2 seconds, against 4 to 8 seconds above 75.
            timeMax[7] = 2;
            timeMax[8] = 3;
            timeMax[9] = 10;
            timeMax[10] = 15;
            timeMax[11] = 15;
            timeMax[12] = 30;
        }
        else if (controller.immunity <= 50f)
        {
            timeMax[7] = 4;
            timeMax[8] = 6;
            timeMax[9] = 20;
            timeMax[10] = 30;
            timeMax[11] = 30;
            timeMax[12] = 40;
        }
        else if (controller.immunity <= 75f)
        {
            timeMax[7] = 6;
            timeMax[8] = 9;
            timeMax[9] = 30;
            timeMax[10] = 60;
            timeMax[11] = 45;
            timeMax[12] = 50;
        }
        else
        {
            timeMax[7] = 8;
            timeMax[8] = 12;
            timeMax[9] = 45;
            timeMax[10] = 75;
            timeMax[11] = 60;
            timeMax[12] = 60;
        }
    }
  
}
