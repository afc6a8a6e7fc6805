/*
 * Checks the player's own controls: walking speed and animation, the leash to the tutorial,
 * pointing, using and describing, and the five-slot hotbar with selecting, wrapping, dropping,
 * swapping when full and heavy items. Slot reads a hotbar slot's frame image and Icon the item
 * image inside it. Inventory reads the player's inventory afresh on each use.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class PlayerTests
{
    static Image Slot(int i) => Find("Hotbar").transform.GetChild(i).GetComponent<Image>();
    static Image Icon(int i) => Find("Hotbar").transform.GetChild(i).GetChild(0).GetComponent<Image>();
    static PlayerInventory Inventory => Get<PlayerInventory>("Player");

    [Fact]
    public void WalkMovesFiveUnitsASecondWithAnimationAndSteps()
    {
        // One second at five units a second puts the player at x = 5. When the move ends the
        // animator returns to idle and a step sound has played.
        var host = Game("start", "move 1 0 1");
        var body = Get<Animator>("Body");
        Assert.Equal("WalkRight", body.state);
        host.Run("wait 0.02");
        Assert.Equal(new Vector3(5, 0, 0).x, Find("Player").transform.position.x, 2);
        Assert.Equal("Idle", body.state);
        Assert.Equal(0.5f, body.normalizedTime); // idle after WalkRight
        Assert.StartsWith("Step", Get<AudioSource>("Feet").Sounding.name);
        // A diagonal move also covers 5 units in total, not 5 on each axis.
        Game("start", "move 1 1 1", "wait 0.02");
        Assert.Equal(5f, Find("Player").transform.position.magnitude, 2);
    }

    [Fact]
    public void WalkIsLeashedToTheTutorialWhileItShows()
    {
        // Three seconds east would cover 15 units, but while the tutorial shows the player stays 9
        // to 10 units from it.
        Game("start", "move 1 0 3");
        var player = Find("Player").transform.position;
        Assert.InRange(Vector3.Distance(player, Find("Tutorial").transform.position), 9f, 10f);
    }

    [Fact]
    public void PointUseAndDescribe()
    {
        // Pointing at the match at (1, 1) shows the near frame over it. Pointing at the fire at
        // (0, 5) shows the far frame.
        Game("start", "point 1 1");
        var selection = Get<SpriteRenderer>("Selection");
        Assert.True(selection.gameObject.activeSelf);
        Assert.Equal("SelectionNear", selection.sprite.name);
        Assert.Equal(new Vector3(1, 1.5f, 0).z, selection.transform.position.z, 3);
        var host = Game("start", "point 0 5");
        Assert.Equal("SelectionFar", Get<SpriteRenderer>("Selection").sprite.name);
        // Right-clicking and clicking the far fire do nothing: no thought appears and the fire
        // stays unlit.
        host.Run("rclick");
        Assert.Null(Find("Thought(Clone)"));
        host.Run("click");
        Assert.False(Get<Fireplace>("Fire").fireStarted);
        // Right-clicking the match describes it, and the thought is gone within 3 s. A click with
        // no position then uses the last point and takes the match.
        host.Run("rclick 1 1");
        Assert.Equal("A match. It could light something.", Find("Thought(Clone)").GetComponentInChildren<Text>().text);
        host.Run("wait 3");
        Assert.Null(Find("Thought(Clone)"));
        host.Run("click");
        Assert.Equal("Match", Inventory.held.name);
        // Pointing south turns the hand to a yaw of 90 degrees.
        host.Run("point 0 -3");
        Assert.Equal(90f, Find("Hand").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void HotbarTakesSelectsWrapsAndDrops()
    {
        // The match and the stone fill slots 0 and 1. Key 2 selects slot 1, resets slot 0's frame
        // to white, hides the match and holds the stone.
        var host = Game("start", "click 1 1", "click -1 1");
        Assert.Equal("Match", Icon(0).sprite.name);
        Assert.Equal("Stone", Icon(1).sprite.name);
        host.Run("key 2");
        Assert.Equal(Color.white, Slot(0).color);
        Assert.NotEqual(Color.white, Slot(1).color);
        Assert.False(Find("Match").activeSelf);
        Assert.Equal("Stone", Inventory.held.name);
        // Scrolling up twice from slot 1 wraps to slot 4 (1 to 0 to 4), and scrolling down wraps
        // back to 0.
        host.Run("scroll up");
        host.Run("scroll up");
        Assert.Equal(4, Inventory.selectedSlot);
        host.Run("scroll down");
        Assert.Equal(0, Inventory.selectedSlot);
        // The match drops where the player stands, 5 units south, with its collider back on.
        host.Run("move 0 -1 1");
        host.Run("drop");
        Assert.Null(Inventory.held);
        Assert.Null(Icon(0).sprite);
        Assert.Equal(-5f, Find("Match").transform.position.z, 2);
        Assert.True(Find("Match").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void FullHotbarSwapsTheHeldItem()
    {
        // Five items fill the five slots. The sixth, taken with slot 0 selected, replaces the
        // match there, and the match is dropped back into the world.
        Game("start", "click 1 1", "click -1 1", "click -1 -1", "click 0 -2", "click -2 0", "click 1.5 -2.2");
        Assert.Equal("Twig", Inventory.inventory[0].name);
        Assert.Null(Find("Match").transform.parent);
        Assert.Equal("Twig", Icon(0).sprite.name);
        Assert.Equal(Inventory.activeSlotColor, Slot(0).color);
    }

    [Fact]
    public void HeavyItemTakesTheSelectedSlotAndDropsOnSwitch()
    {
        // The crate goes into the selected slot 0 and drops the match, leaving slot 1 empty.
        // Selecting another slot drops the crate.
        var host = Game("start", "click 1 1", "click 2 -1");
        Assert.Equal("Crate", Inventory.inventory[0].name);
        Assert.Null(Inventory.inventory[1]);
        Assert.Null(Find("Match").transform.parent);
        host.Run("key 2");
        Assert.Null(Inventory.inventory[0]);
        Assert.Null(Find("Crate").transform.parent);
    }
}
