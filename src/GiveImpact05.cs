/*
 * Times an Ability05 block. After timeImpact seconds it resets the opposite side's cut to 0
 * (medImpact for a VirusMoving parent, virusImpact for a PillMoving one) and destroys the parent.
 */
using UnityEngine;

public class GiveImpact05 : MonoBehaviour
{
    private Controller controller;
    public float timeImpact;
    public GameObject parent;

    private void Awake()
    {
        controller = GameObject.Find("Controller").GetComponent<Controller>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timeImpact > 0)
        {
            timeImpact -= Time.deltaTime;
        }
        else
        {
            if (parent.GetComponent<VirusMoving>())
                controller.medImpact = 0;
            if (parent.GetComponent<PillMoving>())
                controller.virusImpact = 0;
            Destroy(parent);
        }
    }
}
