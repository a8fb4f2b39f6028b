/*
 * Tests the arena's shop, which has two slots that each hold one rolled item as a child. Clicking
 * an item buys it if Doge's gold covers the price, and the refresh button rerolls both slots.
 * Offer swaps slot 1's roll for a chosen item so every item can be bought in turn. Ownership flags
 * such as havefire and havesprint set on one slot show on the other after a frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ShopTests
{
    static 商品生成 Slot(int n) => Get<商品生成>("UI/超商/商品" + n);

    /// <summary>The arena with the shop open from the between-waves panel, and the wave started so time runs.</summary>
    static void OpenShop()
    {
        Load(4);
        Assert.True(Host.Click("UI/波间/商店"));
        Host.Click("UI/波间/开始");
        Host.Frame();
    }

    /// <summary>Puts the item into slot 1 in place of its roll, as a roll would, and returns its path.</summary>
    static string Offer(string item)
    {
        var slot = Slot(1);
        while (slot.transform.childCount > 0) UnityEngine.Object.DestroyImmediate(slot.transform.GetChild(0).gameObject);
        // The prefab is found by reading each public field of 商品生成 on the slot and keeping the
        // GameObject whose name matches the item.
        GameObject prefab = null;
        foreach (var f in typeof(商品生成).GetFields())
            if (f.GetValue(slot) is GameObject g && g.name == item) prefab = g;
        // Instantiate under the slot names the copy with "(Clone)" added, which is the path
        // returned below. The frame lets it start.
        UnityEngine.Object.Instantiate(prefab, slot.transform.position, Quaternion.identity, slot.transform);
        Host.Frame();
        return "UI/超商/商品1/" + item + "(Clone)";
    }

    [Fact]
    public void EveryItemTakesItsPriceAppliesItsEffectAndGoes()
    {
        OpenShop();
        // Health 2 keeps addlife clear of the full-health refusal.
        Doge.health = 2;
        var items = new (string name, int price, Func<bool> applied)[]
        {
            ("adddamage", 10, () => Get<Text>("UI/超商/伤害").text == "6"),
            ("addspeed", 10, () => Get<Text>("UI/超商/速度").text == "11"),
            ("addjumphigh", 10, () => Get<Text>("UI/超商/跳跃力").text == "21"),
            ("addoverattack", 15, () => Get<Text>("UI/超商/攻速").text == "0.4"),
            ("addlife", 25, () => Doge.health == 3),
            ("addextrajump", 30, () => Doge.otherjump == 2),
            ("addfire", 50, () => Find("UI/火球技能位置/火球技能(Clone)") != null && Slot(2).havefire),
            ("addfiredamage", 10, () => Doge.firedamage == 30),
            ("addsprint", 35, () => Find("UI/冲刺技能位置/冲刺技能(Clone)") != null && Slot(2).havesprint),
            ("addsprinttime", 15, () => Get<sprintbutton>("UI/冲刺技能位置/冲刺技能(Clone)").sprinttime == 0.25f),
            ("rotateknife", 40, () => Find("飞刀(Clone)") != null && Slot(1).haveknife),
        };
        // Order matters here: addfiredamage and addsprinttime rely on the fireball and sprint
        // bought earlier. Gold is set to exactly each price, so a purchase must leave 0 and remove
        // the item.
        foreach (var (name, cost, applied) in items)
        {
            var path = Offer(name);
            Doge.gold = cost;
            Assert.True(Host.Click(path), name);
            Host.Frame();
            Assert.True(applied(), name);
            Assert.Equal(0, Doge.gold);
            Assert.Equal("0", Get<Text>("UI/金币").text);
            Assert.Null(Find(path));
        }
    }

    [Fact]
    public void TooLittleGoldAndFullHealthShowTheirNoticesForPointSevenSeconds()
    {
        OpenShop();
        var path = Offer("addfire");
        // 49 gold is one short of addfire's 50. The notice is up at 0.6 s and down by 0.8 s, and
        // nothing is taken.
        Doge.gold = 49;
        Host.Click(path);
        Host.Run(0.6f);
        Assert.Equal(1, Alpha("UI/超商/金币不足"));
        Host.Run(0.2f);
        Assert.Equal(0, Alpha("UI/超商/金币不足"));
        Assert.NotNull(Find(path));
        Assert.Equal(49, Doge.gold);
        path = Offer("addlife");
        // 25 gold covers addlife, so only the full health of a fresh load refuses it.
        Doge.gold = 25;
        Host.Click(path);
        Host.Frame();
        Assert.Equal(1, Alpha("UI/超商/生命值已满"));
        Assert.NotNull(Find(path));
        Assert.Equal(25, Doge.gold);
        Host.Run(0.8f);
        Assert.Equal(0, Alpha("UI/超商/生命值已满"));
    }

    [Fact]
    public void RefreshAtExactlyThePriceRerollsBothSlotsAndChargesTheShownPriceUpToTen()
    {
        OpenShop();
        var (first, second) = (Slot(1).transform.GetChild(0), Slot(2).transform.GetChild(0));
        // 1 gold is exactly the first refresh price, and afterwards the shown price is 2.
        Doge.gold = 1;
        Assert.True(Host.Click("UI/超商/刷新"));
        Assert.NotSame(first, Slot(1).transform.GetChild(0));
        Assert.NotSame(second, Slot(2).transform.GetChild(0));
        Assert.Equal(0, Doge.gold);
        Assert.Equal("2", Get<Text>("UI/超商/刷新/价格").text);
        first = Slot(1).transform.GetChild(0);
        // At 0 gold against a price of 2, the slot keeps its item and the gold notice shows.
        Host.Click("UI/超商/刷新");
        Assert.Same(first, Slot(1).transform.GetChild(0));
        Assert.Equal(1, Alpha("UI/超商/金币不足"));
        // With the price and gold both at 10, the refresh charges 10 and the price stays at 10.
        Get<price>("UI/超商/刷新").pricenum = 10;
        Doge.gold = 10;
        Host.Click("UI/超商/刷新");
        Assert.Equal(0, Doge.gold);
        Assert.Equal(10, Get<price>("UI/超商/刷新").pricenum);
    }

    [Fact]
    public void AnOwnedSkillTurnsItsRollIntoTheUpgrade()
    {
        OpenShop();
        // Set on slot 1, the flags appear on slot 2 after a frame.
        Slot(1).havesprint = Slot(1).havefire = true;
        Host.Frame();
        Assert.True(Slot(2).havesprint && Slot(2).havefire);
        bool sprint = false, fire = false;
        // Over up to 500 rolls, slot 2 must never offer the owned skills and must reach both of
        // their upgrades.
        for (int roll = 0; roll < 500 && !(sprint && fire); roll++)
        {
            Slot(2).shop();
            var offered = Slot(2).transform.GetChild(0).name;
            Assert.NotEqual("addsprint(Clone)", offered);
            Assert.NotEqual("addfire(Clone)", offered);
            sprint |= offered == "addsprinttime(Clone)";
            fire |= offered == "addfiredamage(Clone)";
        }
        Assert.True(sprint && fire);
    }
}
