/*
 * Forwards each 2D trigger entry, with this collider's colliderType, to the FidgetPlayer on this
 * object or above it.
 */
using UnityEngine;

public class FidgetPlayerCollider : MonoBehaviour
{
    public string colliderType = "Eat";

    private void OnTriggerEnter2D(Collider2D collision)
    {
        GetComponentInParent<FidgetPlayer>().OnTriggerEnter2DS(collision, colliderType);
    }
}
