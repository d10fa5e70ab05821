/*
 * Holds the player's weapon state: which of four weapon kinds are owned, each kind's upgrade
 * level, a reserve ammo count per kind, and the equipped WeaponData. After ChangeWeapon the
 * equipped entry is a reference into one of the per-level data arrays, so its loaded ammo stays in
 * that element when the player switches away and back. Player calls ChangeWeapon then SetUpWeapon
 * to equip, WeaponShoot to fire toward the cursor and WeaponReload to refill the magazine from the
 * reserve, while Trade adjusts ownership, levels and reserves. Start grants and equips the pistol,
 * and the save and load methods copy ownership, levels and reserves to and from PlayerData.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    //General
    [Header("General")]
    [HideInInspector] public WeaponData currentWeapon;
    [SerializeField] SpriteRenderer weaponGFX;

    //Weapons
    [Header("Equipment")]
    bool hasPistol;
    bool hasMachineGun;
    bool hasShotGun;
    bool hasRifle;

    [Header("Weapon Data")]
    [SerializeField] WeaponData[] pistolsData;
    [SerializeField] WeaponData[] machineGunsData;
    [SerializeField] WeaponData[] shotGunsData;
    [SerializeField] WeaponData[] riflesData;

    [Header("Types")]
    public int pistolLevel;
    public int machineGunLevel;
    public int shotGunLevel;
    public int rifleLevel;

    //ammunition
    [Header("Ammunition")]
    public int[] ammunition;

    //Reloading
    [Header("Weapon Reloading")]
    [SerializeField] float[] reloadTime;

    //Other
    [Header("Other")]
    [SerializeField] Transform firePoint; // bullet spawn point
    [SerializeField] GameObject bulletPrefab;
    [SerializeField] GameObject shootEffect;

    private void Start()
    {
        // The pistol is owned from the start and equipped; the other weapons must be bought.
        OwnNewWeapon(0);
        ChangeWeapon(0);
    }

    public bool ChangeWeapon(int value)
    {
        if(value == 0) // change to pistol
        {
            // Reference comparison: picking the already equipped entry returns false, so Player
            // skips the switch effects.
            if (hasPistol && currentWeapon != pistolsData[pistolLevel])
            {
                currentWeapon = pistolsData[pistolLevel];
                return true;
            }
            else
            {
              return false;
            }
        }
        else if(value == 1) // change to machine guns
        {
            if (hasMachineGun && currentWeapon != machineGunsData[machineGunLevel])
            {
                currentWeapon = machineGunsData[machineGunLevel];
                return true;
            }
            else
            {
                return false;
            }
        }
        else if(value == 2) // change to shotgun
        {
            if(hasShotGun && currentWeapon != shotGunsData[shotGunLevel])
            {
                currentWeapon = shotGunsData[shotGunLevel];
                return true;
            }
            else
            {
                return false;
            }
        }
        else if(value == 3) // change to rifle
        {
            if(hasRifle && currentWeapon != riflesData[rifleLevel])
            {
                currentWeapon = riflesData[rifleLevel];
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            // Indices outside 0 to 3 are ignored.
            return false;
        }
    }

    public void SetUpWeapon()
    {
        weaponGFX.sprite = currentWeapon.gfx;
        // Each weapon moves the fire point to where its own muzzle sits.
        firePoint.transform.localPosition = currentWeapon.firePointPosition;
    }

    //add new weapon
    public void OwnNewWeapon(int value)
    {
        if (value == 0)
        {
            hasPistol = true;
        }
        else if (value == 1)
        {
            hasMachineGun = true;
        }
        else if (value == 2)
        {
            hasShotGun = true;
        }
        else if (value == 3)
        {
            hasRifle = true;
        }
    }

    public void AddAmmo(int index,int value)
    {
        ammunition[index] += value;
    }

    public bool WeaponShoot() // return if is the weapon shoot or no
    {
        if (currentWeapon.currentAmmo > 0)
        {
            // Spends one magazine round; the reserve is untouched until a reload.
            currentWeapon.currentAmmo -= 1;
            Projectile tempBullet = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation).GetComponent<Projectile>();
            Vector3 mousePosition = Game.game.player.GetMousePosition();
            tempBullet.damage = currentWeapon.damage;
            // The bullet flies along the line from this object toward the cursor at the weapon's
            // speed, carrying the weapon's damage.
            tempBullet.rig.velocity = (mousePosition - transform.position).normalized * currentWeapon.bulletSpeed;
            GameObject shootEff = Instantiate(shootEffect, firePoint.position, firePoint.rotation);
            Destroy(shootEff, 3f);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool WeaponReload()
    {
        // A reload needs reserve rounds and a magazine that isn't full; otherwise it returns false
        // and Player doesn't start the reload delay.
        if (ammunition[currentWeapon.weaponType] > 0 && currentWeapon.currentAmmo < currentWeapon.maxAmmo)
        {
            if (currentWeapon.currentAmmo > currentWeapon.maxAmmo)
            {
                ammunition[currentWeapon.weaponType] += currentWeapon.currentAmmo - currentWeapon.maxAmmo;
                currentWeapon.currentAmmo = currentWeapon.maxAmmo;

            }
            else if (currentWeapon.currentAmmo <= currentWeapon.maxAmmo)
            {
                // Take what the magazine lacks from the reserve, and if the reserve goes negative,
                // give back the shortfall. Example: magazine 12, loaded 5, reserve 4 gives reserve
                // -3 and loaded 12, then loaded 9 and reserve 0.
                ammunition[currentWeapon.weaponType] -= currentWeapon.maxAmmo - currentWeapon.currentAmmo;
                currentWeapon.currentAmmo = currentWeapon.maxAmmo;
                if (ammunition[currentWeapon.weaponType] < 0)
                {
                    currentWeapon.currentAmmo += ammunition[currentWeapon.weaponType];
                    ammunition[currentWeapon.weaponType] = 0;
                }
            }

            return true;
        }

        return false;
    }

    public float GetWeaponReloadTime()
    {
        return reloadTime[currentWeapon.weaponType];
    }

    public int GetWeaponMaxAmmo(int value)
    {
        if (value == 0)
        {
            // Magazine size of the owned level, which Trade uses as the amount one ammo purchase
            // adds.
            return pistolsData[pistolLevel].maxAmmo;
        }
        else if (value == 1)
        {
            return machineGunsData[machineGunLevel].maxAmmo;
        }
        else if (value == 2)
        {
            return shotGunsData[shotGunLevel].maxAmmo;
        }
        else if (value == 3)
        {
            return riflesData[rifleLevel].maxAmmo;
        }

        // Unknown indices give 0.
        return 0;
    }

    public void SetActiveWeaponGFX(bool value)
    {
        // Hides the gun sprite while the melee weapon is shown.
        weaponGFX.gameObject.SetActive(value);
    }

    public void SetLoadedValues(PlayerData data)
    {
        hasPistol = data.hasPistol;
        hasMachineGun = data.hasMachineGun;
        hasShotGun = data.hasShotGun;
        hasRifle = data.hasRifle;

        pistolLevel = data.pistolLevel;
        machineGunLevel = data.machineGunLevel;
        shotGunLevel = data.shotGunLevel;
        rifleLevel = data.rifleLevel;

        // Copies into a new array so later changes don't touch the loaded data object.
        ammunition = new int[data.ammunition.Length];
        for(int i=0;i< data.ammunition.Length; i++)
        {
            ammunition[i] = data.ammunition[i];
        }
    }

    public PlayerData GetSavedValues(PlayerData data)
    {
        data.hasPistol = hasPistol;
        data.hasMachineGun = hasMachineGun;
        data.hasShotGun = hasShotGun;
        data.hasRifle = hasRifle;

        data.pistolLevel = pistolLevel;
        data.machineGunLevel = machineGunLevel;
        data.shotGunLevel = shotGunLevel;
        data.rifleLevel = rifleLevel;

        // A fresh array again, so the saved data doesn't share the live reserve array.
        data.ammunition = new int[ammunition.Length];
        for(int i=0; i<ammunition.Length; i++)
        {
            data.ammunition[i] = ammunition[i];
        }

        return data;
    }
}
