/*
 * Follows the fire from lighting to burning out: feeding it wood, buckets and uranium, the fuel
 * drain, growth by stage with a reward for each, the lose screen and restart, and the tutorial
 * panels. Light picks up the match at (1, 1), walks up and clicks the fire at (0, 5). Rewards
 * lists the clones lying on the spot at (2, 5), where each growth's reward appears.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class FireTests
{
    static readonly string[] Light = { "start", "click 1 1", "move 0 1 0.5", "click 0 5" };
    static Fireplace Fire => Get<Fireplace>("Fire");
    static Transform Camera => Find("Main Camera").transform;

    [Fact]
    public void MatchLightsTheFire()
    {
        // Clicking the fire without the match does not light it. Each Game call makes a new host,
        // so the second run starts over.
        var host = Game("start", "move 0 1 0.5", "click 0 5");
        Assert.False(Fire.fireStarted);
        host = Game(Light);
        Assert.True(Fire.fireStarted);
        // Lighting sets 30 fuel and uses up the match, so the hand is empty and the match is gone
        // from the scene.
        Assert.Equal(30f, Fire.currentFuel);
        Assert.Null(Get<PlayerInventory>("Player").held);
        Assert.Null(Find("Match"));
        Assert.True(Find("Stage0").transform.GetChild(1).gameObject.activeSelf);
        // At 2 s the hotbar is fading in and the camera is at z = 5 on the fire. By 11 s it has
        // moved to z = 2.5.
        host.Run("wait 2");
        Assert.InRange(Get<CanvasRenderer>("Hotbar").GetAlpha(), 0.5f, 1f);
        Assert.Equal(5f, Camera.position.z, 1);
        host.Run("wait 2");
        // At 4 s the tutorial is hidden and the arrows' size has reached at least 1.
        Assert.False(Find("Tutorial").activeSelf);
        Assert.True(Get<SpriteRenderer>("Arrows").material.GetFloat("_Size") >= 1f);
        host.Run("wait 7");
        Assert.Equal(2.5f, Camera.position.z, 1);
    }

    [Fact]
    public void WoodAndBucketFeedTheFire()
    {
        var host = Lit("click -1 1", "click 0 5"); // a stone does not burn
        // Feeding the stone at (-1, 1) leaves the total fuel at 30 and the stone still in hand.
        Assert.Equal(30f, Fire.accumulatedFuel);
        Assert.Equal("Stone", Get<PlayerInventory>("Player").held.name);
        foreach (var c in new[] { "drop", "move 1 0 0.3", "click 3 1", "click 0 5" }) host.Run(c);
        // Drops the stone and feeds the wood from (3, 1): 30 + 20 = 50. This shows on the slider,
        // as text with one decimal, in the empty hotbar icon, in a burst and in a crackle.
        Assert.Equal(50f, Fire.currentFuel);
        Assert.Equal(50f, Fire.slider.value);
        Assert.Null(Find("Wood"));
        Assert.Null(Find("Hotbar").transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite);
        Assert.True(Fire.fireBurst.isPlaying);
        Assert.StartsWith("Crackle", Fire.audioSource.Sounding.name);
        Assert.Equal("50.0", Fire.fuelText.text);
        host.Run("move 1 0 0.7");
        // Picks up the bucket at (4, 3).
        host.Run("click 4 3");
        host.Run("click 0 5"); // an empty bucket adds nothing
        Assert.Equal(50f, Fire.accumulatedFuel);
        // Fills the bucket at (6, 3) and walks back. The oil takes the total from 50 to 100, and
        // the bucket stays in hand, empty.
        host.Run("click 6 3");
        host.Run("move -1 0 0.9");
        host.Run("click 0 5");
        Assert.Equal(100f, Fire.accumulatedFuel);
        // Rewards only sees clones at (2, 5). The growth's reward lands between 7.5 and 8.5 s
        // after the feeding.
        host.Run("wait 7.5"); // lighting gave no reward; the growth to 60 gives one
        Assert.Empty(Rewards());
        host.Run("wait 1");
        Assert.Equal(new[] { "Wood(Clone)" }, Rewards());
        var bucket = Get<Bucket>("Bucket");
        Assert.Null(bucket.content);
        Assert.Equal(bucket, Get<PlayerInventory>("Player").held.GetComponent<Bucket>());
    }

    [Fact]
    public void FuelDrainsFrom26SecondsOnAndSpeedsUp()
    {
        // Lit's 4 s plus 20 s makes 24 s since lighting, and the fuel is still 30. By 34 s it is
        // at 28 to 29.9. At 54 s the rate is higher, and the label shows it with two decimals, as
        // "-0.05 /s" for 0.05.
        var host = Lit("wait 20");
        Assert.Equal(30f, Fire.currentFuel);
        host.Run("wait 10");
        float fuel = Fire.currentFuel, rate = Fire.decayRate;
        Assert.InRange(fuel, 28f, 29.9f);
        host.Run("wait 20");
        Assert.True(Fire.decayRate > rate);
        Assert.Equal("-" + Fire.decayRate.ToString("0.00") + " /s", Fire.decayText.text);
    }

    [Fact]
    public void FireGrowsOneStagePerFeedingAndGivesEachItsReward()
    {
        // BrokenTank brings the fuel to 50, and the test picks up three uranium. One from slot 2
        // takes the total to 150, so each uranium adds 100, moves the fire from stage 0 to stage 1
        // and turns the camera to it.
        var host = Lit(BrokenTank);
        foreach (var c in new[] { "click -6.5 6.5", "click -7.5 5.5", "click -6.5 5.5", "move 1 0 0.8", "key 2", "click 0 5" }) host.Run(c);
        Assert.Equal(150f, Fire.accumulatedFuel);
        Assert.False(Find("Stage0").activeSelf);
        Assert.True(Find("Stage1").activeSelf);
        Assert.False(Find("Stage2").activeSelf);
        Assert.Equal(Fire.transform, Camera.GetComponent<SmoothCameraFollow>().target);
        // Two more uranium reach stage 3. Nothing shows at once, but 8 s later one coal, one
        // uranium and one wood lie on the spot, sorted by name, and the slider's maximum is
        // between 440 and 480.
        foreach (var c in new[] { "key 3", "click 0 5", "key 4", "click 0 5" }) host.Run(c);
        Assert.True(Find("Stage3").activeSelf);
        Assert.Empty(Rewards());
        host.Run("wait 8");
        Assert.Equal(new[] { "Coal(Clone)", "Uranium(Clone)", "Wood(Clone)" }, Rewards());
        Assert.InRange(Fire.slider.maxValue, 440f, 480f);
    }

    /// <summary>The names of what lies on the fire's reward spot.</summary>
    static string[] Rewards() => Engine.SceneObjects
        .Where(g => g.name.EndsWith("(Clone)") && Mathf.Abs(g.transform.position.x - 2f) + Mathf.Abs(g.transform.position.z - 5f) < 0.1f)
        .Select(g => g.name).OrderBy(n => n).ToArray();

    [Fact]
    public void EmptyFireLosesAndRestartBringsAFreshGame()
    {
        // 86 s after Lit the fire is empty. Restart is refused until the lose screen appears 7 s
        // later, with the flame particles stopped, the smoke playing and the lose sound set.
        var host = Lit("wait 86");
        Assert.Equal("There is no Restart button on screen.\n", host.Run("restart"));
        host.Run("wait 7");
        Assert.True(Find("LoseScreen").activeSelf);
        Assert.Equal(Fire.transform, Camera.GetComponent<SmoothCameraFollow>().target);
        Assert.False(Find("Stage0").transform.GetChild(1).GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Find("Smoke").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("LoseSound", Fire.audioSource.Sounding.name);
        // Movement is ignored while the lose screen shows, so the player stays at x = 0.
        host.Run("move 1 0 1");
        Assert.Equal(0f, Find("Player").transform.position.x);
        // Restart succeeds with no output. It brings back the match, leaves the fire unlit and
        // hides the lose screen.
        Assert.Equal("", host.Run("restart"));
        Assert.False(Fire.fireStarted);
        Assert.NotNull(Find("Match"));
        Assert.False(Find("LoseScreen").activeSelf);
    }

    [Fact]
    public void TutorialsShowStepByStepThenStop()
    {
        // The panels fade in one after another: the move panel's first child by 7 s after Lit, its
        // second child by 10 s and the fire panel by 14 s. By 34 s every panel and both of its
        // children are at 0 alpha.
        var host = Lit("wait 7");
        var first = Find("MoveTutorial").transform;
        Assert.True(first.GetChild(0).gameObject.activeSelf);
        Assert.InRange(first.GetChild(0).GetComponent<CanvasRenderer>().GetAlpha(), 0.1f, 1f);
        Assert.False(first.GetChild(1).gameObject.activeSelf);
        host.Run("wait 3");
        Assert.True(first.GetChild(1).gameObject.activeSelf);
        host.Run("wait 4");
        Assert.InRange(Get<CanvasRenderer>("FireTutorial").GetAlpha(), 0.1f, 1f);
        host.Run("wait 20");
        foreach (var name in new[] { "MoveTutorial", "FireTutorial", "ItemTutorial" })
        {
            var panel = Find(name).transform;
            Assert.Equal(0f, panel.GetComponent<CanvasRenderer>().GetAlpha(), 2);
            Assert.Equal(0f, panel.GetChild(0).GetComponent<CanvasRenderer>().GetAlpha(), 2);
            Assert.Equal(0f, panel.GetChild(1).GetComponent<CanvasRenderer>().GetAlpha(), 2);
        }
    }
}
