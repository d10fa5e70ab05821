/*
 * A medication projectile that moves toward the People object at 2 units per second. On collision
 * it applies the effect named by ability to Controller's shared state. Abilities 01, 03, 04 and 06
 * take effect at once and destroy the object. Abilities 02 and 05 hide the sprite and collider and
 * hand the timing to an added GiveImpact02 or GiveImpact05, which destroys the object later.
 */
using UnityEngine;

public class PillMoving : MonoBehaviour
{
    private Controller controller;
    private DrawAbilityDescription drawDescription;
    private GameObject people;
    public string ability;
    public float impact;
    public float time;

    private void Awake()
    {
        controller = GameObject.Find("Controller").GetComponent<Controller>();
        drawDescription = controller.drawDescription;
        people = GameObject.Find("People");

    }

    private void Start()
    {
        // Registered in Start rather than Awake, so ability is read after it has been set.
        if(ability == "Ability02")
            controller.pill02Objects.Add(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (people)
            transform.position = Vector2.MoveTowards(transform.localPosition
            , people.transform.position, Time.deltaTime * 2);
        else
            Destroy(this);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        switch (ability)
        {
            case "Ability01":
                // Cut by medImpact percent: impact 5 with medImpact 10 adds 4.5.
                controller.ChangeImmunity(impact * (100f - controller.medImpact) / 100f);
                Destroy(this.gameObject);
                break;
            case "Ability02":
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<CircleCollider2D>().enabled = false;
                // The object stays alive while hidden; GiveImpact02 applies impact per second for
                // time seconds and then destroys it.
                this.gameObject.AddComponent<GiveImpact02>();
                GetComponent<GiveImpact02>().valueImpact = impact;
                GetComponent<GiveImpact02>().timeImpact = time;
                GetComponent<GiveImpact02>().parent = this.gameObject;
                break;
            case "Ability03":
                // This assigns rather than adds, so the latest Ability03 pill decides the cut
                // applied to virus effects.
                controller.virusImpact = impact;
                Destroy(this.gameObject);
                break;
            case "Ability04":
                foreach(GameObject v in controller.virus02Objects)
                {
                    Destroy(v);
                }
                controller.medImpact = 0;
                Destroy(this.gameObject);
                break;
            case "Ability05":
                // Setting virusImpact to 100 zeroes virus effects. Here impact is used as the
                // duration in seconds before GiveImpact05 resets it to 0.
                controller.virusImpact = 100;
                GetComponent<SpriteRenderer>().enabled = false;
                GetComponent<CircleCollider2D>().enabled = false;
                this.gameObject.AddComponent<GiveImpact05>();
                GetComponent<GiveImpact05>().timeImpact = impact;
                GetComponent<GiveImpact05>().parent = this.gameObject;
                break;
            case "Ability06":
                // Mirrors immunity, so 30 becomes 70; ChangeImmunity(0) then clamps the value and
                // redraws the label.
                controller.immunity = 100f - controller.immunity;
                controller.ChangeImmunity(0);
                Destroy(this.gameObject);
                break;
        }
    }
}
