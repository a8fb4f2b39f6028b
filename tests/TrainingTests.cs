/*
 * Drives scene 2 through a Host that holds, presses and releases keys, clicks UI paths and
 * advances single frames or seconds of play. After each step it checks player, enemy, platform and
 * UI state looked up by object path. Every test calls Load(2) first. Until(condition, seconds) is
 * a bounded wait whose result is asserted true.
 */
using UnityEngine;
using Xunit;
using static Game;

public class TrainingTests
{
    /// <summary>
    /// Expression-bodied, so each access looks up the object named Doge again rather than holding
    /// an old reference.
    /// </summary>
    static PlayerControllerBasic Doge => Get<PlayerControllerBasic>("Doge");

    [Fact]
    public void KeysAndStickMoveAndTurnDoge()
    {
        Load(2);
        Host.Hold(KeyCode.D);
        Host.Run(0.5f);
        Assert.True(At("Doge").x > 4);
        // Facing is read from the sign of the x scale: -1 after moving right, 1 after moving left.
        Assert.Equal(-1, Find("Doge").transform.localScale.x);
        Host.Release(KeyCode.D);
        Host.Hold(KeyCode.A);
        Host.Run(0.5f);
        Assert.True(At("Doge").x < 1);
        Assert.Equal(1, Find("Doge").transform.localScale.x);
        Host.Release(KeyCode.A);
        var stick = Get<Joystick>("UI/摇杆");
        // A drag point half a unit right of the stick's centre, with y at 0, stands for a
        // rightward push.
        stick.OnDrag(new Vector2(stick.transform.position.x + 0.5f, 0));
        Host.Run(0.5f);
        Assert.True(At("Doge").x > 2);
        Assert.Equal(-1, Find("Doge").transform.localScale.x);
        stick.OnPointerUp();
        Host.Frame();
        // One frame after pointer up, horizontal velocity must already be exactly 0, not merely
        // slowing.
        Assert.Equal(0, Doge.rb.velocity.x);
    }

    [Fact]
    public void JumpThenOneAirJumpRefilledOnLanding()
    {
        Load(2);
        Host.Run(0.1f);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(20, Doge.rb.velocity.y);
        Host.Run(0.3f);
        Assert.True(At("Doge").y > 3);
        // The second press is in the air and still gives the full 20; the third press below gives
        // less than 20.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(20, Doge.rb.velocity.y);
        Host.Run(0.1f);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(Doge.rb.velocity.y < 20);
        Assert.True(Until(() => Doge.isGround, 3));
        Host.Frame();
        // After landing, extraJump is back at 2, and the on-screen button then jumps at 20 just
        // like the key.
        Assert.Equal(2, Doge.extraJump);
        Assert.True(Host.Click("UI/跳跃"));
        Assert.Equal(20, Doge.rb.velocity.y);
    }

    [Fact]
    public void SwingsHurtAndKnockBackAnEnemyWhoseDeathDropsOneCoinWorthTwoToNine()
    {
        Load(2);
        var enemy = Find("敌人");
        var ai = enemy.GetComponent<learnDogeAI>();
        for (int swing = 1; swing <= 3; swing++)
        {
            // The enemy is put back at x 3 before each swing, so knockback from the last hit never
            // puts it out of reach.
            enemy.transform.position = new Vector3(3, 1);
            Host.Press(KeyCode.J);
            Host.Run(0.1f);
            // Each hit takes 5 from 12: 7, then 2, then -3 on the third swing, which kills it.
            Assert.Equal(12 - 5 * swing, ai.health);
            if (swing == 1) Assert.True(enemy.transform.position.x > 3.5f);
            if (swing < 3) Host.Run(0.5f);
        }
        Host.Run(0.3f);
        Assert.Single(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects(), g => g.name == "金币(Clone)");
        var coin = Find("金币(Clone)");
        Assert.True(Until(() => !coin.activeSelf, 2));
        Host.Run(2);
        // Two seconds on, the enemy found by name must be a different object from the one killed.
        Assert.NotSame(enemy, Find("敌人"));
        // The coin going inactive counts as pickup, and the gold it adds must land in 2..9.
        Assert.InRange(Doge.gold, 2, 9);
        Assert.Equal(Doge.gold.ToString(), Get<UnityEngine.UI.Text>("UI/金币").text);
    }

    [Fact]
    public void TheButtonSwingsAndTheDummyGoesOnItsThirdHit()
    {
        Load(2);
        Find("Doge").transform.position = new Vector3(-8, 1);
        for (int hit = 1; hit <= 3; hit++)
        {
            Assert.NotNull(Find("木桩"));
            Assert.True(Host.Click("UI/攻击"));
            Host.Run(0.6f);
        }
        Assert.Null(Find("木桩"));
    }

    [Fact]
    public void EnemiesCostLivesUntilTheDeathMenuWhoseBackButtonReturnsToTheMenu()
    {
        Load(2);
        var music = Get<AudioSource>("音乐");
        Assert.True(Until(() => Doge.health == 2, 15));
        Assert.Equal(0, Alpha("UI/生命1"));
        Assert.True(Doge.Ishurt);
        // Health is forced to 0 here. At 2.9 s the death panel is still hidden, and by 3.1 s it is
        // shown.
        Doge.health = 0;
        Host.Run(2.9f);
        Assert.Equal(0, Alpha("UI/死亡"));
        Assert.False(Host.Click("UI/攻击"));
        Assert.Equal("死亡", music.clip.name);
        // The death clip is cleared, and it must stay null, so the music is not reassigned every
        // frame.
        music.clip = null;
        Host.Run(0.2f);
        Assert.Null(music.clip);
        Assert.Equal(1, Alpha("UI/死亡"));
        Assert.True(Host.Click("UI/死亡/返回"));
        Host.Frame();
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void ThePlatformTurnsAtItsMarkers()
    {
        Load(2);
        var platform = Get<moveground>("平台");
        Assert.True(Until(() => !platform.isleft, 5));
        // The platform turns near x 70 and again near x 90, within half a unit either way.
        Assert.InRange(At("平台").x, 69.5f, 70.5f);
        Assert.True(Until(() => platform.isleft, 10));
        Assert.InRange(At("平台").x, 89.5f, 90.5f);
    }

    [Fact]
    public void PassingTheFinishLineShowsThePanel()
    {
        Load(2);
        Find("Doge").transform.position = new Vector3(119, 1);
        Host.Frame();
        Assert.Equal(0, Alpha("UI/通关"));
        Host.Hold(KeyCode.D);
        Host.Run(0.2f);
        Assert.Equal(1, Alpha("UI/通关"));
    }

    [Fact]
    public void OnlyAPausePanelAtExactlyPointEightStopsTime()
    {
        Load(2);
        Assert.True(Host.Click("UI/暂停按钮"));
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        // Raising the pause panel's alpha from 0.8 to 0.9 brings time back to 1.
        Get<CanvasGroup>("UI/暂停").alpha = 0.9f;
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Host.Click("UI/暂停按钮");
        Host.Frame();
        Assert.True(Host.Click("UI/暂停/继续"));
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        // Once Continue has run, the pause menu's Back button no longer accepts a click.
        Assert.False(Host.Click("UI/暂停/返回"));
    }
}
