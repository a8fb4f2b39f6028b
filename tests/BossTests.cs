/*
 * Tests the arena's boss through BossController: its health bar, its leaps, fireballs and minions,
 * the damage from each of Doge's attacks, its reward and its removal. Near puts Doge a set
 * distance from the boss's x at height 1. It is called again each frame or after each hit because
 * the boss moves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BossTests
{
    static BossController Boss => Get<BossController>("Boss");

    /// <summary>
    /// Only active roots with the name that are not in the enemy pool are counted, so the pool's
    /// own enemies never count as minions.
    /// </summary>
    static int Count(string name) => UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()
        .Count(g => g.name == name && g.activeSelf && !enemypool.SharedInstance.pooledobjects.Contains(g));

    static void Near(float dx) => Find("Doge").transform.position = new Vector3(At("Boss").x + dx, 1);

    [Fact]
    public void WithinEightyUnitsTheBarShowsAndTheBossLeapsFiresOrCallsAMinionOnItsTimer()
    {
        Fight();
        Host.Run(0.5f);
        Assert.False(Boss.healthBar.activeSelf);
        Assert.Equal(0, Boss.body.velocity.x);
        // At 79 units, just inside 80, the bar shows after one frame.
        Near(-79);
        Host.Frame();
        Assert.True(Boss.healthBar.activeSelf);
        bool leap = false, fire = false, minion = false;
        // The loop runs up to 1500 frames (30 s) with Doge kept 60 units left. A leap shows as
        // velocity (-15, 20), toward him.
        for (int frame = 0; frame < 1500 && !(leap && fire && minion); frame++)
        {
            int fires = Count("敌方火球(Clone)"), minions = Count("敌人(Clone)");
            Near(-60);
            Host.Frame();
            leap |= Boss.body.velocity.x == -15 && Boss.body.velocity.y == 20;
            fire |= Count("敌方火球(Clone)") > fires;
            minion |= Count("敌人(Clone)") > minions;
        }
        Assert.True(leap && fire && minion);
    }

    [Fact]
    public void SwingFireballAndKnifeHitsTakeTheirDamageKnockItBackAndDrainTheBars()
    {
        Fight();
        Boss.timer = 100;
        Near(-5);
        Host.Press(KeyCode.J);
        Host.Run(0.04f);
        // Health 200 falls by 5 for a swing, 25 for a fireball and 8 for a knife. 200 - 5 - 25 - 8
        // = 162, and 162 / 200 gives the 0.81 fill below.
        Assert.Equal(195, Boss.bosshealth);
        // The swing from the left knocks the boss right at 40.
        Assert.Equal(40, Boss.body.velocity.x);
        Host.Run(0.3f);
        Near(-5);
        Get<火球控制>("Doge/火球发射").firecontrol();
        Assert.True(Until(() => Boss.bosshealth == 170, 0.3f));
        Find("火球(Clone)").SetActive(false);
        Host.Run(0.3f);
        Near(-5);
        Doge.addrotateknife();
        Assert.True(Until(() => Boss.bosshealth == 162, 0.1f));
        Find("飞刀(Clone)").SetActive(false);
        Host.Frame();
        Assert.Equal(0.81f, Get<Image>("UI/Boss血条/血量").fillAmount);
        var slow = Get<Image>("UI/Boss血条/缓冲");
        // The buffer bar lags behind the health bar and reaches 0.81 within 2 s.
        Assert.True(slow.fillAmount > 0.85f);
        Assert.True(Until(() => slow.fillAmount == 0.81f, 2));
    }

    [Fact]
    public void AtNoHealthItPaysThirtyCoinsOnceAndGoesWithItsBarAfterTwoSeconds()
    {
        Fight();
        Near(-70);
        Host.Frame();
        Boss.bosshealth = 0;
        Host.Frame();
        var paid = Doge.gold;
        // Thirty coins at 2..9 each give 60..270, paid on the single frame after health hits 0.
        Assert.InRange(paid, 60, 270);
        Host.Run(1.9f);
        Assert.Equal(paid, Doge.gold);
        Assert.True(Find("Boss").activeSelf);
        Host.Run(0.2f);
        // After 2.1 s in all, Find returns null for both the boss and its bar.
        Assert.Null(Find("Boss"));
        Assert.Null(Find("UI/Boss血条"));
    }

    [Fact]
    public void ItsFireballHurtsDoge()
    {
        Fight();
        Host.Run(0.6f);
        GameObject shot = null;
        for (int frame = 0; frame < 1500 && shot == null; frame++)
        {
            Near(-20);
            Host.Frame();
            shot = Find("敌方火球(Clone)");
        }
        var lives = Doge.health;
        Assert.True(Doge.isGround);
        // The boss's fireball takes exactly one life and ends between 0 and 1.5 units right of
        // Doge.
        Assert.True(Until(() => Doge.health < lives, 1.5f));
        Assert.Equal(lives - 1, Doge.health);
        Assert.InRange(shot.transform.position.x - At("Doge").x, 0, 1.5f);
    }
}
