/*
 * Tests that the "start" command sets up the game scene, that the camera follows the player and
 * uses a stretched projection, and that music restarts on a 180-second cycle. Each test passes a
 * command sequence to Game, then reads scene objects through Find and Get.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class StartTests
{
    [Fact]
    public void StartBringsUpTheGameScene()
    {
        var host = Game("start");
        Assert.NotNull(Find("Player"));
        Assert.NotNull(Find("Match"));
        Assert.True(Find("Tutorial").activeSelf);
        Assert.False(Find("Stage0").transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0f, Get<CanvasRenderer>("Hotbar").GetAlpha());
        // Once started, running "start" again returns this message as output.
        Assert.Equal("There is no Start button on screen.\n", host.Run("start"));
    }

    [Fact]
    public void CameraFollowsSmoothlyAndIsStretched()
    {
        Game("start", "move 1 0 1");
        var cam = Find("Main Camera").transform.position;
        // The upper bound sits just under 5, so after one second of movement the camera is still
        // trailing the player.
        Assert.InRange(cam.x, 3f, 4.99f);
        Assert.Equal(10f, cam.y);
        Game("start", "move 1 0 1", "wait 2", "point 5 2");
        Assert.InRange(Find("Main Camera").transform.position.x, 4.9f, 5.1f);
        // The expected value is 1/5 divided by cos 30°, about 0.2309, checked to four decimal
        // places.
        Assert.Equal(1f / 5f / Mathf.Cos(30f * Mathf.Deg2Rad), Camera.main.projectionMatrix.m11, 4);
        // The stretched view still puts the mouse over the pointed ground point.
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        Assert.Equal(2f, ray.origin.z, 3);
    }

    [Fact]
    public void MusicPlaysNowAndEvery180Seconds()
    {
        Game("start");
        var music = Get<MusicController>("Music").audioSource;
        Assert.True(music.isPlaying);
        Game("start", "wait 150");
        Assert.False(Get<MusicController>("Music").audioSource.isPlaying);
        // 181 seconds is just past the 180-second mark, so the track should be playing again.
        Game("start", "wait 181");
        Assert.True(Get<MusicController>("Music").audioSource.isPlaying);
    }
}
