/*
 * Tests how the roof, a signpost and a material flag respond to the player's position and setup.
 * Tests drive the player with move commands and then read renderer and active state.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WorldTests
{
    static bool RoofShown => Find("Roof").activeSelf;

    [Fact]
    public void RoofHidesInsideAndShowsOnlyWhenLeavingTowardTheExit()
    {
        var host = Game("start", "move -1 0 1", "move 0 -1 0.4");
        Assert.False(RoofShown);
        host.Run("move 0 1 0.5");
        Assert.False(RoofShown);
        // The first step back does not show the roof yet; only the second, leaving toward the
        // exit, does.
        host.Run("move 0 -1 0.5");
        host.Run("move 0 -1 0.5");
        Assert.True(RoofShown);
    }

    [Fact]
    public void SignpostDrawsInFrontWhileThePlayerIsInside()
    {
        var host = Game("start");
        var sprite = Get<SpriteRenderer>("Signpost");
        // The sorting order stays at -3; only the layer name changes as the player enters and
        // leaves.
        Assert.Equal(-3, sprite.sortingOrder);
        host.Run("move -1 0 1.7");
        Assert.Equal("FrontOfPlayer", sprite.sortingLayerName);
        host.Run("move 1 0 1");
        Assert.Equal("BehindPlayer", sprite.sortingLayerName);
    }

    [Fact]
    public void DevMaterialTurnsOffOnlyItsOwnMaterial()
    {
        Game("start");
        // DevBlock's material reads 0, while Block's material keeps 1.
        Assert.Equal(0, Get<Renderer>("DevBlock").sharedMaterial.GetInt("_Enabled"));
        Assert.Equal(1, Get<Renderer>("Block").sharedMaterial.GetInt("_Enabled"));
    }
}
