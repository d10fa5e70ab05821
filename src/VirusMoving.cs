/*
 * Projectile spawned by a hot bar button. Each frame it moves toward the People object at 2 units
 * per second, and on its first collision it applies the effect named by ability, using impact and
 * time. Ability02 and Ability05 hide themselves and hand timing to an added GiveImpact component,
 * while the others apply at once and destroy themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class VirusMoving : MonoBehaviour
{
    Controller controller;
    DrawAbilityDescription drawDescription;
    GameObject people;

    public string ability;
    public float impact, time;
    

    void Awake()
    {
        controller = GameObject.Find("Controller").GetComponent<Controller>();
        drawDescription = controller.drawDescription;
        people = GameObject.Find("People");
        
    }

    void Start()
    {
        // Registered in Start because the spawner sets ability only after Instantiate has already
        // run Awake.
        if (ability == "Ability02")
        {
            controller.virus02Objects.Add(this.gameObject);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (people)
        {
            transform.position = Vector2.MoveTowards(transform.localPosition, people.transform.position, Time.deltaTime * 2);
        }
        else
        {
            // Without People only this component is removed, so the object stops moving but stays
            // in the scene.
            Destroy(this);
        }
        
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        switch (ability)
        {
            case "Ability01":
                // The impact is reduced by virusImpact as a percentage; for example, impact 20
                // with virusImpact 25 lowers immunity by 15.
                controller.ChangeImmunity(-(impact * (100 - controller.virusImpact) / 100));
                Destroy(this.gameObject);
                break;

            case "Ability02":
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<CircleCollider2D>().enabled = false;
                // The object stays alive, invisible and without a collider, as GiveImpact02's
                // parent, so it cannot collide again.
                this.gameObject.AddComponent<GiveImpact02>();
                GetComponent<GiveImpact02>().valueImpact = -impact;
                GetComponent<GiveImpact02>().timeImpact = time;
                GetComponent<GiveImpact02>().parent = this.gameObject;
                break;
            
            case "Ability03":
                controller.medImpact = impact;
                Destroy(this.gameObject);
                break;

            case "Ability04":
                for (int i = 0; i < controller.pill02Objects.Count; i++)
                {
                    Destroy(controller.pill02Objects[i]);
                }
                controller.virusImpact = 0;
                Destroy(this.gameObject);
                break;

            case "Ability05":
                controller.medImpact = 100f;
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<CircleCollider2D>().enabled = false;
                this.gameObject.AddComponent<GiveImpact05>();
                // Here impact serves as the duration.
                GetComponent<GiveImpact05>().timeImpact = impact;
                GetComponent<GiveImpact05>().parent = this.gameObject;
                break;

            case "Ability06":
                // Flips immunity around 100, so 30 becomes 70.
                controller.immunity = 100 - controller.immunity;
                controller.ChangeImmunity(0f);
                Destroy(this.gameObject);
                break;

            default:
                break;
        }

    }
}
