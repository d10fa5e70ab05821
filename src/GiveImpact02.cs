/*
 * Applies a timed immunity change for an Ability02 object. While timeImpact is above zero,
 * valueImpact per second is added each frame. The change is cut by virusImpact percent when the
 * parent has VirusMoving and by medImpact percent otherwise. Once the time runs out, the parent is
 * destroyed.
 */
using UnityEngine;

public class GiveImpact02 : MonoBehaviour
{
    private Controller controller;
    public float valueImpact;
    public float timeImpact;
    public GameObject parent;

    private void Awake()
    {
        controller = GameObject.Find("Controller").GetComponent<Controller>();
    }

    // Update is called once per frame
    void Update()
    {
        if(timeImpact > 0)
        {
            timeImpact -= Time.deltaTime;
            if (parent.GetComponent<VirusMoving>())
                controller.ChangeImmunity(valueImpact
                    * (100f - controller.virusImpact) / 100f * Time.deltaTime);
            else
                controller.ChangeImmunity(valueImpact
                    * (100f - controller.medImpact) / 100f * Time.deltaTime);
        }
        else
        {
            Destroy(parent);
        }
    }
}
