/*
 * Drives the player's interaction each frame. A mouse raycast against layer 9 picks a
 * SelectableObject, which becomes currentlySelected only within interactionRadius. Fire1 runs that
 * object's Action, or with nothing selected the held item's ItemAction; Fire2 shows the object's
 * description as a thought bubble. Health regenerates one point per healRate seconds while below
 * maxHp and is drawn as hearts worth two points each. The held-item pivot turns toward the
 * cursor's point on the ground plane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAction : MonoBehaviour
{
    private SpriteRenderer selection;
    private PlayerInventory inventory;
    private SelectableObject currentlySelected;
    public int maxHp;
    public int hp;
    public float healRate;
    public float interactionRadius = 3f;
    public GameObject thoughtPrefab; // Prefab for the thought bubble UI element
    public AudioSource audioSource;
    public AudioClip hurtSound;
    public GameObject loseUI;

    [HideInInspector]
    public Transform heldParent;

    public Sprite selectionnear;
    public Sprite selectionfar;

    // HP UI
    public GameObject hpUI;
    public GameObject heartPrefab;

    
    public Sprite heartFull;
    public Sprite heartHalf;
    public Sprite heartEmpty;

    // Body
    public GameObject deadBody;

    float healTimer;

    void Awake()
    {
        selection = GameObject.FindGameObjectWithTag("Selection").GetComponent<SpriteRenderer>();
        inventory = GetComponent<PlayerInventory>();
        selection.gameObject.SetActive(false);
        // Pivot for held items; it is rotated toward the cursor every frame and Gun reads its
        // angle.
        heldParent = transform.GetChild(1);

        hp = maxHp;
        // One heart per two hit points; integer division drops an odd point, so maxHp 7 gives 3
        // hearts.
        for(int i = 0; i < maxHp/2; i++){
            Instantiate(heartPrefab, hpUI.transform);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Object selection
        RaycastHit hit;

        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << 9))
        {
            var selected = hit.collider.GetComponent<SelectableObject>();
            // A hit on something without a SelectableObject leaves the previous selection
            // unchanged.
            if(selected)
            {
                HoveredObject(selected);
            }
        }
        else
        {
            HoveredObjectExit();
        }

        // Object use / throw
        if(Input.GetButtonDown("Fire1"))
        {   
            if(currentlySelected)
            {
                currentlySelected.Action();
                // Clearing the selection makes it be picked again next frame, after the action has
                // run.
                HoveredObjectExit();
            }else if(inventory.held is IItemAction){
                (inventory.held as IItemAction).ItemAction();
            }
        }

        if(Input.GetButtonDown("Fire2"))
        {
            if(currentlySelected)
            {
                Think(currentlySelected.description, 3);
            }
        }

        // Health logic
        if(hp < maxHp){
            // The countdown only runs below maxHp; TakeDamage resets it, so healing starts
            // healRate seconds after the last hit.
            healTimer -= Time.deltaTime;
            if(healTimer < 0f)
            {
                hp++;
                healTimer = healRate;
                UpdateHealthUI();
            }
            // Death is checked here rather than in TakeDamage, so it happens on the next frame.
            if(hp <= 0)
            {
                Die();
            }
        }

        Plane plane = new Plane(Vector3.up, Vector3.zero);
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (plane.Raycast(ray, out float distance))
        {
            Vector3 point = ray.GetPoint(distance);
            float angle = AngleBetweenTwoPoints(point, transform.position);
            // Atan2 measures counter-clockwise in the XZ plane, while a positive Y rotation turns
            // clockwise seen from above, hence the minus; a cursor straight along +Z gives 90 and
            // a pivot angle of -90.
            heldParent.eulerAngles = new Vector3(0f, -angle, 0f);
        }
    }

    float AngleBetweenTwoPoints(Vector3 a, Vector3 b) {
        return Mathf.Atan2(a.z - b.z, a.x - b.x) * Mathf.Rad2Deg;
    }

    public void HoveredObject(SelectableObject selected){
        
        selection.gameObject.SetActive(true);
        // The marker floats 1.5 above the object and 1 toward -Z.
        selection.transform.position = selected.transform.position + new Vector3(0f, 1.5f, -1f);
        if(selected){
            // Beyond interactionRadius the far sprite shows and nothing is selected, so Fire1 and
            // Fire2 skip it.
            if((selected.transform.position-transform.position).magnitude < interactionRadius){
                selection.sprite = selectionnear;
                currentlySelected = selected;
                return;
            }
        }

        selection.sprite = selectionfar;
        currentlySelected = null;

        
    }

    public void HoveredObjectExit(){
        selection.gameObject.SetActive(false);
        currentlySelected = null;
    }

    public void Think(string str, float delay)
    {
        StartCoroutine(ThinkCoroutine(str, delay));
    }

    IEnumerator ThinkCoroutine(string str, float delay)
    {
        // Each bubble is a child of the player and is removed after delay, so several can show at
        // once.
        GameObject bubble = Instantiate(thoughtPrefab, transform);
        bubble.transform.GetComponentInChildren<UnityEngine.UI.Text>().text = str;
        yield return new WaitForSeconds(delay);
        Destroy(bubble);
    }

    public void PlaySound(AudioClip clip)
    {
        // Swapping the clip and calling Play cuts off whatever this source was playing.
        audioSource.clip = clip;
        audioSource.Play();
    }

    public void TakeDamage(int damage)
    {
        hp -= damage;
        healTimer = healRate;
        UpdateHealthUI();
        PlaySound(hurtSound);
    }

    void UpdateHealthUI(){
        // Each heart is two hit points: hp 5 gives two full hearts, one half heart and the rest
        // empty, and hp -1 leaves all empty because -1 % 2 is -1.
        int fullHeart = hp / 2;
        bool halfHeart = hp % 2 == 1;
        for(int i = 0; i < maxHp/2; i++)
        {
            if(i < fullHeart)
            {
                hpUI.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = heartFull;
            }   
            else if(i == fullHeart & halfHeart)
            {
                hpUI.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = heartHalf;
            }
            else
            {
                hpUI.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = heartEmpty;
            }
        }
    }

    void Die(){
        loseUI.SetActive(true);
        Instantiate(deadBody, transform.position, Quaternion.identity);
        // Deactivating the player also stops its Update.
        gameObject.SetActive(false);
    }
}
