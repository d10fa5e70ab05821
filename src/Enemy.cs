/*
 * Drives one hostile unit: health and damage are scaled by difficulty at start, then each frame it
 * targets the player, walks toward it until within attackRange, and attacks on a cooldown by
 * shooting or striking depending on its type. FixedUpdate turns the graphics and optional weapon
 * toward the target through GetAngle. On death it removes itself from the wave manager's live
 * list, which is how a wave learns it has been cleared.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [Header("General")]
    [SerializeField] EnemyType type;
    [SerializeField] int health;
    [SerializeField] int damage;
    [SerializeField] float moveSpeed;
    GameObject target;

    [Header("Weapon")]
    [SerializeField] float attackRate;
    /// <summary>
    /// Keeps counting while chasing, so an enemy arriving after a long walk can attack at once.
    /// </summary>
    float attackTimer;
    [SerializeField] float attackRange;
    [SerializeField] float meleeRecoil;

    [SerializeField] float projectileSpeed;
    [SerializeField] GameObject projectilePrefab;
    [SerializeField] Transform firePoint;

    [SerializeField] bool rotateWeapon;
    [SerializeField] Transform weaponPos;
    [SerializeField] float rotationSpeed;

    [Header("GFX")]
    [SerializeField] Transform GFXPos;
    [Space]
    [Header("Animator")]
    [SerializeField] Animator anim;

    [Header("FX")]
    [SerializeField] GameObject hitParticleEffect;
    [SerializeField] GameObject deathParticleEffect;
    [SerializeField] GameObject deadObject;

    [Header("Other")]
    [SerializeField] Rigidbody2D rig;

    private void Start()
    {
        rig = GetComponent<Rigidbody2D>();

        // Scaled once, e.g. health 10 at difficult 1.2 becomes 12; later difficulty changes don't
        // touch enemies already spawned.
        health = Mathf.RoundToInt(health * Game.game.difficult);
        damage = Mathf.RoundToInt(damage * Game.game.difficult);
    }

    void Update()
    {
        attackTimer += Time.deltaTime;
        if (target != null)
        {
            if (Vector3.Distance(transform.position, target.transform.position) > attackRange)
            {
                ChaseTarget();
                anim.SetFloat("moveSpeed", 1);
            }
            else
            {
                if (attackTimer >= attackRate)
                {
                    attackTimer = 0;
                    Attack();
                }
                anim.SetFloat("moveSpeed", 0);
            }
        }
        else
        {
            // Rechecked each frame while there is no target; with no player the body's physics
            // simulation is switched off.
            if (Game.game.player)
                target = Game.game.player.gameObject;
            else
                rig.simulated = false;
        }
    }

    private void FixedUpdate()
    {

        if (target != null)
        {
            EnemyFlip();

            if (rotateWeapon)
            {
                // Inside FixedUpdate Time.deltaTime returns the fixed step, so the weapon eases
                // toward the aim by rotationSpeed times that step per tick.
                weaponPos.rotation = Quaternion.Lerp(weaponPos.rotation, WeaponRotation(), rotationSpeed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Degrees from this enemy to the target, −180 to 180: a target straight left gives 180,
    /// straight above gives 90.
    /// </summary>
    float GetAngle()
    {
        Vector3 dir = target.transform.position - transform.position;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        return angle;
    }

    void EnemyFlip()
    {
        Vector3 enemyRot = transform.rotation.eulerAngles;
        float angle = GetAngle();
        // Beyond ±90 the target lies to the left, so the graphics turn 180° about Y.
        if (angle > 90 || angle < -90)
        {
            enemyRot.y = 180;
            GFXPos.transform.rotation = Quaternion.Euler(enemyRot);
        }
        else if (angle < 90 || angle > -90)
        {
            enemyRot.y = 0;
            GFXPos.transform.rotation = Quaternion.Euler(enemyRot);
        }
    }

    Quaternion WeaponRotation()
    {
        float angle = GetAngle();

        // Mirroring on Y when aiming left keeps the weapon from being drawn upside down once
        // rotated past 90°.
        if (angle > 90 || angle < -90)
        {
            weaponPos.localScale = new Vector3(1, -1, 0);
        }
        else if (angle < 90 || angle > -90)
        {
            weaponPos.localScale = new Vector3(1, 1, 0);
        }

        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        return rotation;
    }

    public void SetTarget()
    {
        if (Game.game.player.gameObject != null)
            target = Game.game.player.gameObject;
    }

    void ChaseTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, moveSpeed * Time.deltaTime);
    }

    public void SetTarget(GameObject trg)
    {
        target = trg;
    }
    void Attack()
    {
        if (type == EnemyType.Mage || type == EnemyType.Shooter)
        {
            Shoot();
        }
        else if (type == EnemyType.Melee)
        {
            Melee();
        }
    }
    void Shoot()
    {
        Projectile pr = Instantiate(projectilePrefab, firePoint.position, firePoint.rotation).GetComponent<Projectile>();
        pr.damage = damage;
        // Mage projectiles get a follow speed; others get a fixed velocity toward the target's
        // current position, measured from the enemy's centre.
        if (type != EnemyType.Mage)
        {
            pr.rig.velocity = (target.transform.position - transform.position).normalized * projectileSpeed;
        }
        else
        {
            pr.followSpeed = projectileSpeed;
        }
    }

    void Melee()
    {
        Game.game.player.TakeDamage(damage);
        // Damage goes straight to the player, then the enemy is pushed away from the target by
        // meleeRecoil.
        rig.AddForce((target.transform.position - transform.position).normalized * -meleeRecoil * Time.deltaTime);
    }

    public void TakeDamage(int dmg)
    {
        // Health 12 taking 5 leaves 7 and shows a hit effect; taking 12 or more dies without it.
        if (health - dmg <= 0)
        {
            Die();
        }
        else
        {
            Instantiate(hitParticleEffect, transform.position, transform.rotation);
            health -= dmg;
        }
    }

    void Die()
    {
        Game.game.waveManager.curEnemies.Remove(gameObject);

        // Effects clean themselves up: death particles after 2 s, the dead object after 1 s.
        Destroy(Instantiate(deathParticleEffect, transform.position, Quaternion.identity), 2);
        Destroy(Instantiate(deadObject, transform.position, Quaternion.identity), 1);
        Destroy(gameObject);
    }
}
