/*
 * Drives one ability button on either the hot bar or the research panel, chosen by its parent's
 * name. The button's own GameObject name is the key into the Controller's cost, impact and
 * multiplier dictionaries. Hovering asks the parent's DrawAbilityDescription to show this button's
 * info and enlarges and greys the button, and leaving undoes both. On the hot bar a click spends
 * coins and spawns a projectile carrying the ability name and its values. On the research panel a
 * click spends upgrade coins to raise impacts and costs through Controller.ChangeValues. status
 * marks a button as available, and sameButton is its partner on the other panel, so learning or
 * using some abilities hands availability across.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetVarToDrawDescription : MonoBehaviour
{
    /// <summary>
    /// Prefab instantiated as the projectile for every hot bar ability except Scan.
    /// </summary>
    public GameObject obj;
    Controller controller;
    DrawAbilityDescription drawDescription;
    DrawAbilityDescription drawDescriptionHotbar;
    Image image;
    /// <summary>
    /// virus holds the most recently spawned projectile; parent is the panel this button sits
    /// under, and its name selects the click behaviour.
    /// </summary>
    GameObject virus, parent;

    /// <summary>
    /// selfButton and infoSelf are the pair passed to Controller.SetActiveButton for this button;
    /// sameButton and infoSame are the pair for the partner button on the other panel.
    /// </summary>
    public GameObject selfButton, sameButton, infoSelf, infoSame;

    /// <summary>
    /// True when the button can be used or bought; it comes from the Inspector and is changed here
    /// by this button or by its partner.
    /// </summary>
    public bool status;

    /// <summary>
    /// Caches the parent panel, the Controller and both description drawers by scene name lookup,
    /// so objects named Controller and HotBar must exist when this runs. A button that starts with
    /// status false is shown as inactive at once.
    /// </summary>
    void Awake()
    {
        parent = transform.parent.gameObject;
        controller = GameObject.Find("Controller").GetComponent<Controller>();
        drawDescription = parent.GetComponent<DrawAbilityDescription>();
        image = GetComponent<Image>();
        drawDescriptionHotbar = GameObject.Find("HotBar").GetComponent<DrawAbilityDescription>();

        if (status == false)
        {
            controller.SetActiveButton(selfButton, infoSelf, false);
        }
    }

    /// <summary>
    /// Shows this button's description on its own panel and marks the button with a 10% larger
    /// scale and a grey tint; OnMouseExit restores scale 1 and white.
    /// </summary>
    void OnMouseEnter()
    {
        drawDescription.DrawInfo(true, this.gameObject);
        transform.localScale = new Vector2(1.1f, 1.1f);
        image.color = new Color32(180, 180, 180, 255);
    }

    void OnMouseExit()
    {
        drawDescription.DrawInfo(false, null);
        transform.localScale = new Vector2(1f,1f);
        image.color = new Color32(255, 255, 255, 255);
    }

    void OnMouseDown()
    {
        // Only the HotBar and Research parents do anything here; under any other parent the click
        // just redraws the description at the end.
        switch (parent.name)
        {
            case "HotBar":
                // A locked hot bar button shows a message and buys nothing.
                if (status == false)
                {
                    controller.DrawMessage("Еще не изучено!!!");
                    break;
                }

                // Development swaps the hot bar for the research panel instead of using an
                // ability.
                if (this.name == "Development")
                {
                    controller.research.SetActive(true);
                    controller.hotbar.SetActive(false);
                    // The hidden button gets no mouse exit, so it is reset here and its description is not drawn again.
                    OnMouseExit();
                    return;
                }
                // Costs are read fresh from costAbilities on each click, so research upgrades
                // apply to the next purchase.
                if (controller.coin >= controller.costAbilities[this.name])
                {
                    controller.ChangeCoin(-controller.costAbilities[this.name]);
                    // Scan is paid for but spawns no projectile.
                    if (this.name != "Scan")
                    {
                        // Projectiles start at the Covid object's position. VirusMoving reads
                        // ability in its Start, which Unity runs after these assignments, not in
                        // Awake, which runs inside Instantiate.
                        virus = Instantiate(obj, GameObject.Find("Covid").transform.position, Quaternion.identity);
                        virus.GetComponent<VirusMoving>().ability = this.name;
                        // Ability02 takes its strength from Ability01's impact entry, while its
                        // own impact entry is used as a duration.
                        if (this.name == "Ability02")
                        {
                            virus.GetComponent<VirusMoving>().impact = controller.impactAbility["Ability01"];
                            virus.GetComponent<VirusMoving>().time = controller.impactAbility[this.name];
                        }
                        else
                        {
                            virus.GetComponent<VirusMoving>().impact = controller.impactAbility[this.name];
                        }
                    }

                    // These three are single-use: after one purchase the hot bar button locks and
                    // its research partner becomes available again, so the ability must be learned
                    // anew.
                    if (this.name == "Ability04" || this.name == "Ability06" || this.name == "Scan")
                    {
                        status = false;
                        controller.SetActiveButton(selfButton, infoSelf, false);
                        sameButton.GetComponent<SetVarToDrawDescription>().status = true;
                        controller.SetActiveButton(sameButton, infoSame, true);
                    }
                }
                else
                {
                    controller.DrawMessage("Недостаточно игдкойнов!!!");
                }
                break;

            // Research clicks spend costUpAbility rather than costAbilities, and each upgrade
            // multiplies the relevant values by the per-ability factors qImpact, qCost and
            // qCostUp.
            case "Research":
                // Cancel returns to the hot bar, mirroring Development.
                if (this.name == "Cancel")
                {
                    controller.hotbar.SetActive(true);
                    controller.research.SetActive(false);
                    OnMouseExit();
                    return;
                }

                switch (this.name)
                {
                    case "Ability01":
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);
                            // An Ability01 upgrade scales its impact, its hot bar cost and its own
                            // upgrade cost.
                            controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name] * controller.qImpact[this.name], null, false);
                            controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name] * controller.qCost[this.name], drawDescriptionHotbar.textCost01, true);

                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost01, true);

                            // Ability02's cost is recomputed from Ability01's cost, which the line
                            // above has already raised, so this must come after it. For example,
                            // with an Ability01 cost of 10, qCost Ability01 of 1.5 and qCost
                            // Ability02 of 2, Ability01 becomes 15 and Ability02 becomes 30.
                            controller.ChangeValues(controller.costAbilities, "Ability02", controller.costAbilities[this.name] * controller.qCost["Ability02"], drawDescriptionHotbar.textCost02, true);
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;

                    case "Ability02":
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);
                            // If the hot bar partner is already unlocked, this is a further
                            // upgrade that multiplies impact. Otherwise it is the first purchase,
                            // which keeps the impact, sets the cost and unlocks the partner.
                            if (sameButton.GetComponent<SetVarToDrawDescription>().status)
                            {
                                controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name] * controller.qImpact[this.name], null, false);
                                // As in the Ability01 branch, Ability02's price is based on
                                // Ability01's current cost rather than its own.
                                controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities["Ability01"] * controller.qCost[this.name], drawDescriptionHotbar.textCost02, true);
                            }
                            else
                            {
                                // On the first purchase the impact is written back unchanged, so
                                // only the displayed cost and the unlock change.
                                controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name], null, false);
                                controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities["Ability01"] * controller.qCost[this.name], drawDescriptionHotbar.textCost02, true);
                                controller.SetActiveButton(sameButton, infoSame, true);
                                sameButton.GetComponent<SetVarToDrawDescription>().status = true;
                            }
                            
                            // The upgrade price rises on every successful purchase, first or not.
                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost02, true);
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;

                    // Ability03 and Ability05 follow the same first-purchase and upgrade pattern,
                    // but their cost is based on their own entry.
                    case "Ability03":
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);
                            if (sameButton.GetComponent<SetVarToDrawDescription>().status)
                            {
                                controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name] * controller.qImpact[this.name], null, false);
                                controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name] * controller.qCost[this.name], drawDescriptionHotbar.textCost03, true);
                            }
                            else
                            {
                                controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name], null, false);
                                controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name], drawDescriptionHotbar.textCost03, true);
                                controller.SetActiveButton(sameButton, infoSame, true);
                                sameButton.GetComponent<SetVarToDrawDescription>().status = true;
                            }
                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost03, true);
                            
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;

                    case "Ability04":
                        // Ability04, Ability06 and Scan can only be learned while their hot bar
                        // partner is locked, that is, after the previous learning has been used
                        // up.
                        if (sameButton.GetComponent<SetVarToDrawDescription>().status)
                        {
                            controller.DrawMessage("Уже изучено!!!");
                            break;
                        }
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);

                            controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name] * controller.qCost[this.name], drawDescriptionHotbar.textCost04, true);
                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost04, true);
                            
                            // Learning unlocks the hot bar partner and locks this research button
                            // until the partner is used, which reverses the swap.
                            controller.SetActiveButton(sameButton, infoSame, true);
                            sameButton.GetComponent<SetVarToDrawDescription>().status = true;
                            status = false;

                            controller.SetActiveButton(selfButton, infoSelf, status);
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;

                    case "Ability05":
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);
                            if (sameButton.GetComponent<SetVarToDrawDescription>().status)
                            {
                                controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name] * controller.qImpact[this.name], null, false);
                                controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name] * controller.qCost[this.name], drawDescriptionHotbar.textCost05, true);
                            }
                            else
                            {
                                controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name], null, false);
                                controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name], drawDescriptionHotbar.textCost05, true);
                                controller.SetActiveButton(sameButton, infoSame, true);
                                sameButton.GetComponent<SetVarToDrawDescription>().status = true;
                            }
                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost05, true);
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;

                    case "Ability06":
                        if (sameButton.GetComponent<SetVarToDrawDescription>().status)
                        {
                            controller.DrawMessage("Уже изучено!!!");
                            break;
                        }
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);
                            // Unlike Ability04 and Scan, Ability06 also scales its impact on each
                            // learning.
                            controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name] * controller.qImpact[this.name], null, false);
                            controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name] * controller.qCost[this.name], drawDescriptionHotbar.textCost06, true);
                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost06, true);
                            controller.SetActiveButton(sameButton, infoSame, true);
                            sameButton.GetComponent<SetVarToDrawDescription>().status = true;
                            status = false;
                            controller.SetActiveButton(selfButton, infoSelf, status);
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;

                    case "Scan":
                        if (sameButton.GetComponent<SetVarToDrawDescription>().status)
                        {
                            controller.DrawMessage("Уже изучено!!!");
                            break;
                        }
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);
                            controller.ChangeValues(controller.costAbilities, this.name, controller.costAbilities[this.name] * controller.qCost[this.name], drawDescriptionHotbar.textCost07, true);
                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost07, true);
                            controller.SetActiveButton(sameButton, infoSame, true);
                            sameButton.GetComponent<SetVarToDrawDescription>().status = true;
                            status = false;
                            controller.SetActiveButton(selfButton, infoSelf, status);
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;

                    // Income has no hot bar partner; its upgraded impact becomes the Controller's
                    // coinGain.
                    case "Income":
                        if (status && controller.coin >= controller.costUpAbility[this.name])
                        {
                            controller.ChangeCoin(-controller.costUpAbility[this.name]);
                            controller.ChangeValues(controller.impactAbility, this.name, controller.impactAbility[this.name] * controller.qImpact[this.name], null, true);
                            // Read after ChangeValues so that coinGain gets the multiplied value.
                            controller.coinGain = controller.impactAbility[this.name];
                            controller.ChangeValues(controller.costUpAbility, this.name, controller.costUpAbility[this.name] * controller.qCostUp[this.name], drawDescription.textCost08, true);
                        }
                        else
                        {
                            controller.DrawMessage("Недостаточно игдкойнов!!!");
                        }
                        break;
                }
            break;
        }
        // Redraws the descriptions so new costs show right away, and ability buttons refresh both
        // this panel and the hot bar. Cancel and Development return earlier, so only Income
        // reaches the else branch.
        if (this.name != "Income" && this.name != "Cancel" && this.name != "Development")
        {
            drawDescription.DrawInfo(true, this.gameObject);
            drawDescriptionHotbar.DrawInfo(true, this.gameObject);
        }
        else
        {
            drawDescription.DrawInfo(true, this.gameObject);
        }
        
       
    }
}
