/*
 * Hides the held item and shows the next one in inHandItems, wrapping around: with three items,
 * holding index 2 moves to index 0.
 */
using UnityEngine;

public class shuffleItem : MonoBehaviour {
    public void NextItem()
    {
        GameObject heldItem = pickupItem.GetPickedItem();
        if (heldItem)
        {
            heldItem.SetActive(false);
            int i = (pickupItem.inHandItems.IndexOf(heldItem) + 1) % pickupItem.inHandItems.Count;
            pickupItem.inHandItems[i].SetActive(true);
            pickupItem.SetPickedItem(pickupItem.inHandItems[i]);
        }
    }
}
