/*
 * Drives the arena scene (build index 4) through Game's helpers. Each test starts the scene, feeds
 * keys, joystick drags and clicks through Host, and runs 0.02 s frames. It then asserts on Doge,
 * the pooled enemies and coins, the camera and weapon, and the panels' alpha and texts. Game.Load
 * resets Time.timeScale and reseeds Random first, so random spawns and rewards repeat from run to
 * run.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ArenaTests
{
    [Fact]
    public void DogeMovesTurnsAndJumpsAsThePlayerController()
    {
        Fight();
        // Holding A for 0.3 s walks Doge left of x = -2 and leaves his scale x at 1 while facing
        // left. The joystick case below shows -1 for facing right.
        Host.Hold(KeyCode.A);
        Host.Run(0.3f);
        Assert.True(At("Doge").x < -2);
        Assert.Equal(1, Find("Doge").transform.localScale.x);
        Host.Release(KeyCode.A);
        var stick = Get<Joystick>("UI/摇杆");
        // A drag one unit right of the stick's centre gives the full horizontal speed of 10.
        stick.OnDrag(new Vector2(stick.transform.position.x + 1, 0));
        Host.Run(0.3f);
        Assert.Equal(10, Doge.rb.velocity.x);
        Assert.Equal(-1, Find("Doge").transform.localScale.x);
        stick.OnPointerUp();
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(20, Doge.rb.velocity.y);
        // After 0.2 s of rising, a second Space gives no fresh 20, so with the default otherjump
        // there is no jump in the air.
        Host.Run(0.2f);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.True(Doge.rb.velocity.y < 20);
        // With otherjump at 2 and Doge landed, the same two presses 0.2 s apart do reset the climb
        // to 20.
        Doge.otherjump = 2;
        Assert.True(Until(() => Doge.isGround, 3));
        Host.Press(KeyCode.Space);
        Host.Run(0.2f);
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(20, Doge.rb.velocity.y);
    }

    [Fact]
    public void AWaveCountsDownSpawnsPooledEnemiesAndEndsOnThePausedPanels()
    {
        Load(4);
        // With nothing clicked, the arena stays paused at timeScale 0 on its between-waves panel.
        Host.Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Host.Click("UI/波间/开始");
        Host.Frame();
        Assert.Equal(0, Alpha("UI/波间"));
        Assert.Equal("1", Get<Text>("UI/战斗/波数").text);
        // Reading 38.9 after 1.1 s of running puts the countdown's start at 40 s, which the
        // further 39 s run below passes.
        Host.Run(1.1f);
        Assert.Equal("38.9", Get<Text>("UI/战斗/倒计时").text);
        var enemy = Find("敌人(Clone)");
        Assert.Contains(enemy, enemypool.SharedInstance.pooledobjects);
        Assert.Equal(13, enemy.GetComponent<enemyAI>().health);
        Assert.InRange(enemy.transform.position.x, 38, 40);
        Assert.Equal("战斗", Get<AudioSource>("portal/生成点").clip.name);
        // At the wave's end the panels show at once, but the pause to timeScale 0 comes a frame
        // later.
        Host.Run(39);
        Assert.Equal(0.8f, Alpha("UI/波间"));
        Assert.Equal(0.8f, Alpha("UI/准备"));
        Assert.Equal(0, Alpha("UI/战斗"));
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ThePoolHandsOutNothingOnceAllItsEnemiesAreOut()
    {
        Fight();
        // Five enemies taken right after the wave starts leave the pool empty. Placing them at x
        // 100 to 140 keeps them away from Doge.
        for (int i = 0; i < 5; i++) Pooled(100 + 10 * i);
        Assert.Null(enemypool.SharedInstance.GetPooledobject());
    }

    [Fact]
    public void AKilledEnemyPaysOnceAndGoesBackToThePoolAfterTwoSeconds()
    {
        Fight();
        var enemy = Pooled(3).gameObject;
        for (int swing = 0; swing < 3; swing++)
        {
            // Each swing puts the enemy back at x 3 in front of Doge, so all three swings, 0.6 s
            // apart, are in reach of its 13 health.
            enemy.transform.position = new Vector3(3, 1);
            Host.Press(KeyCode.J);
            Host.Run(0.6f);
        }
        Assert.True(enemy.GetComponent<enemyAI>().health <= 0);
        // The reward is random in 2..9, and the gold text mirrors it.
        Assert.InRange(Doge.gold, 2, 9);
        Assert.Equal(Doge.gold.ToString(), Get<Text>("UI/金币").text);
        var paid = Doge.gold;
        // One second on, the dead enemy is still active and has not paid again. By two seconds it
        // is back in the pool. The next take returns that same object, which then stays active, so
        // the old two-second switch-off does not fire again.
        Host.Run(1);
        Assert.True(enemy.activeSelf);
        Assert.Equal(paid, Doge.gold);
        Host.Run(1);
        Assert.False(enemy.activeSelf);
        Assert.Same(enemy, Pooled(3).gameObject);
        Host.Run(0.5f);
        Assert.True(enemy.activeSelf);
    }

    [Fact]
    public void ATriggerCoinIsPulledFiveUnitsTowardDogeThenAddsGoldAndGoesInactive()
    {
        Fight();
        Assert.Equal(5, coinpool.SharedInstance.pooledobjects.FindAll(c => !c.activeSelf).Count);
        var coin = Find("金币(Clone)");
        Host.Run(0.5f);
        // Only x is checked, to three decimal places.
        Assert.Equal(-3, coin.transform.position.x, 3);
        Host.Hold(KeyCode.A);
        Assert.True(Until(() => !coin.activeSelf, 2));
        Assert.InRange(Doge.gold, 2, 9);
    }

    [Fact]
    public void TouchingAnEnemyCostsALifeKnocksDogeAwayAndLeavesHimUnhurtableForHalfASecond()
    {
        Fight();
        Host.Run(0.6f);
        Pooled(1.5f);
        // The touch takes one life, throws Doge left at more than 30 and hides the life icon 生命1.
        // He stays unhurtable past 0.4 s and becomes hurtable again within the next 0.3 s.
        Assert.True(Until(() => Doge.health == 2, 1));
        Assert.True(Doge.rb.velocity.x < -30);
        Assert.False(Doge.canHurt);
        Assert.Equal(0, Alpha("UI/生命1"));
        Host.Run(0.4f);
        Assert.False(Doge.canHurt);
        Assert.True(Until(() => Doge.canHurt, 0.3f));
    }

    [Fact]
    public void AtNoLivesTheDeathMenuShowsAfterThreeSecondsAndLeadsBackToTheMenu()
    {
        Fight();
        Doge.health = 0;
        // At 2.9 s the death panel is still hidden, yet the death music has started and the jump
        // and attack buttons already refuse clicks. By 3.1 s the panel shows.
        Host.Run(2.9f);
        Assert.Equal(0, Alpha("UI/死亡"));
        Assert.Equal("死亡", Get<AudioSource>("portal/生成点").clip.name);
        Assert.False(Host.Click("UI/跳跃"));
        Assert.False(Host.Click("UI/攻击"));
        Host.Run(0.2f);
        Assert.Equal(1, Alpha("UI/死亡"));
        Assert.True(Host.Click("UI/死亡/返回"));
        // The menu load applies on the next frame.
        Host.Frame();
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void CameraAndWeaponFollowDogeEffectsExpireAndTheClockRunsDown()
    {
        Fight();
        Host.Hold(KeyCode.D);
        Host.Run(0.5f);
        var doge = At("Doge");
        // The camera sits 5 above Doge at z -10. The weapon is 4.5 to his left and 5 up while he
        // faces right, and it moves to his right side one frame after he turns.
        Assert.Equal(new Vector3(doge.x, doge.y + 5, -10), At("Main Camera"));
        Assert.Equal(new Vector3(doge.x - 4.5f, doge.y + 5), At("武器"));
        Host.Release(KeyCode.D);
        Host.Hold(KeyCode.A);
        Host.Frame();
        doge = At("Doge");
        Assert.Equal(new Vector3(doge.x + 4.5f, doge.y + 5), At("武器"));
        var clock = Get<time>("计时").gametime;
        Host.Frame();
        // One frame at timeScale 1 takes 0.02 off the clock, compared to 4 decimals.
        Assert.Equal(clock - 0.02f, Get<time>("计时").gametime, 4);
        // An enemy is taken only to reach its boold prefab. The copy is still active at 0.48 s and
        // gone by 0.54 s.
        var blood = Spawn(Pooled(100).boold, 0, 0);
        Host.Run(0.48f);
        Assert.True(blood.activeInHierarchy);
        Host.Run(0.06f);
        Assert.False(blood.activeInHierarchy);
    }
}
