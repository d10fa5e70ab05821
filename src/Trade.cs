/*
 * Runs a trader's shop menu: opening it pauses time, shows the next purchasable level of each
 * weapon and of armor, and fills in prices from this trader's arrays. Each Buy method charges
 * through Player.SubtractMoney and applies the purchase only if the player could pay, then
 * refreshes the money text and prices. Weapon ownership, levels and reserve ammo live in
 * WeaponManager, and the armor level lives in Player; both are reached through Game.game. Weapon,
 * armor and menu arrays are indexed by the level being bought, so each needs an entry at the
 * current level + 1.
 */
using UnityEngine;

public class Trade : MonoBehaviour
{
    //Trading menu
    [Header("General")]
    [SerializeField] GameObject tradeMenu;

    //Prices---------------------------------------------
    [Header("Price")]
    [SerializeField] int[] pistolPrices;
    [SerializeField] int[] machineGunPrices;
    [SerializeField] int[] shotGunPrices;
    [SerializeField] int[] riflePrices;
    [Space]
    [SerializeField] int[] weaponAmmoPrice;
    [Space]
    [SerializeField] int[] armorPrice;
    [Space]
    [SerializeField] int healthPotionPrice;

    //Weapons
    [Header("WeaponsMenu")]
    [SerializeField] GameObject[] pistols;
    [SerializeField] GameObject[] machineGuns;
    [SerializeField] GameObject[] shotGuns;
    [SerializeField] GameObject[] rifles;

    //Armorade
    [Header("Armormenu")]
    [SerializeField] GameObject[] armors;

    public void SetActiveTradeMenu(bool value)
    {
        tradeMenu.SetActive(value);

        if (value == true)
        {
            Game.game.ui.SetMoneyText();
            
            SetAllPrices();
            SetActiveWeaponToBuy();
            SetActiveArmorToBuy(true);

            // A timeScale of 0 freezes time-scaled gameplay such as physics and WaitForSeconds
            // while the menu is open; closing restores normal speed.
            Time.timeScale = 0f;
        }
        else if (value == false)
        {
            Time.timeScale = 1f;
        }
    }

    void SetAllPrices()
    {
        // Shows the price of the next level, not the owned one. Example: pistolLevel 0 shows
        // pistolPrices[1].
        Game.game.ui.SetPistolPrice(pistolPrices[Game.game.weaponManager.pistolLevel + 1]);
        Game.game.ui.SetMachineGunPrice(machineGunPrices[Game.game.weaponManager.machineGunLevel + 1]);
        Game.game.ui.SetShotGunPrice(shotGunPrices[Game.game.weaponManager.shotGunLevel + 1]);
        Game.game.ui.SetRiflePrice(riflePrices[Game.game.weaponManager.rifleLevel + 1]);

        // Ammo prices are per weapon index, not per level.
        for(int i = 0; i < weaponAmmoPrice.Length; i++)
        {
            Game.game.ui.SetWeaponAmmoPrice(i, weaponAmmoPrice[i]);
        }

        Game.game.ui.SetArmorPrice(armorPrice[Game.game.player.armorLevel + 1]);
        Game.game.ui.SetHealthPotionPrice(healthPotionPrice);
    }

    void SetActiveWeaponToBuy()
    {
        SetActivePistolToBuy(true);
        SetActiveMachineGunToBuy(true);
        SetActiveShotGunToBuy(true);
        SetActiveRifleToBuy(true);
    }

    void SetActivePistolToBuy(bool value)
    {
        int currentPistolLevel = Game.game.weaponManager.pistolLevel;

        // Only the next level's entry is activated; entries for other levels are left as they are.
        pistols[currentPistolLevel + 1].SetActive(value);
    }

    void SetActiveMachineGunToBuy(bool value)
    {
        int currentMachineGunLevel = Game.game.weaponManager.machineGunLevel;

        machineGuns[currentMachineGunLevel + 1].SetActive(value);
    }

    void SetActiveShotGunToBuy(bool value)
    {
        int currentShotGunLevel = Game.game.weaponManager.shotGunLevel;

        shotGuns[currentShotGunLevel + 1].SetActive(value);
    }

    void SetActiveRifleToBuy(bool value)
    {
        int currentRifleLevel = Game.game.weaponManager.rifleLevel;

        rifles[currentRifleLevel + 1].SetActive(value);
    }

    public void BuyWeaponPistol(int value)
    {
        // value is the level being bought and indexes the price array; nothing changes if the
        // player can't afford it.
        if (Game.game.player.SubtractMoney(pistolPrices[value]) == true)
        {
            Game.game.weaponManager.OwnNewWeapon(0); 
            Game.game.weaponManager.pistolLevel = value;

            Game.game.ui.SetMoneyText();

            SetAllPrices();
            SetActiveWeaponToBuy();

            // Only the pistol purchase equips the new weapon right away.
            Game.game.player.ChangeToNewWeapon(0);
        }

    }

    public void BuyWeaponMachineGun(int value)
    {
        if (Game.game.player.SubtractMoney(machineGunPrices[value]) == true)
        {
            Game.game.weaponManager.OwnNewWeapon(1);
            // Ownership and level change, but the equipped weapon stays until the player switches
            // to it.
            Game.game.weaponManager.machineGunLevel = value;

            Game.game.ui.SetMoneyText();

            SetAllPrices();
            SetActiveWeaponToBuy();
        }
    }

    public void BuyWeaponShotGun(int value)
    {
        if (Game.game.player.SubtractMoney(shotGunPrices[value]) == true)
        {
            Game.game.weaponManager.OwnNewWeapon(2);
            Game.game.weaponManager.shotGunLevel = value;

            Game.game.ui.SetMoneyText();

            SetAllPrices();
            SetActiveWeaponToBuy();
        }
    }

    public void BuyWeaponRifle(int value)
    {
        if (Game.game.player.SubtractMoney(riflePrices[value]) == true)
        {
            Game.game.weaponManager.OwnNewWeapon(3);
            Game.game.weaponManager.rifleLevel = value;

            Game.game.ui.SetMoneyText();

            SetAllPrices();
            SetActiveWeaponToBuy();
        }
    }

    public void BuyAmmoForWeapon(int value)
    {
        if (Game.game.player.SubtractMoney(weaponAmmoPrice[value]) == true)
        {
            // value is a weapon index; one full magazine of that weapon's current level is added
            // to its reserve. Example: a machine gun magazine of 30 adds 30 to ammunition[1].
            int maxAmmo = Game.game.weaponManager.GetWeaponMaxAmmo(value);

            Game.game.weaponManager.AddAmmo(value,maxAmmo);
            Game.game.ui.SetMoneyText();
            Game.game.ui.SetAmmoText();

            SetAllPrices();
        }
    }

    void SetActiveArmorToBuy(bool value)
    {
        int currentArmor = Game.game.player.armorLevel;

        armors[currentArmor + 1].SetActive(value);
    }

    public void BuyArmor(int value)
    {
        if (Game.game.player.SubtractMoney(armorPrice[value]) == true)
        {
            // UpgradeArmor raises the level by one and refills health; ChangeArmor sets the sprite
            // from the bought index, which matches when value is the current level + 1, the entry
            // SetActiveArmorToBuy shows.
            Game.game.player.UpgradeArmor();
            Game.game.player.ChangeArmor(value);
            Game.game.ui.SetMoneyText();

            SetAllPrices();
            SetActiveArmorToBuy(true);
        }
    }

    public void BuyHealthPotion()
    {
        // The cap is checked first, so no money is taken when the potion slots are full.
        if(Game.game.player.CanAddHealthPotion() == true && Game.game.player.SubtractMoney(healthPotionPrice) == true)
        {
            Game.game.player.AddHealthPotion();
            Game.game.ui.SetMoneyText();
            Game.game.ui.SetMoneyText();

            SetAllPrices();
        }
    }
}
