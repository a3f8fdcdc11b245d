/*
 * Lets the player throw the held item by charging force while the pointer is over this button and
 * releasing it when the pointer leaves. Throwing takes the held item from pickupItem's shared
 * state, removes it from inHandItems and updates the shuffle and drop buttons.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class Dropitem : MonoBehaviour , IPointerDownHandler , IPointerUpHandler , IPointerEnterHandler, IPointerExitHandler
{
    float force;
    [SerializeField]
    private Image powerDisPlayer;

    [SerializeField]
    private float minimumForce;
    [SerializeField]
    private float MaxForce;
    [SerializeField]
    private float increment = 1;

    public void OnPointerDown(PointerEventData eventData)
    {       
    }
    /// <summary>
    /// Every 0.2 s this shows the current charge, then raises it; with minimum 0, max 10 and
    /// increment 1 the bar reads 0, 0.1 … 0.9 and the loop ends once force reaches 10.
    /// </summary>
    IEnumerator AddForce()
    {
        do
        {
            yield return new WaitForSeconds(0.2f);
            powerDisPlayer.fillAmount = force/MaxForce;
            force += increment;
        } while (force<MaxForce);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    void DelayToActiveOtherItemAfterThrough()
    {
        gameObject.SetActive(pickupItem.SetPickedItem());
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("Pointer is pressed");
        // Each hover restarts the charge from minimumForce and clears the bar.
        force = minimumForce;
        powerDisPlayer.fillAmount = 0;
        StartCoroutine(AddForce());        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Stops charging, so the impulse uses whatever force was reached.
        StopAllCoroutines();
        powerDisPlayer.fillAmount = 0;
        GameObject itemToDrop = pickupItem.GetPickedItem(); 
        if (itemToDrop)
        {
            // Layer 0, collider and physics restore the item as a world object before the impulse
            // is applied along the camera's forward axis.
            itemToDrop.layer = 0;
            itemToDrop.GetComponent<Collider>().enabled = true;
            Rigidbody item = itemToDrop.GetComponent<Rigidbody>();
            item.isKinematic = false;
            item.AddForce(Camera.main.transform.forward * force, ForceMode.Impulse);
            itemToDrop.transform.parent = null;
            pickupItem.inHandItems.Remove(itemToDrop);
            // One item or none left means there is nothing to cycle through.
            if (pickupItem.inHandItems.Count <= 1)
            {
                UIController.instence.ShuffleButton.SetActive(false);         
            }
            gameObject.SetActive(false);
            // After 0.5 s, the helper shows this button again only if SetPickedItem found another
            // carried item to hold.
            Invoke("DelayToActiveOtherItemAfterThrough", 0.5f);
        }
        else
        {
            gameObject.SetActive(false);            
        }
    }
}
