using UnityEngine;

public class Projectile : MonoBehaviour
{
    [Header("General")]
    [HideInInspector] public int damage;
    [HideInInspector] public float followSpeed; // when set, the projectile homes on the player at this speed
    [HideInInspector] public Rigidbody2D rig;
    [SerializeField] float lifeTime;

    private void Awake()
    {
        rig = GetComponent<Rigidbody2D>();
        Destroy(gameObject, lifeTime);
    }

    private void Update()
    {
        if (followSpeed > 0f && Game.game.player)
        {
            transform.position = Vector3.MoveTowards(transform.position, Game.game.player.transform.position, followSpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.GetComponent<Enemy>())
        {
            coll.GetComponent<Enemy>().TakeDamage(damage);
            Destroy(gameObject);
        }
        else if (coll.GetComponent<Player>())
        {
            coll.GetComponent<Player>().TakeDamage(damage);
            Destroy(gameObject);
        }
    }
}
