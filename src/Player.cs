/*
 * Drives the player character: Update advances cooldown timers and reads input, while FixedUpdate
 * moves the rigidbody, flips the sprite toward the cursor and eases the weapon toward the aim
 * angle. Shooting, reloading and weapon switching go through WeaponManager, and melee damage comes
 * from an overlap circle. Health, ammo and potion changes are pushed to the shared UI through
 * Game.game. The canShoot flag stays cleared while a melee swing or reload coroutine runs, so the
 * fire button is ignored until it ends. Trigger callbacks enable the Use button near an open
 * waypoint or a trader, and the save and load methods copy money, armor, health and potions to and
 * from PlayerData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    //General
    [Header("General")]
    [HideInInspector] public int currentHealth;
    public int maxHealth;
    [SerializeField] float moveSpeed;

    [Header("GFX")]
    //GFX
    [SerializeField] Transform GFX;
    [SerializeField] WeaponManager weaponManager;
    [SerializeField] Transform weaponPos;
    /// <summary>
    /// Seconds since the last shot; Inputs compares it with the equipped weapon's attackRate.
    /// </summary>
    float attackTimer;

    //Weapon
    [Header("Weapon")]
    bool canShoot = true;

    //Melee---------------------------------------
    [Header("Melee")]
    [SerializeField] Transform meleeAttackPoint;
    [SerializeField] GameObject meleeWeaponGFX;
    /// <summary>
    /// Whole seconds used both as the melee cooldown and as how long the melee weapon sprite stays
    /// shown.
    /// </summary>
    [SerializeField] int meleeAttackRate;
    float meleeAttackTimer;
    [SerializeField] GameObject meleeCollPrefab;
    [SerializeField] float meleeAttackCollSpeed;

    [SerializeField] float meleeAttackRange;
    [SerializeField] int meleeAttackDamage;
    [Space]
    [SerializeField] LayerMask enemyLayers;
    //-------------------------------------------

    //Armor
    [Header("Armor")]
    public int armorLevel;
    /// <summary>
    /// Max health per armor level, indexed by armorLevel, so it needs an entry for every level the
    /// player can reach.
    /// </summary>
    [SerializeField] int[] armorHealth;
    [Space]
    [SerializeField] SpriteRenderer armorSpriteRenderer;
    /// <summary>
    /// Armor sprite per level, indexed the same way as armorHealth.
    /// </summary>
    [SerializeField] Sprite[] armorGFX;

    //Items
    [Header("Items")]
    [SerializeField] GameObject bottle;
    [SerializeField] int currentHealthPotions;
    [SerializeField] int maxHealthPotions;
   
    //Animator
    [Header("Animator")]
    [SerializeField] Animator anim;

    //Audio
    [Header("Audio")]
    [SerializeField] AudioSource audioSource;
    [SerializeField] AudioClip[] shootSound;
    [SerializeField] AudioClip reloadSound;
    [SerializeField] AudioClip changeWeaponSound;
    [SerializeField] AudioClip meleeSound;
    [SerializeField] AudioClip consumePotionSound;
    [SerializeField] AudioClip woundSound;

    //Waypoint
    [Header("Waypoint")]
    bool canUseWaypoint;
    WaypointDirection waypointDirection;

    //Trading
    [Header("Trading")]
    GameObject tradeMan;
    bool canTrade;
    int money;
  
    //Etc
    [Header("Other")]
    [SerializeField] GameObject bulletPrefab;
    [SerializeField] GameObject deathEffect;
    [SerializeField] GameObject shootEffect;
    [SerializeField] GameObject stepEffect;
    [SerializeField] Transform legsPos;
    float stepTimer;
    /// <summary>
    /// Cursor position in world space with z forced to 0, refreshed each Update and read by aiming,
    /// melee and WeaponManager's shots.
    /// </summary>
    Vector3 mousePos;
    Rigidbody2D rig;

    private void Start()
    {
        rig = GetComponent<Rigidbody2D>();

        // Max health comes from the armor table here, overriding any maxHealth copied in by
        // SetLoadedValues.
        maxHealth = armorHealth[armorLevel];
        // Health loaded from a save is kept; only a player with none starts full.
        if (currentHealth == 0)
        {
            currentHealth = maxHealth;
        }
        // Sync the HUD with the starting health, potion count and ammo.
        Game.game.ui.SetHealthSliderMaxValue(maxHealth);
        Game.game.ui.SetHealthSliderValue(currentHealth);
        Game.game.ui.SetHealthPotionsUI();
        Game.game.ui.SetAmmoText();

        ChangeArmor(armorLevel);
    }

    public void SetActivePlayer(bool value)
    {
        // Toggling this component stops or resumes Update and FixedUpdate, so input, movement and
        // aiming halt while it is disabled.
        gameObject.GetComponent<Player>().enabled = value;
    }

    private void Update()
    {
        // Each timer grows every frame and is reset only when its action fires, so it works as a
        // cooldown.
        attackTimer += Time.deltaTime;
        meleeAttackTimer += Time.deltaTime;
        stepTimer += Time.deltaTime;

        Inputs();
    }

    void Inputs()
    {
        // ScreenToWorldPoint keeps the camera's z; zeroing it keeps the cursor on the 2D plane so
        // directions from the player stay flat.
        mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos = new Vector3(mousePos.x, mousePos.y, 0f);

        // Holding Fire1 fires repeatedly, one shot per attackRate seconds, but only while no melee
        // swing or reload is in progress.
        if (Input.GetButton("Fire1") && attackTimer >= weaponManager.currentWeapon.attackRate && canShoot)
        {
            attackTimer = 0f;
            Shoot();
        }

        if (Input.GetButtonDown("Reload"))
        {
            // Reload checks its own preconditions, so pressing it with a full magazine or an empty
            // reserve does nothing.
            StartCoroutine(Reload());
        }

        // Example: with meleeAttackRate 1, the next swing is allowed once a full second has passed
        // since the last one.
        if (Input.GetButtonDown("MeleeAttack") && meleeAttackTimer >= meleeAttackRate)
        {
            meleeAttackTimer = 0f;
            StartCoroutine(MeleeAtack());
        }

        if (canUseWaypoint && Input.GetButtonDown("Use"))
        {
            // The map transition runs as a coroutine, then this component is disabled so no
            // further input is read during travel.
            StartCoroutine(Game.game.map.GoToNextLocation(waypointDirection));
            gameObject.GetComponent<Player>().enabled = false;
        }

        if (canTrade && Input.GetButtonDown("Use"))
        {
            // Opening the trade menu takes control away from the player; the Trade menu then
            // pauses time.
            SetActivePlayer(false);
            tradeMan.GetComponent<Trade>().SetActiveTradeMenu(true);
            Game.game.ui.ChangeCursor(0);
        }

        if (Input.GetButtonDown("Consume"))
        {
            ConsumeHealthPotion();
        }

        //weapon change
        if (Input.GetButtonDown("Pistol"))
        {
            // Indices 0 to 3 match WeaponManager.ChangeWeapon and Trade's weapon indices.
            ChangeToNewWeapon(0);
        }
        else if (Input.GetButtonDown("MachineGun"))
        {
            ChangeToNewWeapon(1);
        }
        else if (Input.GetButtonDown("ShotGun"))
        {
            ChangeToNewWeapon(2);
        }
        else if (Input.GetButtonDown("Rifle"))
        {
            ChangeToNewWeapon(3);
        }

        if (Input.GetKeyDown(KeyCode.Comma))
        {
            money = 999;
            currentHealth = 999;
            Game.game.ui.SetMoneyText();
            Game.game.ui.SetHealthSliderValue(currentHealth);
        }
    }

    private void FixedUpdate()
    {
        // Movement runs in FixedUpdate because it sets rigidbody velocity; GetAxis gives smoothed
        // values from -1 to 1.
        Move(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        PlayerFlip();
        // Lerp with a per-step factor eases the weapon toward the cursor angle instead of
        // snapping; a larger rotationSpeed turns it faster.
        weaponPos.rotation = Quaternion.Lerp(weaponPos.rotation, WeaponRotation(), weaponManager.currentWeapon.rotationSpeed * Time.deltaTime);
    }

    void Move(float x, float y)
    {
        // Velocity is set directly each step, so the player stops once both axes fall back to
        // zero.
        rig.velocity = new Vector2(x, y) * moveSpeed;
        // This animator value also serves as the is-moving test for footstep effects.
        anim.SetFloat("moveSpeed", Mathf.Abs(rig.velocity.magnitude));
        MoveEffect(0.25f);
    }

    void MoveEffect(float stepRate)
    {
        // Example: at stepRate 0.25, a moving player leaves about four footstep effects per
        // second, each removed after 3 s.
        if(anim.GetFloat("moveSpeed") > 0f && stepTimer >= stepRate)
        {
            stepTimer = 0f;
            GameObject step = Instantiate(stepEffect, legsPos.position, legsPos.rotation);
            Destroy(step, 3f);
        }
    }

    IEnumerator MeleeAtack()
    {
        // Shooting stays blocked for the whole swing; canShoot returns after meleeAttackRate
        // seconds.
        canShoot = false;
        anim.SetTrigger("meleeAttack");
        audioSource.PlayOneShot(meleeSound);
        meleeWeaponGFX.SetActive(true);
        weaponManager.SetActiveWeaponGFX(false);

        // Damage lands at once on every collider on enemyLayers inside the circle; each one must
        // carry an Enemy component.
        foreach(Collider2D enemy in Physics2D.OverlapCircleAll(meleeAttackPoint.position, meleeAttackRange, enemyLayers))
        {
            enemy.GetComponent<Enemy>().TakeDamage(meleeAttackDamage);
        }

        // The spawned collider flies from the attack point toward the cursor and is destroyed
        // after 0.5 s.
        GameObject tempMeleeAtack = Instantiate(meleeCollPrefab, meleeAttackPoint.position, meleeAttackPoint.rotation);
        Rigidbody2D tempMeleeAtackRig = tempMeleeAtack.GetComponent<Rigidbody2D>();
        Vector3 mousePosition = GetMousePosition();
        tempMeleeAtackRig.velocity = (mousePosition - transform.position).normalized * meleeAttackCollSpeed;
        Destroy(tempMeleeAtack, 0.5f);

        yield return new WaitForSeconds(meleeAttackRate);

        meleeWeaponGFX.SetActive(false);
        weaponManager.SetActiveWeaponGFX(true);
        canShoot = true;


    }

    //helper
    private void OnDrawGizmosSelected()
    {
        // Editor preview of the melee range, skipped until the attack point is assigned.
        if (meleeAttackPoint == null)
        {
            return;
        }

        Gizmos.DrawWireSphere(meleeAttackPoint.position, meleeAttackRange);
    }

    void Shoot()
    {
        // WeaponShoot spends a round and spawns the bullet; it returns false on an empty magazine,
        // so no animation or sound plays.
        if (weaponManager.WeaponShoot())
        {
            Game.game.ui.SetAmmoText();
            anim.SetTrigger("shoot");
            // Shoot sounds are indexed by weaponType, so shootSound needs one clip per weapon
            // kind.
            audioSource.PlayOneShot(shootSound[weaponManager.currentWeapon.weaponType]);
        }
    }

    IEnumerator Reload()
    {
        // WeaponReload moves rounds from the reserve to the magazine immediately; the wait only
        // delays when firing resumes.
        if (weaponManager.WeaponReload())
        {
            canShoot = false;
            anim.SetTrigger("reload");
            audioSource.PlayOneShot(reloadSound);
            float reloadTime = weaponManager.GetWeaponReloadTime();
            yield return new WaitForSeconds(reloadTime);
            canShoot = true;

            Game.game.ui.SetAmmoText();
        }
    }

    public void ChangeToNewWeapon(int value)
    {
        // ChangeWeapon fails when the weapon isn't owned or is already equipped, which skips the
        // animation, sound and UI refresh.
        if (weaponManager.ChangeWeapon(value))
        {
            anim.SetTrigger("change weapon");
            audioSource.PlayOneShot(changeWeaponSound);

            // Apply the new sprite and fire point before the UI reads the new weapon.
            weaponManager.SetUpWeapon();
            Game.game.ui.SetUpWeaponUI();
            Game.game.ui.SetAmmoText();
        }
    }

    public void ChangeArmor(int value)
    {
        armorSpriteRenderer.sprite = armorGFX[value];
    }

    public void UpgradeArmor()
    {
        // Advances one level and refills health to the new maximum; armorLevel + 1 must exist in
        // armorHealth. Example: armorHealth {100, 150} at level 0 gives level 1 and health 150.
        // The sprite is set separately through ChangeArmor.
        armorLevel += 1;
        maxHealth = armorHealth[armorLevel];
        currentHealth = maxHealth;
        Game.game.ui.SetHealthSliderMaxValue(maxHealth);
        Game.game.ui.SetHealthSliderValue(currentHealth);
    }

    public Vector3 GetMousePosition()
    {
        return mousePos;
    }

    float GetAngle()
    {
        // Assigning the Vector3 difference to a Vector2 drops z.
        Vector2 relative = mousePos - transform.position;

        // Atan2 gives the cursor's direction in degrees from -180 to 180, with 0 pointing right
        // and 90 pointing up.
        return Mathf.Atan2(relative.y, relative.x) * Mathf.Rad2Deg;
    }

    void PlayerFlip()
    {
        Vector3 rotation = transform.rotation.eulerAngles;

        float angle = GetAngle();

        // Beyond ±90 the cursor is left of the player, so the sprite is turned 180° about y to
        // face left.
        if (angle > 90f || angle < -90f)
        {
            rotation.y = 180f;
            GFX.transform.rotation = Quaternion.Euler(rotation);
        }
        else if (angle < 90f || angle > -90f)
        {
            rotation.y = 0f;
            GFX.transform.rotation = Quaternion.Euler(rotation);
        }
    }


    Quaternion WeaponRotation()
    {
        float angle = GetAngle();

        if (angle > 90f || angle < -90f)
        {
            // Aiming left rotates the weapon past 90°, which would show it upside down; flipping
            // local y keeps it upright. Example: angle 135 gives scale y -1.
            weaponPos.localScale = new Vector3(1f, -1f, 0f);
        }
        else if (angle < 90f || angle > -90f)
        {
            weaponPos.localScale = new Vector3(1f, 1f, 0f);
        }

        // Rotation about z by the cursor angle; FixedUpdate eases the weapon toward it.
        return Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public void TakeDamage(int dmg)
    {
        // Damage that would bring health to zero or below kills instead of subtracting. Example:
        // 10 health and 10 damage leads to Die.
        if (currentHealth - dmg <= 0)
        {
            Die();
        }
        else
        {
            audioSource.PlayOneShot(woundSound);
            currentHealth -= dmg;
            Game.game.ui.SetHealthSliderValue(currentHealth);
        }
    }

    void ConsumeHealthPotion()
    {
        // Does nothing with zero potions; a potion restores health to the maximum however much was
        // missing.
        if(currentHealthPotions > 0)
        {
            // The bottle shows for 2 s in its own coroutine while the healing applies at once.
            StartCoroutine(DrinkPotion());
            anim.SetTrigger("consumePotion");
            audioSource.PlayOneShot(consumePotionSound);
            currentHealth = maxHealth;
            currentHealthPotions--;
            Game.game.ui.SetHealthSliderValue(currentHealth);
            Game.game.ui.SetHealthPotionsUI();
        }
    }

    IEnumerator DrinkPotion()
    {
        bottle.SetActive(true);
        yield return new WaitForSeconds(2f);
        bottle.SetActive(false);
    }

    public bool CanAddHealthPotion()
    {
        // True while below the cap; Trade checks this before charging.
        if(currentHealthPotions < maxHealthPotions)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetCurrentHealthPotions()
    {
        return currentHealthPotions;
    }

    public int GetMaxHealthPotions()
    {
        return maxHealthPotions;
    }

    public void AddHealthPotion()
    {
        // No cap check here; Trade calls CanAddHealthPotion first.
        currentHealthPotions += 1;
        Game.game.ui.SetHealthPotionsUI();
    }

    public int GetMoneyAmount()
    {
        return money;
    }

    public void AddMoney(int value)
    {
        money += value;
    }

    public bool SubtractMoney(int value)
    {
        // Checks and deducts together: on false, money is unchanged, so callers can gate a
        // purchase on the result.
        if (money >= value)
        {
            money -= value;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void FreezeMovement(bool value)
    {
        // Turning off simulated takes the body out of physics, so it stops moving and colliding.
        rig.simulated = !value;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Each coin adds one and is destroyed on touch.
        if(coll.tag == "Coin")
        {
            money += 1;
            Destroy(coll.gameObject);

        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        // Stay fires every physics step while overlapping, so the flags are set again each step; a
        // closed waypoint never enables Use.
        if (coll.tag == "Waypoint")
        {
            if(coll.GetComponent<Waypoint>().isOpen == true)
            {
                canUseWaypoint = true;
                waypointDirection = coll.GetComponent<Waypoint>().waypointDirection;
                Game.game.ui.SetTextHelp(true);
            }
        }

        if(coll.tag == "Trader")
        {
            canTrade = true;
            // Remember this trader so the Use handler can open its Trade menu.
            tradeMan = coll.gameObject;
            Game.game.ui.SetTextHelp(true);
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // Leaving clears the flag and hides the hint; waypointDirection and tradeMan keep their
        // last values but go unread until the next overlap.
        if (coll.tag == "Waypoint")
        {
            canUseWaypoint = false;
            Game.game.ui.SetTextHelp(false);
        }

        if(coll.tag == "Trader")
        {
            canTrade = false;
            Game.game.ui.SetTextHelp(false);
        }
    }

    void Die()
    {
        // Stop physics first, then zero health for the HUD, play the effects and start the death
        // screen; disabling this component last stops further input.
        FreezeMovement(true);
        currentHealth = 0;
        Game.game.ui.SetHealthSliderValue(currentHealth);
        GameObject deathEff = Instantiate(deathEffect, transform.position, Quaternion.identity);
        Destroy(deathEff, 2f);
        anim.SetBool("death", true);
        // The coroutine is started on the UI component, so its lifetime is tied to that object,
        // not to the player.
        Game.game.ui.StartCoroutine(Game.game.ui.DeathScreen());
        GetComponent<Player>().enabled = false;
    }

    public void SetLoadedValues(PlayerData data)
    {
        // Copies saved state; Start later keeps a nonzero currentHealth but recomputes maxHealth
        // from armorLevel.
        money = data.money;
        armorLevel = data.armorLevel;
        currentHealth = data.currentHealth;
        maxHealth = data.maxHealth;
        currentHealthPotions = data.currentHealthPotion;

        print("Set loaded value succesfull!");
    }

    public PlayerData GetSavedValues(PlayerData data)
    {
        // Writes into the passed object and returns that same object.
        data.money = money;
        data.armorLevel = armorLevel;
        data.currentHealth= currentHealth;
        data.maxHealth = maxHealth;
        data.currentHealthPotion = currentHealthPotions;

        print("Saved value money: " + money);

        return data;
    }
}
