/*
 * Plays the last boss stage through. Boss lights the fire, breaks the tank and feeds the fire its
 * final uranium. Each test then checks one side of the fight: the scene change when the demon
 * arrives, the demon's wait, approach and attack, and the damage from bare hands, sword and gun up
 * to the win screen. Each test builds its own host through Boss, and the assembly attribute in
 * Play keeps the tests from running side by side.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class BossTests
{
    /// <summary>Lights the fire and feeds it wood, four uranium and a reward uranium: the last stage, less than 10 s after the one before.</summary>
    static Host Boss()
    {
        // Lit has already lit the fire and waited 4 s. BrokenTank then feeds in the wood, takes
        // the sword and leaves four uranium drops around the tank at (-7, 7).
        var host = Lit(BrokenTank);
        // The four clicks around (-7, 6) pick up the four drops. The wait and the move bring the
        // player back toward the fire.
        foreach (var c in new[] { "click -6.5 6.5", "click -7.5 5.5", "click -6.5 5.5", "click -7.5 6.5", "wait 4", "move 1 0 0.8" }) host.Run(c);
        // Keys 2 to 5 select hotbar slots 1 to 4, since slot 0 holds the sword. Each click at (0,
        // 5) throws one uranium on the fire.
        for (int key = 2; key <= 5; key++)
        {
            host.Run("key " + key);
            host.Run("click 0 5");
        }
        // The wait lets the last growth drop its reward uranium on the spot at (2, 5).
        host.Run("wait 8");
        host.Run("move 1 0 0.4");
        // Picks up that reward and feeds it straight away.
        host.Run("click 2 5");
        host.Run("click 0 5");
        return host;
    }

    /// <summary>
    /// Looked up again on each use, so it finds the spawned clone even after it is deactivated.
    /// </summary>
    static Demon Demon => Get<Demon>("Demon(Clone)");
    static Slider BossBar => Get<Slider>("BossBar");

    [Fact]
    public void LastStageCallsTheDemon()
    {
        var host = Boss();
        // The demon appears at z = 5, where the fire stood, and the fire object is gone from the
        // scene.
        Assert.Equal(new Vector3(0, 0, 5).z, Demon.transform.position.z);
        Assert.Null(Find("Fire"));
        Assert.False(Find("Lantern").activeSelf);
        var shake = Get<CameraShake>("Main Camera");
        Assert.True(shake.enabled);
        Assert.Equal(new Color(1f, 0.25f, 0.1f, 1f), Get<Sun>("Sun").lights[0].color);
        Assert.Equal(0.7f, Get<Sun>("Sun").lights[1].intensity);
        Assert.False(Get<Animation>("Sun").playing);
        var music = Get<MusicController>("Music");
        Assert.False(music.audioSource.isPlaying);
        Assert.False(music.audioSource.enabled);
        // After 3 s the camera sits at z = -5 but the boss music is still silent. Within the next
        // 1.1 s the music starts and the shake component has been removed.
        host.Run("wait 3");
        Assert.Equal(new Vector3(0, 10, -5).z, Find("Main Camera").transform.position.z);
        Assert.False(music.bossFight.isPlaying);
        host.Run("wait 1.1");
        Assert.True(music.bossFight.isPlaying);
        Assert.Null(Get<CameraShake>("Main Camera"));
        // With the shake gone, the camera follows the player again, to within 0.2 on x and z.
        host.Run("move 1 0 1");
        host.Run("wait 1");
        var player = Find("Player").transform.position;
        Assert.Equal(player.x, Find("Main Camera").transform.position.x, 0.2f);
        Assert.Equal(player.z, Find("Main Camera").transform.position.z, 0.2f);
    }

    [Fact]
    public void DemonWaitsThenHuntsAndAttacks()
    {
        var host = Boss();
        // At 4.9 s the demon still stands at its spawn z. It is closer 0.3 s later, and within 12
        // s more it has cost the player hit points.
        host.Run("wait 4.9");
        Assert.Equal(5f, Demon.transform.position.z);
        int hp = Get<PlayerAction>("Player").hp;
        var player = Find("Player").transform.position;
        float gap = Vector3.Distance(player, Demon.transform.position);
        host.Run("wait 0.3");
        Assert.True(Vector3.Distance(player, Demon.transform.position) < gap);
        host.Run("wait 12");
        Assert.True(Get<PlayerAction>("Player").hp < hp);
    }

    [Fact]
    public void HitsAndBulletsKillTheDemon()
    {
        var host = Boss();
        host.Run("click 0 5"); // bare hands
        // The bar reads 399 after one bare-hand hit and 395 after the sword, so the sword takes 4.
        Assert.Equal(399f, BossBar.value);
        Assert.True(BossBar.gameObject.activeSelf);
        host.Run("wait 4.6"); // the shake is over and the camera is back on the player
        host.Run("key 1");
        Click(host, "Demon(Clone)"); // the sword
        Assert.Equal(395f, BossBar.value);
        // Walks down to pick up the gun at (3, -3). Key 2 then selects it in slot 1.
        host.Run("move 0 -1 1.6");
        host.Run("click 3 -3");
        host.Run("key 2");
        Assert.IsType<Gun>(Get<PlayerInventory>("Player").held);
        // Fires at the demon's current position every 0.3 s, at most 80 times (24 s), and stops
        // once it is deactivated.
        for (int i = 0; i < 80 && Demon.gameObject.activeSelf; i++)
        {
            var at = Demon.transform.position;
            host.Run($"click {at.x:0.00} {at.z:0.00}");
            host.Run("wait 0.3");
        }
        Assert.False(Demon.gameObject.activeSelf);
        Assert.Equal(0f, BossBar.value);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.True(Find("WinText").activeSelf);
        Assert.False(Find("BossMusic").activeSelf);
        // Damage after death leaves the bar at 0.
        Demon.TakeDamage(5);
        Assert.Equal(0f, BossBar.value);
    }
}
