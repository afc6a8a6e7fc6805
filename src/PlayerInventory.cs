/*
 * Keeps a fixed array of item slots, one of them selected as the held item, and mirrors it in a
 * row of slot images spawned under invUI at startup. Slot index i in the array is always child i
 * of invUI. Update reads the number keys and the scroll wheel to change the selection, tinting the
 * selected slot's background and showing only the selected item's object. TakeItem parents a
 * picked-up item under a child transform of the player, turns off its collider and makes its
 * rigidbody kinematic. DropHeldItem reverses this, and DestroyHeldItem removes the item and clears
 * its slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInventory : MonoBehaviour
{
    public int numberOfSlots = 5;
    public int selectedSlot;
    public PickUppable[] inventory;
    public GameObject invUI;
    public GameObject slotPrefab;
    public Color activeSlotColor;

    /// <summary>
    /// Keys 1 to 9 and then 0 map to slots 0 to 9, and Update indexes this array up to
    /// numberOfSlots, so numberOfSlots must not exceed its ten entries.
    /// </summary>
    KeyCode[] keyCodes = {
        KeyCode.Alpha1,
        KeyCode.Alpha2,
        KeyCode.Alpha3,
        KeyCode.Alpha4,
        KeyCode.Alpha5,
        KeyCode.Alpha6,
        KeyCode.Alpha7,
        KeyCode.Alpha8,
        KeyCode.Alpha9,
        KeyCode.Alpha0
    };

    Transform heldSpot;

    // current inventory item
    public PickUppable held {
        get { return inventory[selectedSlot]; }
        set { inventory[selectedSlot] = value; }
    }


    void Awake() {
        // Held items are anchored to the first child of the player's second child, so the player
        // hierarchy must keep that shape.
        heldSpot = transform.GetChild(1).GetChild(0);

        inventory = new PickUppable[numberOfSlots];
        for (int i = 0; i < numberOfSlots; i++) {
            Instantiate(slotPrefab, invUI.transform);
            // Child 0 is tinted active because selectedSlot starts at 0.
            invUI.transform.GetChild(0).GetComponent<Image>().color = activeSlotColor;
        }
    }

    void Update() {
        for (int i = 0; i < numberOfSlots; i++) { 
            // A key press selects slot i and skips the reset below for it. Every other slot is
            // tinted white and its item hidden in this same loop, which clears the old selection.
            // A heavy held item is dropped rather than kept in its slot.
            if (Input.GetKeyDown(keyCodes[i])) {
                if (held && held.isHeavy) {
                    DropHeldItem();
                }
                selectedSlot = i;
                inventory[i]?.gameObject.SetActive(true);
                invUI.transform.GetChild(i).GetComponent<Image>().color = activeSlotColor;
                continue;
            }
            if (i != selectedSlot) {
                invUI.transform.GetChild(i).GetComponent<Image>().color = Color.white;
                inventory[i]?.gameObject.SetActive(false);
            }
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f) {
            if (held && held.isHeavy) {
                DropHeldItem();
            }
            invUI.transform.GetChild(selectedSlot).GetComponent<Image>().color = Color.white;
            inventory[selectedSlot]?.gameObject.SetActive(false);
            // Scrolling down steps to the next slot and wraps around: with 5 slots, slot 4 goes to
            // 0.
            selectedSlot = (selectedSlot + 1) % numberOfSlots;
            inventory[selectedSlot]?.gameObject.SetActive(true);
            invUI.transform.GetChild(selectedSlot).GetComponent<Image>().color = activeSlotColor;
        }
        else if (Input.GetAxis("Mouse ScrollWheel") > 0f) {
            if (held && held.isHeavy) {
                DropHeldItem();
            }
            invUI.transform.GetChild(selectedSlot).GetComponent<Image>().color = Color.white;
            inventory[selectedSlot]?.gameObject.SetActive(false);
            // Adding numberOfSlots before the modulo keeps the index non-negative: slot 0 becomes
            // (0 - 1 + 5) % 5 = 4.
            selectedSlot = (selectedSlot - 1 + numberOfSlots) % numberOfSlots;
            inventory[selectedSlot]?.gameObject.SetActive(true);
            invUI.transform.GetChild(selectedSlot).GetComponent<Image>().color = activeSlotColor;
        }
        if (Input.GetButtonDown("Drop")) {
            DropHeldItem();
        }
    }

    public void DropHeldItem() {
        if (held == null) { return; }

        held.GetComponent<Collider>().enabled = true;
        // The item is unparented and placed at the player, and its rigidbody is made
        // non-kinematic, so physics takes over again.
        held.transform.parent = null;
        held.transform.position = transform.position;
        held.transform.localEulerAngles = Vector3.zero;

        ClearSlotIcon(selectedSlot);

        var rb = held.GetComponent<Rigidbody>();
        if (rb) {
            rb.isKinematic = false;
        }

        // Assigning through held empties the selected slot.
        held = null;
    }

    public void DestroyHeldItem() {
        if (held == null) { return; }

        ClearSlotIcon(selectedSlot);

        Destroy(held.gameObject);
        held = null;
    }

    public void TakeItem(PickUppable item) {
        // An empty selected slot is used first. Otherwise the first empty slot is taken, and
        // freeSlot stays -1 when every slot is full.
        int freeSlot = held ? -1 : selectedSlot;

        // find free/different slot to put item in
        if (freeSlot == -1) {
            for (int i = 0; i < numberOfSlots; i++) {
                if (inventory[i] == null) {
                    freeSlot = i;
                    break;
                }
            }
        }

        // A heavy item always replaces the held item in the selected slot, even when another slot
        // is empty.
        if (item.isHeavy) {
            freeSlot = -1;
        }

        // drop items if no free slots
        if (freeSlot == -1) {
            DropHeldItem();

            invUI.transform.GetChild(selectedSlot).GetComponent<Image>().color = activeSlotColor;
            inventory[selectedSlot]?.gameObject.SetActive(false);
            freeSlot = selectedSlot;
        }

        inventory[freeSlot]?.gameObject.SetActive(true);

        inventory[freeSlot] = item;

        // When freeSlot differs from selectedSlot, the item is still moved to heldSpot, and the
        // next Update hides it because its slot is not selected.
        item.GetComponent<Collider>().enabled = false;

        item.transform.parent = heldSpot;
        item.transform.localPosition = Vector3.zero;
        item.transform.localEulerAngles = Vector3.zero;

        // The icon comes from the first SpriteRenderer among the item's children, inactive ones
        // included, so every item needs one.
        SetSlotIcon(item.GetComponentInChildren<SpriteRenderer>(true).sprite, freeSlot);

        var rb = item.GetComponent<Rigidbody>();
        if (rb) {
            rb.isKinematic = true;
        }
    }

    public void SetSlotIcon(Sprite sprite, int index) {
        // The icon image is the first child of each slot object. ClearSlotIcon hides it by setting
        // it transparent.
        var image = invUI.transform.GetChild(index).GetChild(0).GetComponent<Image>();
        image.sprite = sprite;
        image.color = new Color(255, 255, 255, 255);
    }

    private void ClearSlotIcon(int index) {
        var image = invUI.transform.GetChild(index).GetChild(0).GetComponent<Image>();
        image.sprite = null;
        image.color = Color.clear;
    }

}
