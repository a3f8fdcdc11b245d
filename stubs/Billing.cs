// Stands in for the store's billing service, which cannot be had here: every purchase comes back
// unpaid. Only the tests set paid.
using UnityEngine;

public static class Billing
{
    internal static bool paid;

    public static bool Purchase(string sku)
    {
        Debug.Log("Billing: " + sku + (paid ? " paid" : " not paid"));
        return paid;
    }
}
