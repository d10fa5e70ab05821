/*
 * Drives one ability panel. The object named HotBar shows cast prices and descriptions; any other
 * object, such as the research panel, shows upgrade prices. Awake hides the shared description
 * box, rounds its panel's Controller price table to integers and writes each price into its label.
 * DrawInfo builds rich text for a given button object into text, and OnGUI copies that field into
 * Controller.textDescription on every GUI pass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawAbilityDescription : MonoBehaviour
{
    public Controller controller;
    /// <summary>
    /// Holds the last description built. A call to DrawInfo with no object leaves it unchanged.
    /// </summary>
    public string text;
    public Text textCost01;
    public Text textCost02;
    public Text textCost03;
    public Text textCost04;
    public Text textCost05;
    public Text textCost06;
    public Text textCost07;
    public Text textCost08;
    public Image spriteOn;
    public Image spriteOff;

    private void Awake()
    {
        DrawInfo(false);
        // The hotbar fills seven cast prices; the research panel also fills the Income upgrade
        // price in textCost08.
        if (this.gameObject.name == "HotBar")
        {
            ChangeCost(controller.costAbilities, "Ability01", controller.costAbilities["Ability01"], textCost01);
            ChangeCost(controller.costAbilities, "Ability02", controller.costAbilities["Ability02"], textCost02);
            ChangeCost(controller.costAbilities, "Ability03", controller.costAbilities["Ability03"], textCost03);
            ChangeCost(controller.costAbilities, "Ability04", controller.costAbilities["Ability04"], textCost04);
            ChangeCost(controller.costAbilities, "Ability05", controller.costAbilities["Ability05"], textCost05);
            ChangeCost(controller.costAbilities, "Ability06", controller.costAbilities["Ability06"], textCost06);
            ChangeCost(controller.costAbilities, "Scan", controller.costAbilities["Scan"], textCost07);
        }
        else
        {
            ChangeCost(controller.costUpAbility, "Ability01", controller.costUpAbility["Ability01"], textCost01);
            ChangeCost(controller.costUpAbility, "Ability02", controller.costUpAbility["Ability02"], textCost02);
            ChangeCost(controller.costUpAbility, "Ability03", controller.costUpAbility["Ability03"], textCost03);
            ChangeCost(controller.costUpAbility, "Ability04", controller.costUpAbility["Ability04"], textCost04);
            ChangeCost(controller.costUpAbility, "Ability05", controller.costUpAbility["Ability05"], textCost05);
            ChangeCost(controller.costUpAbility, "Ability06", controller.costUpAbility["Ability06"], textCost06);
            ChangeCost(controller.costUpAbility, "Scan", controller.costUpAbility["Scan"], textCost07);
            ChangeCost(controller.costUpAbility, "Income", controller.costUpAbility["Income"], textCost08);
        }
    }

    /// <summary>
    /// Writes the rounded integer back into the passed table, so later reads of that price are
    /// whole numbers. For example, 44 stays 44 and 10.5 would become 10.
    /// </summary>
    public void ChangeCost(Dictionary<string, float> dic, string keyDic, float value, Text text)
    {
        dic[keyDic] = (int)Mathf.Round(value);
        text.text = dic[keyDic].ToString();
    }

    /// <summary>
    /// Visibility follows active even when no object is given. The button object's name is the key
    /// into every table, so it must be present in each one used.
    /// </summary>
    public void DrawInfo(bool active, GameObject obj = null)
    {

        controller.textDescription.enabled = active;
        controller.imageDescription.enabled = active;
        if (obj != null)
        {
            string text_ = "";
            if (this.gameObject.name == "HotBar")
            {
                // The hotbar checks the button's own status. The research branch checks its
                // sameButton's status, so upgrades for a closed ability show unlock text.
                if (obj.GetComponent<SetVarToDrawDescription>().status)
                {
                    text_ = string.Format(controller.descriptionOfAbilities[obj.name],
                        controller.impactAbility[obj.name], controller.impactAbility["Ability01"]);
                    // Development is shown with only its title and description, without a price
                    // line.
                    if(obj.name != "Development")
                        text = "<color=#75FF33>" + controller.nameOfAbilities[obj.name] + "</color> " +
                        "<color=yellow>( " + controller.costAbilities[obj.name].ToString()
                            + " игдкоинс )</color>" + "\n" + text_;
                    else
                        text = "<color=#75FF33>" + controller.nameOfAbilities[obj.name] + "</color>\n" + text_;
                }
                else
                {
                    text_ = string.Format(controller.descriptionCloseAbility[obj.name],
                        controller.impactAbility[obj.name]);
                    text = text_ == null ? "" : text_;
                }
            }
            else
            {
                if (obj.GetComponent<SetVarToDrawDescription>().sameButton.GetComponent<SetVarToDrawDescription>().status)
                {
                    // Previews the next value as impactAbility × qImpact, rounded to two decimals.
                    // For example, Ability05's 3 × 1.5 shows as 4.5 sec.
                    text_ = string.Format(controller.descriptionOfUpAbilities[obj.name],
                        float.Parse((controller.impactAbility[obj.name] * controller.qImpact[obj.name]).ToString("f2")),
                        controller.impactAbility["Ability01"]);
                    // Cancel is shown without a price line, only its title and fixed text.
                    if (obj.name != "Cancel")
                        text = "<color=#75FF33>" + controller.nameOfUpAbilities[obj.name] + "</color> " +
                        "<color=yellow>( " + controller.costUpAbility[obj.name].ToString()
                        + " игдкоинс )</color>" + "\n" + text_;
                    else
                        text = "<color=#75FF33>" + controller.nameOfUpAbilities[obj.name] + "</color>\n" + text_;
                }
                else
                {
                    text_ = string.Format(controller.descriptionCloseUpAbility[obj.name],
                        controller.impactAbility[obj.name], controller.impactAbility["Ability01"]);
                    text = text_ == null ? "" : text_;
                }
            }
        }
    }

    /// <summary>
    /// Runs every GUI pass, so the shared box shows whatever an active panel wrote last.
    /// </summary>
    private void OnGUI()
    {
        controller.textDescription.text = text;
    }
}
