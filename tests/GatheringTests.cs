/*
 * Checks breaking, filling and switching things in the world: the tree and bush, the uranium tank,
 * the oil bucket, the refinery and the barrier lever. Each test starts with Game, walks into place
 * with West and Up or with its own moves, picks up a tool by clicking it and then clicks the
 * target. Refusals are read back through Thought, the text of the newest thought bubble.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GatheringTests
{
    /// <summary>
    /// At five units a second, West moves 5 units left and Up moves 3 units up.
    /// </summary>
    const string West = "move -1 0 1", Up = "move 0 1 0.6";

    [Fact]
    public void TreeBreaksAfterThreeAxeHits()
    {
        // The click at (-4, 3) takes the axe. Each hit on the tree at (-7, 3) takes one of its
        // three durability points, and the third leaves a stump at the tree's x and a wood drop.
        var host = Game("start", West, Up, "click -4 3", "click -7 3");
        Assert.Equal(2, Get<Gatherable>("Tree").durability);
        Assert.Equal("HitTree", Get<AudioSource>("Player").Sounding.name);
        host.Run("click -7 3");
        host.Run("click -7 3");
        Assert.Null(Find("Tree"));
        Assert.Equal(new Vector3(-7, 0, 3).x, Find("Stump(Clone)").transform.position.x);
        Assert.NotNull(Find("Wood(Clone)"));
    }

    [Fact]
    public void WrongToolsAndHandsDoNotBreak()
    {
        // Bare hands on the tree, then the item picked up at (-4, 5), are both refused and leave
        // the durability at 3.
        var host = Game("start", West, Up, "click -7 3");
        Assert.Equal("I can't break this with my hands!", Thought());
        host.Run("click -4 5");
        host.Run("click -7 3");
        Assert.Equal("This item can't break that!", Thought());
        Assert.Equal(3, Get<Gatherable>("Tree").durability);
        // The bush at (-7, 1) breaks into berries while the wrong item is held.
        host.Run("click -7 1"); // an empty tool list takes anything
        Assert.Null(Find("Bush"));
        Assert.NotNull(Find("Berries(Clone)"));
    }

    [Fact]
    public void UraniumTankBreaksIntoFourDrops()
    {
        // Walks 6 up to stand below the tank at (-7, 7). With the sword from (-4, 7), four hits
        // bring it from 5 to 1, and a fifth breaks it into four uranium and a broken shell.
        var host = Game("start", West, "move 0 1 1.2", "click -7 7");
        Assert.Equal("I can't break this with my hands!", Thought());
        host.Run("click -4 7");
        for (int i = 0; i < 4; i++) host.Run("click -7 7");
        Assert.Equal(1, Get<UraniumTank>("UraniumTank").durability);
        host.Run("click -7 7");
        Assert.Null(Find("UraniumTank"));
        Assert.Equal(4, Count("Uranium(Clone)"));
        Assert.NotNull(Find("BrokenTank(Clone)"));
    }

    [Fact]
    public void BucketFillsWithOil()
    {
        // From (5, 1.5) the object at (6, 1.5) refuses an empty hand. The bucket at (4, 3) then
        // fills at (6, 3), which hides the oil, leaves a stain and changes both the bucket's
        // sprite and its hotbar icon.
        var host = Game("start", "move 1 0 1", "move 0 1 0.3", "click 6 1.5");
        Assert.Equal("I need something to hold liquid in!", Thought());
        host.Run("click 4 3");
        host.Run("click 6 3");
        var bucket = Get<Bucket>("Bucket");
        Assert.Equal("Oil", bucket.content.liquidName);
        Assert.Equal("BucketOil", bucket.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("BucketOil", Find("Hotbar").transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);
        Assert.False(Find("Oil").activeSelf);
        Assert.NotNull(Find("OilStain(Clone)"));
        // Clicking (6, 1.5) again with oil in the bucket is refused and shows the spill.
        host.Run("click 6 1.5");
        Assert.Equal("My Bucket is already full!", Thought());
        Assert.True(Find("OilSpill").activeSelf);
    }

    [Fact]
    public void RefineryTurnsOilIntoFuel()
    {
        // From (5, 4.5) the refinery at (7.5, 6) refuses an empty hand and then an empty bucket.
        // Pouring the oil bucket at (6, 6) starts refining and empties the bucket.
        var host = Game("start", "move 1 0 1", "move 0 1 0.9", "click 7.5 6");
        Assert.Equal("I need something to hold liquid in!", Thought());
        host.Run("click 4 3");
        host.Run("click 7.5 6");
        Assert.Equal("There's nothing to bucket!", Thought());
        host.Run("click 6 3");
        host.Run("click 6 6");
        var refinery = Get<Refinery>("Refinery");
        var sprite = Get<SpriteRenderer>("RefinerySprite");
        Assert.True(refinery.refining);
        Assert.Null(Get<Bucket>("Bucket").content);
        Assert.Equal("RefineryWorking", sprite.sprite.name);
        // At 4 s the clock face shows a later frame. By 8.1 s the clock clone is gone and the
        // refinery is done, and one click collects fuel into the bucket.
        host.Run("wait 4");
        Assert.Equal("timersheet_08", Get<SpriteRenderer>("Face").sprite.name);
        host.Run("click 7.5 6");
        Assert.Equal("It's in the middle of refining.", Thought());
        host.Run("wait 4.1");
        Assert.Null(Find("Clock(Clone)"));
        Assert.Equal("RefineryDone", sprite.sprite.name);
        host.Run("click 7.5 6");
        Assert.Equal("Fuel", Get<Bucket>("Bucket").content.liquidName);
        Assert.Equal("RefineryEmpty", sprite.sprite.name);
        host.Run("click 7.5 6");
        Assert.Equal("My Bucket is already full!", Thought());
    }

    [Fact]
    public void RefineryTakesNoOilWhileRefining()
    {
        // Starts refining, refills the bucket at (6, 1.5) and pours again at (6, 6) during the
        // run. The oil stays in the bucket, only one clock exists, and 6.1 s later the refinery
        // reports full.
        var host = Game("start", "move 1 0 1", "move 0 1 0.9", "click 4 3", "click 6 3", "click 6 6",
            "move 0 -1 1", "click 6 1.5", "move 0 1 1", "click 6 6");
        Assert.Equal("Oil", Get<Bucket>("Bucket").content.liquidName);
        Assert.Equal(1, Count("Clock(Clone)"));
        host.Run("wait 6.1");
        Assert.True(Get<Refinery>("Refinery").full);
    }

    [Fact]
    public void LeverFlipsOnce()
    {
        // The player stands at (4, -3) on the lever. Flipping it opens the barrier, flips the
        // lever sprite and plays its sound, and a second click is refused.
        var host = Game("start", "move 1 0 0.8", "move 0 -1 0.6", "click 4 -3");
        Assert.False(Get<Collider>("Barrier").enabled);
        Assert.Equal("BarrierOpen", Get<SpriteRenderer>("Barrier").sprite.name);
        Assert.True(Get<SpriteRenderer>("Lever").flipX);
        Assert.True(Get<AudioSource>("Lever").isPlaying);
        host.Run("click 4 -3");
        Assert.Equal("I have already flipped this", Thought());
    }
}
