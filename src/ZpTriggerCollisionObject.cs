/*
 * Maps this object's Type to a vehicle event and applies it to any entering vehicle, unless that
 * vehicle has m_OnItemEffectDragonRush set. The three COLLIDE entries send the COLLIDE event with
 * a value equal to their own enum value.
 */
using UnityEngine;

public class ZpTriggerCollisionObject : MonoBehaviour
{
    public ObjectType Type = ObjectType.NONE;

    public enum ObjectType
    {
        NONE            = 0,
        BANANA          = 1,
        HAMMER          = 2,
        HAMMERUP        = 3,
        MISSILE         = 4,
        COLLIDE2F       = 5,
        COLLIDE2R       = 6,
        COLLIDE2L       = 7,
    }

    public void OnTriggerEnter(Collider InOther)
    {
        // NONE and any unlisted Type fall back to the hammer-hit event with value 0.
        ZpVehicleEvent.Type actionType   = ZpVehicleEvent.Type.ITEM_HAMMER_HITTED;
        int                 actionValue1 = 0;

        switch (Type)
        {
        case (ObjectType.BANANA):
            actionType = ZpVehicleEvent.Type.ITEM_ANI_BANANA_HIT1;
            break;
        case (ObjectType.HAMMER):
            actionType = ZpVehicleEvent.Type.ITEM_HAMMER_HITTED;
            break;
        case (ObjectType.HAMMERUP):
            actionType = ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED;
            break;
        case (ObjectType.MISSILE):
            actionType = ZpVehicleEvent.Type.ITEM_ANI_MISSILE_HIT1;
            break;
        case (ObjectType.COLLIDE2F):
            actionType   = ZpVehicleEvent.Type.COLLIDE;
            // The values 5, 6 and 7 match COLLIDE2F, COLLIDE2R and COLLIDE2L in the enum.
            actionValue1 = 5;
            break;
        case (ObjectType.COLLIDE2R):
            actionType   = ZpVehicleEvent.Type.COLLIDE;
            actionValue1 = 6;
            break;
        case (ObjectType.COLLIDE2L):
            actionType   = ZpVehicleEvent.Type.COLLIDE;
            actionValue1 = 7;
            break;
        }

        // The entering collider is expected to have an attached rigidbody; only a missing vehicle
        // script on it is checked.
        ZpVehicleBase vbHit = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
        if(vbHit && !vbHit.m_OnItemEffectDragonRush)
        {
            vbHit.CollisionObjectProcess(actionType, actionValue1);
        }
    }
}
