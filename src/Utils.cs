/*
 * A compass-direction enum used by RoofTriggers, plus two single-method interfaces for
 * counter-attacks and item actions.
 */
using UnityEngine;

public enum Direction
{
    North, East, West, South
}

public interface ICounterAttack {
    void Counter();
}

public interface IItemAction {
    void ItemAction();
}
