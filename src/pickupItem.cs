/*
 * The pickup button's logic. Task calls SetItemToPic to stage an item. btnPickupItem either puts
 * the item in the player's hand or completes its task directly. The static inHandItems list and
 * _itemToHold are shared with Dropitem and shuffleItem: the list holds every carried item and
 * _itemToHold is the visible one.
 */
using System.Collections.Generic;
using UnityEngine;

public class pickupItem : MonoBehaviour {
    public GameObject playerCenterPoint;
    public static List<GameObject> inHandItems = new List<GameObject>();
    static GameObject _itemToPic;
    static GameObject _itemToHold;
    bool _showAfterPick;

    private void Awake()
    {
        // Recreating the static list per scene keeps items from a previous load out of the hand.
        inHandItems = new List<GameObject>();
    }

    public void btnPickupItem()
    {
        if (_showAfterPick)
        {
            _itemToPic.layer = 22;
            // Disabling the collider and making the body kinematic lets the item ride the hand
            // point without colliding or falling.
            _itemToPic.GetComponent<Collider>().enabled = false;
            Rigidbody rb = _itemToPic.GetComponent<Rigidbody>();
            if (rb)
            {
                rb.isKinematic = true;
            }
           
            _itemToPic.transform.parent = playerCenterPoint.transform;
            _itemToPic.transform.localPosition = Vector3.zero;
            _itemToPic.transform.localRotation = Quaternion.identity;
            // The old held item stays in the list but is hidden, so only the new one shows.
            if (_itemToHold != null)
            {
                _itemToHold.SetActive(false);
            }
            inHandItems.Add(_itemToPic);
            // Two or more carried items enable cycling.
            if (inHandItems.Count > 1)
            {
                UIController.instence.ShuffleButton.SetActive(true);
            }
            _itemToHold = _itemToPic;
            UIController.instence.dropButtun.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            // Non-hand items complete their task immediately; the staged object must carry a Task.
            _itemToPic.GetComponent<Task>().Pickitem();
        }
        gameObject.SetActive(false);
    }

    public void SetItemToPic(GameObject item , bool showAfterPicking = false)
    {
        _showAfterPick = showAfterPicking;
        _itemToPic = item;
    }

    public static GameObject GetPickedItem()
    {
        return _itemToHold;
    }

    /// <summary>
    /// Dropitem calls this after a throw. With [A, B, C] and C thrown, the list is [A, B] and B
    /// becomes held and visible. The return value reports whether anything is left.
    /// </summary>
    public static bool SetPickedItem()
    {
        if (inHandItems.Count > 0)
        {
            _itemToHold = inHandItems[inHandItems.Count - 1];
            _itemToHold.SetActive(true);
            return true;
        }
        _itemToHold = null;
        return false;
    }

    public static void SetPickedItem(GameObject item)
    {
        _itemToHold = item;
    }
}
