/*
 * Each tick, casts a ray from the main camera through the mouse position, at most 50 units long
 * and only against layerMask. If the hit collider has an enabled InteractionObject, the object
 * from its getObject becomes the shared PlayerPerception focus, along with whether that object is
 * within touch range. The focus is cleared if the mouse is over the inventory, the ray misses, or
 * the hit has no enabled InteractionObject. Start must run before ticked, because it caches the
 * perception.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerPerception))]
public class CtrlMouseLook : CtrlBase
{
    private PlayerPerception perception;

    private RaycastHit focusObject;

    public LayerMask layerMask;

    private InteractionObject catchedObject;

    public void Start()
    {
        Manager.playerControllers.Add(this);
        perception = GetComponent<PlayerPerception>();
    }

    public override void ticked()
    {
        if (!Manager.inventory.isMouseOverInventory())
        {
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out focusObject, 50, layerMask))
            {
                if (focusObject.collider.GetComponent<InteractionObject>() != null && focusObject.collider.GetComponent<InteractionObject>().isEnabled)
                {
                    catchedObject = focusObject.collider.GetComponent<InteractionObject>().getObject();
                    // Neuer focus
                    if (perception.focusInteraction != catchedObject)
                    {
                        perception.focusInteraction = catchedObject;

                        setFocusRange();
                    }

                    else
                    {
                        setFocusRange();
                    }
                }
                else
                {
                    removeFocus();
                }
            }
            else
            {
                removeFocus();
            }
        }
        else
        {
            removeFocus();
        }
    }

    private void setFocusRange()
    {
        if (perception.focusInteraction != null)
        {
            // The comparison is strict: at distance 3 with touch range 3, focusInRange is false,
            // and at 2.9 it is true. Distance is measured from this transform, not from the
            // camera.
            perception.focusInRange = (perception.focusInteraction.transform.position - transform.position).magnitude < perception.focusInteraction.getTouchRange();
        }
    }

    private void removeFocus()
    {
        perception.focusInteraction = null;
    }
}
