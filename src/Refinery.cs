/*
 * Oil refinery with three states, shown by sprite1, sprite2 and sprite3: idle, refining and full.
 * Action takes a bucket of oil and starts a timed batch, Update finishes it, and RefineryBucket's
 * Empty call returns it to idle.
 */
using UnityEngine;

public class Refinery : SelectableObject
{
    public float timeToRefine = 30f;
    private float refineTimer;

    public bool refining = false;
    public bool full = false;

    private SpriteRenderer spriteRenderer;

    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;

    public GameObject clockPrefab;

    protected override void Awake()
    {
        base.Awake();
        // The renderer is looked up from the parent, so it can sit on a sibling object.
        spriteRenderer = transform.parent.GetComponentInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down timeToRefine seconds, then marks the batch as full.
        if(refining)
        {
            refineTimer -= Time.deltaTime;
            if(refineTimer <= 0f){
                refining = false;
                full = true;
                spriteRenderer.sprite = sprite3;
            }
        }
    }

    public override void Action()
    {
        Bucket heldBucket = inventory.held?.GetComponent<Bucket>();
        // Logs the held bucket's liquid name, or null when there is none.
        Debug.Log(heldBucket?.content?.liquidName);
        // Only accepts oil while neither refining nor full, so a batch must finish and be
        // bucketed out before refining again.
        if(heldBucket?.content?.liquidName == "Oil" && !full && !refining)
        {
            heldBucket.Empty();
            StartRefining();
        }
    }

    public void StartRefining()
    {
        refining = true;
        spriteRenderer.sprite = sprite2;
        refineTimer = timeToRefine;
        // The clock is placed under the parent at a fixed local offset and counts the same
        // duration.
        var clock = Instantiate(clockPrefab, transform.parent);
        clock.transform.localPosition = new Vector3(-0.35f, 0.3f, 0f);
        clock.GetComponent<Timer>().StartTime(timeToRefine);
    }

    public void Empty()
    {
        // Called after the batch is bucketed out; back at sprite1, the refinery accepts oil again.
        full = false;
        spriteRenderer.sprite = sprite1;
    }
}
