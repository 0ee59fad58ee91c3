// Stand-in for the in-app billing wrapper JInApp: there is no store here, so every purchase
// answers unpaid and nothing is restored; it never calls a purchase back.
using UnityEngine;

public class JInApp : MonoBehaviour
{
    public static JInApp instance;

    void Awake()
    {
        instance = this;
    }

    public void PurchaseItem(int itemNo)
    {
        Debug.Log("Billing: item " + itemNo + " not paid");
    }

    public void RestorePurchases()
    {
        Debug.Log("Billing: no purchases to restore");
    }
}
