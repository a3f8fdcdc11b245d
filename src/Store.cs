/*
 * Forwards a product id to AddsManager's purchase call, and closes itself.
 */
using UnityEngine;

public class Store : MonoBehaviour {

	public void InAppPurchase(string ia_sku)
    {
        AddsManager.Instance.InappPurchase(ia_sku) ;
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
