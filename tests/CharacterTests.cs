/*
 * Checks how characters act around the player: losing health, healing and dying; villagers that
 * walk, talk, panic and heal; the chasing enemy; the guard and its gate; the spearman; the gun's
 * bullets; and the following dog. Most tests start from Lit, use Approach to step within reach and
 * Click to act on a character where it stands now, then read state back by name after each
 * command.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class CharacterTests
{
    /// <summary>
    /// Looked up afresh each time, because the player object is deactivated on death.
    /// </summary>
    static PlayerAction Player => Get<PlayerAction>("Player");
    /// <summary>
    /// Reads the sprite name of heart image i. The asserts expect hp 5 to show heart 2 as half and
    /// hp 6 as full, so each heart covers two points.
    /// </summary>
    static string Heart(int i) => Find("Hearts").transform.GetChild(i).GetComponent<Image>().sprite.name;

    [Fact]
    public void PlayerIsHurtHealsAndDies()
    {
        var host = Lit();
        Approach(host, "Guard", 2.5f);
        // The guard's counter takes the player from 6 to 5.
        Click(host, "Guard"); // the guard hits back
        Assert.Equal(5, Player.hp);
        Assert.Equal("HeartHalf", Heart(2));
        Assert.Equal("Hurt", Get<AudioSource>("Player").Sounding.name);
        // By 5.1 s later one point has come back.
        host.Run("wait 5.1");
        Assert.Equal(6, Player.hp);
        Assert.Equal("HeartFull", Heart(2));
        // Staying within 1 of the enemy for 15 s empties the player's health. The player is
        // deactivated, a body clone appears and the lose screen shows.
        Approach(host, "Enemy", 1f);
        host.Run("wait 15");
        Assert.False(Find("Player").activeSelf);
        Assert.NotNull(Find("DeadBody(Clone)"));
        Assert.True(Find("LoseScreen").activeSelf);
    }

    [Fact]
    public void TownsfolkWanderSpeakFleeHealAndCanBeCarried()
    {
        var host = Lit();
        var villager = Get<NPC>("Villager");
        var animator = villager.transform.GetChild(0).GetComponent<Animator>();
        // Checks every 0.5 s, for up to 10 s, until a walk animation is playing.
        for (int i = 0; i < 20 && !animator.state.StartsWith("Walk"); i++) host.Run("wait 0.5");
        Assert.StartsWith("Walk", animator.state);
        // Keeps stepping back within 2.5 while the villager wanders, up to 40 tries, until a
        // speech bubble appears.
        for (int i = 0; i < 40 && Find("Speech(Clone)") == null; i++)
        {
            Approach(host, "Villager", 2.5f);
            host.Run("wait 0.2");
        }
        Assert.Equal("Lovely night for a fire!", Find("Speech(Clone)").GetComponentInChildren<Text>().text);
        Approach(host, "Villager", 2.5f);
        // A bare-hand hit takes 1 of its 6 hp. It shows the villager's health slider, sets the
        // flash flag on its material and starts its panic.
        Click(host, "Villager");
        Assert.Equal(5, villager.hp);
        Assert.True(villager.slider.gameObject.activeSelf);
        Assert.Equal(1, villager.material.GetInt("_Flashed"));
        Assert.True(villager.panicMode);
        // At 3.1 s the villager runs at double animation speed and has healed one point. By 5.1 s
        // the panic, the slider and the flash are all over.
        host.Run("wait 3.1");
        Assert.Equal(2f, animator.speed);
        Assert.Equal(6, villager.hp);
        host.Run("wait 2");
        Assert.False(villager.panicMode);
        Assert.False(villager.slider.gameObject.activeSelf);
        Assert.Equal(0, villager.material.GetInt("_Flashed"));
        // Takes the gun, then shoots from within 5 every 0.3 s, at most 20 times, until the
        // villager is dead.
        Approach(host, "Gun", 2f);
        Click(host, "Gun");
        for (int i = 0; i < 20 && !villager.dead; i++)
        {
            Approach(host, "Villager", 5f);
            Click(host, "Villager");
            host.Run("wait 0.3");
        }
        // The dead villager's sprite child lies at 90 degrees about z, and its slider reference
        // compares equal to null.
        Assert.Equal(90f, villager.transform.GetChild(0).localEulerAngles.z, 1);
        Assert.True(villager.slider == null);
        // The body can then be picked up as the held item.
        Approach(host, "Villager", 2.5f);
        Click(host, "Villager");
        Assert.Equal(villager, Get<PlayerInventory>("Player").held);
    }

    [Fact]
    public void EnemyChasesInRangeAndHitsWithCooldown()
    {
        var host = Lit();
        Assert.NotEqual(20f, Find("Enemy").transform.position.x); // wanders while the player is far
        Approach(host, "Enemy", 4.5f);
        var enemy = Find("Enemy").transform;
        float gap = Vector3.Distance(enemy.position, Find("Player").transform.position);
        host.Run("wait 0.5");
        // Over 0.5 s the gap shrinks by 1.7 to 1.9, so while chasing the enemy moves about 3.4 to
        // 3.8 units a second.
        Assert.InRange(gap - Vector3.Distance(enemy.position, Find("Player").transform.position), 1.7f, 1.9f);
        host.Run("wait 3");
        // Three seconds within reach cost 1 to 3 of the 6 hp, which bounds how often it strikes.
        Assert.InRange(Player.hp, 3, 5);
    }

    [Fact]
    public void GuardHurtsReturnsToPostAndOpensTheGateWhenKilled()
    {
        // Takes the sword at (-4, 7), then selects the empty second slot, so the first hit is
        // bare-handed and draws a counter.
        var host = Lit("move -1 0 0.8", "move 0 1 0.8", "click -4 7", "key 2");
        Approach(host, "Guard", 2.5f);
        Click(host, "Guard");
        Assert.Equal(5, Player.hp);
        // This is the guard's post. After its counter the guard is more than 1 away at 0.3 s and
        // back within 1.01 by 2.3 s.
        var post = new Vector3(20, 0, 10);
        host.Run("wait 0.3");
        Assert.True(Vector3.Distance(post, Find("Guard").transform.position) > 1f);
        host.Run("wait 2");
        Assert.InRange(Vector3.Distance(post, Find("Guard").transform.position), 0f, 1.01f);
        host.Run("key 1");
        Approach(host, "Guard", 2.5f);
        Click(host, "Guard"); // the sword kills: no counter
        Assert.True(Get<NPC>("Guard").dead);
        Assert.Equal(5, Player.hp);
        // One frame after the kill, the bars lose their collider and the gate sprite shows open.
        host.Run("wait 0.1");
        Assert.False(Get<Collider>("Bars").enabled);
        Assert.Equal("GateOpen", Get<SpriteRenderer>("Gate").sprite.name);
        // Standard error is redirected to catch anything logged while the dead guard is picked up.
        // It is restored before the asserts, so a failing assert still leaves the console as it
        // was.
        var errors = new System.IO.StringWriter();
        var stderr = System.Console.Error;
        System.Console.SetError(errors);
        Approach(host, "Guard", 2.5f);
        Click(host, "Guard"); // the body is carried off; the gate stays open
        host.Run("wait 0.1");
        System.Console.SetError(stderr);
        // The carried body hangs three levels below the player's transform.
        Assert.Equal(Find("Player").transform, Find("Guard").transform.parent.parent.parent);
        Assert.Equal("", errors.ToString());
        Assert.False(Get<Collider>("Bars").enabled);
    }

    [Fact]
    public void GuardHurtsInsideItsRange()
    {
        var host = Lit();
        // Only walks in to 1.1, with no click; being that close is enough to lose hit points.
        Approach(host, "Guard", 1.1f);
        Assert.True(Player.hp < 6);
    }

    [Fact]
    public void SpearmanHoldsPostHurtsAndAimsItsSpear()
    {
        var host = Lit();
        Approach(host, "Spearman", 3f);
        var spearman = Find("Spearman").transform.position;
        var player = Find("Player").transform.position;
        // Atan2 gives the direction from player to spearman in the x-z plane. It is negated and
        // wrapped into 0 to 360 to match the spear's yaw within 3 degrees; for example, a player
        // due west gives 0.
        float angle = Mathf.Atan2(spearman.z - player.z, spearman.x - player.x) * Mathf.Rad2Deg;
        Assert.InRange(Find("Spear").transform.localEulerAngles.y - (-angle + 360f) % 360f, -3f, 3f);
        // The spearman stays on its post's z of -12.
        Assert.Equal(new Vector3(20, 0, -12).z, spearman.z);
        // At 1.4 the player is inside the spear's reach and gets hurt.
        Approach(host, "Spearman", 1.4f);
        Assert.True(Player.hp < 6);
    }

    [Fact]
    public void GunShootsTowardTheMouseAtItsRate()
    {
        // The player ends at (1, -2.5), picks up the gun at (3, -3) and fires at (1, -8), straight
        // south. So the 15-unit speed lies almost entirely along -z.
        var host = Game("start", "move 0 -1 0.5", "move 1 0 0.2", "click 3 -3", "click 1 -8", "wait 0.1");
        var bullet = Get<Rigidbody>("Bullet(Clone)");
        Assert.Equal(15f, bullet.velocity.magnitude, 2);
        Assert.True(bullet.velocity.z < -14f);
        // A second shot 0.1 s after the first is refused. One 0.3 s after the first is allowed, so
        // the firing interval lies between 0.1 and 0.3 s.
        host.Run("click 1 -8");
        Assert.Equal(1, Count("Bullet(Clone)"));
        host.Run("wait 0.2");
        host.Run("click 1 -8");
        Assert.Equal(2, Count("Bullet(Clone)"));
        // The bullets are 2.4 s and 2.1 s old by now and both are gone, so a bullet lasts at most
        // 2.1 s.
        host.Run("wait 2.1");
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void FollowerStopsAtItsDistance()
    {
        // The dog settles 1.9 to 2 from the player both at rest and after the player walks 5 units
        // east.
        var host = Game("start", "wait 2");
        Assert.InRange(Vector3.Distance(Find("Dog").transform.position, Find("Player").transform.position), 1.9f, 2f);
        host.Run("move 1 0 1");
        host.Run("wait 2");
        Assert.InRange(Vector3.Distance(Find("Dog").transform.position, Find("Player").transform.position), 1.9f, 2f);
    }
}
