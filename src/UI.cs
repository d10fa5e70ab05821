using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    [Header("Health")]
    [SerializeField] Slider healthSlider;
    [SerializeField] Text healthPotionsText;

    [Header("Weapon")]
    [SerializeField] Image weaponImage;
    [SerializeField] Text ammoText;

    [Header("Money")]
    [SerializeField] Text moneyText;

    [Header("Help")]
    [SerializeField] GameObject textHelp;

    [Header("Cursor")]
    [SerializeField] Texture2D[] cursors;

    [Header("Trade Prices")]
    [SerializeField] Text pistolPriceText;
    [SerializeField] Text machineGunPriceText;
    [SerializeField] Text shotGunPriceText;
    [SerializeField] Text riflePriceText;
    [SerializeField] Text[] weaponAmmoPriceTexts;
    [SerializeField] Text armorPriceText;
    [SerializeField] Text healthPotionPriceText;

    [Header("Screens")]
    [SerializeField] GameObject deathScreen;
    [SerializeField] GameObject outroScreen;
    [SerializeField] Image transitionPanel;
    [SerializeField] float screenDelay;

    public void SetHealthSliderMaxValue(int value)
    {
        healthSlider.maxValue = value;
        healthSlider.value = value;
    }

    public void SetHealthSliderValue(int value)
    {
        healthSlider.value = value;
    }

    public void SetHealthPotionsUI()
    {
        healthPotionsText.text = Game.game.player.GetCurrentHealthPotions() + "/" + Game.game.player.GetMaxHealthPotions();
    }

    public void SetAmmoText()
    {
        WeaponData weapon = Game.game.weaponManager.currentWeapon;
        ammoText.text = weapon.currentAmmo + "/" + Game.game.weaponManager.ammunition[weapon.weaponType];
    }

    public void SetMoneyText()
    {
        moneyText.text = Game.game.player.GetMoneyAmount().ToString();
    }

    public void SetUpWeaponUI()
    {
        weaponImage.sprite = Game.game.weaponManager.currentWeapon.gfx;
    }

    public void SetTextHelp(bool value)
    {
        textHelp.SetActive(value);
    }

    public void ChangeCursor(int value)
    {
        Cursor.SetCursor(cursors[value], Vector2.zero, CursorMode.Auto);
    }

    public void SetPistolPrice(int price)
    {
        pistolPriceText.text = price.ToString();
    }

    public void SetMachineGunPrice(int price)
    {
        machineGunPriceText.text = price.ToString();
    }

    public void SetShotGunPrice(int price)
    {
        shotGunPriceText.text = price.ToString();
    }

    public void SetRiflePrice(int price)
    {
        riflePriceText.text = price.ToString();
    }

    public void SetWeaponAmmoPrice(int index, int price)
    {
        weaponAmmoPriceTexts[index].text = price.ToString();
    }

    public void SetArmorPrice(int price)
    {
        armorPriceText.text = price.ToString();
    }

    public void SetHealthPotionPrice(int price)
    {
        healthPotionPriceText.text = price.ToString();
    }

    public IEnumerator DeathScreen()
    {
        yield return new WaitForSeconds(screenDelay);
        deathScreen.SetActive(true);
    }

    public IEnumerator OutroScreen()
    {
        yield return new WaitForSeconds(screenDelay);
        outroScreen.SetActive(true);
    }

    // Fades the panel in for the first half of Map's 0.5 s wait and out for the second.
    public IEnumerator LocationTransitionEffect()
    {
        transitionPanel.gameObject.SetActive(true);
        for (float time = 0f; time < 0.5f; time += Time.deltaTime)
        {
            transitionPanel.color = new Color(0f, 0f, 0f, 1f - Mathf.Abs(time - 0.25f) * 4f);
            yield return null;
        }
        transitionPanel.gameObject.SetActive(false);
    }
}
