using UnityEngine;

public class InAppManager : MonoBehaviour
{
    public static InAppManager Instance;

    [SerializeField]
    private string[] productIds;
    [SerializeField]
    private int[] productCash;

    void Awake()
    {
        Instance = gameObject.GetComponent<InAppManager>();
    }

    /// <summary>
    /// A paid purchase adds the cash that the product list gives for the SKU.
    /// </summary>
    public void PurchaseCall(string sku)
    {
        if (!Billing.Purchase(sku))
        {
            Debug.Log("Purchase of " + sku + " failed");
            return;
        }
        int index = System.Array.IndexOf(productIds, sku);
        if (index != -1)
        {
            PrefsManager.setTotalCash(productCash[index]);
        }
    }
}
