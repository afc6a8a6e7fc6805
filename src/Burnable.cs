/*
 * Fuel item: getFuel reports burnValue, and BurnItem destroys the object and returns true.
 */
using UnityEngine;

public class Burnable : MonoBehaviour
{
    public int burnValue;

    public virtual int getFuel
    {
        get
        {
            return burnValue;
        }
    }
    public virtual bool BurnItem()
    {
        Destroy(this.gameObject);
        return true;
    }
}
