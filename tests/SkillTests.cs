/*
 * Tests the bought skills in the arena: the fireball on K or its button, the sprint on L or its
 * button, and the circling knife. It checks their speeds, cooldown texts, how long they last and
 * the damage they deal to a pooled enemy with 13 health.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class SkillTests
{

    [Fact]
    public void KOrTheButtonShootsAFireballTheWayDogeFacesThatHurtsByFireDamage()
    {
        Fight();
        Doge.addfire();
        Host.Frame();
        const string button = "UI/火球技能位置/火球技能(Clone)";
        Host.Press(KeyCode.K);
        // 0.06 s after K, the fireball is at the launcher's height moving 30 to the right, and the
        // cooldown text reads 9.
        Host.Run(0.06f);
        var ball = Find("火球(Clone)");
        Assert.Equal(At("Doge/火球发射").y, ball.transform.position.y);
        Assert.Equal(30, ball.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal("9", Get<Text>(button + "/冷却").text);
        Assert.False(Host.Click(button));
        // The button still refuses at 7.92 s after the shot and works by 8.12 s.
        Host.Run(7.86f);
        Assert.False(Host.Click(button));
        Host.Run(0.2f);
        // Scale x 1 turns Doge left, so the next shot goes at -30 toward the enemy 7 units left.
        // 13 - 25 = -12 shows 25 fire damage.
        Find("Doge").transform.localScale = new Vector3(1, 1, 1);
        var enemy = Pooled(At("Doge").x - 7);
        Assert.True(Host.Click(button));
        Host.Run(0.04f);
        Assert.Equal(-30, Find("火球(Clone)").GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(Until(() => enemy.health == 13 - 25, 0.5f));
    }

    [Fact]
    public void LOrTheButtonDashesWithAfterimagesAndAddSprintTimeLengthensIt()
    {
        Fight();
        Doge.addsprint();
        Get<商品生成>("UI/超商/商品1").havesprint = true;
        Host.Frame();
        const string button = "UI/冲刺技能位置/冲刺技能(Clone)";
        Host.Press(KeyCode.L);
        Host.Run(0.04f);
        // The dash sets velocity 40 and makes the collider a trigger. By 0.22 s Doge is past x 6
        // and two afterimages from sprintpool are out.
        Assert.Equal(40, Doge.rb.velocity.x);
        Assert.True(Doge.coll.isTrigger);
        Host.Run(0.18f);
        Assert.True(At("Doge").x > 6);
        var shadows = sprintpool.SharedInstance.pooledobjects.FindAll(o => o.activeSelf);
        Assert.Equal(2, shadows.Count);
        // The dash is over by 0.32 s with cooldown 4 shown, and the afterimages are gone by 1.02
        // s.
        Host.Run(0.1f);
        Assert.False(Doge.issprint);
        Assert.False(Doge.coll.isTrigger);
        Assert.Equal("4", Get<Text>(button + "/冷却").text);
        Host.Run(0.7f);
        Assert.DoesNotContain(shadows, o => o.activeSelf);
        Host.Run(2.1f);
        Assert.Equal("1", Get<Text>(button + "/冷却").text);
        // After addsprinttime, the dash still runs at 0.22 s and is over by 0.28 s.
        Doge.addsprinttime();
        Assert.True(Host.Click(button));
        Host.Run(0.22f);
        Assert.True(Doge.issprint);
        Host.Run(0.06f);
        Assert.False(Doge.issprint);
    }

    [Fact]
    public void KAndLPressedOnAFrameWithoutAPhysicsStepCountAtTheNextStep()
    {
        Load(4);
        Doge.addfire();
        Doge.addsprint();
        Get<商品生成>("UI/超商/商品1").havesprint = true;
        Host.Frame();
        // K and L are pressed before the wave starts, while timeScale is 0. They still take effect
        // within 0.08 s once the wave starts.
        Host.Press(KeyCode.K);
        Host.Press(KeyCode.L);
        Host.Frame();
        Assert.True(Host.Click("UI/波间/开始"));
        Host.Run(0.08f);
        Assert.NotNull(Find("火球(Clone)"));
        Assert.True(Doge.issprint);
    }

    [Fact]
    public void TheBoughtKnifeFollowsDogeCirclesHimAndTakesEightHealth()
    {
        Fight();
        var enemy = Pooled(4);
        Doge.addrotateknife();
        Host.Run(0.04f);
        // The knife takes 8 within 0.04 s, and the enemy is then switched off.
        Assert.Equal(13 - 8, enemy.health);
        enemy.gameObject.SetActive(false);
        Host.Hold(KeyCode.D);
        Host.Run(0.5f);
        var knife = Find("飞刀(Clone)/刀").transform;
        // After 0.5 s walking right, the knife's parent shares Doge's x. The blade is 4 units from
        // him and more than 3.5 above.
        Assert.Equal(At("Doge").x, knife.parent.position.x);
        var offset = knife.position - At("Doge");
        Assert.Equal(4, offset.magnitude, 2);
        Assert.True(offset.y > 3.5f);
    }
}
