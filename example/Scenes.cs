/*
 * Builds the game's scenes in code, one builder per build index, for Host.Load to run. Small
 * helpers create each object and its components and return them so callers can wire fields.
 * Level<T> lays out the ground, Doge, camera and controls that Training and Arena share, and then
 * each of those scenes adds its own enemies, UI and prefabs. Prefabs come from Host.Prefab and
 * stay out of the scene until a script instantiates them. Builders run while Host is still
 * loading, so Awake and OnEnable wait until the finished roots are activated.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files and prefabs hold: the five scenes in build order, made with the real
/// scripts and their fields set as a scene file sets them. Panels are hidden through CanvasGroup.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An entry's position is its build index: Splash is 0, Menu 1, Training 2, Loading 3 and Arena
    /// 4. Moving an entry changes which scene an index loads.
    /// </summary>
    public static readonly Action[] All = { Splash, Menu, Training, Loading, Arena };
    /// <summary>
    /// Level builds the ground mask from this layer and puts only the floor on it; the walls stay
    /// on layer 0.
    /// </summary>
    const int GroundLayer = 8;

    static void Splash() => Obj("场景").AddComponent<场景>();

    static void Menu()
    {
        var ui = Obj("UI");
        var m = ui.AddComponent<menu>();
        Btn(ui, "学习", m.LearnGame);
        Btn(ui, "开始", m.PlayGame);
        Btn(ui, "退出", m.QuitGame);
    }

    static void Loading()
    {
        var load = Obj("Loadscene").AddComponent<Loadscene>();
        load.screen = Obj("画面", load.gameObject);
        load.slider = Obj("进度", load.screen).AddComponent<Slider>();
    }

    static void Training()
    {
        var (doge, p, ui) = Level<PlayerControllerBasic>();
        p.otherjump = 2;
        var m = ui.AddComponent<menu>();
        // Alpha 0 also clears blocksRaycasts, so Host.Click refuses the panel's 返回 button until a
        // script raises the panel.
        p.deathmenu = Panel(ui, "死亡", 0);
        Btn(p.deathmenu.gameObject, "返回", m.Returnmenu);
        Pause(ui, m.Returnmenu);
        var blood = Blood();
        var coin = Host.Prefab("金币");
        coin.tag = "Coin";
        Box(coin, 1, 1);
        coin.AddComponent<金币>();
        foreach (var x in new[] { 30f, 50f })
        {
            var e = Obj("敌人", null, x, 1, "enemy");
            var ai = e.AddComponent<learnDogeAI>();
            (ai.rb, ai.coll, ai.istouching) = (Body(e, 4), Box(e, 1, 2), e.AddComponent<Animator>());
            (ai.speed, ai.boold, ai.coin) = (3, blood, coin);
        }
        // The dummy has a trigger box and no Rigidbody, so the physics neither moves it nor treats
        // it as ground.
        var dummy = Obj("木桩", null, -10, 1, "enemy");
        Box(dummy, 1, 2, true);
        var hurt = dummy.AddComponent<enemyhurt>();
        (hurt.istouching, hurt.boold) = (dummy.AddComponent<Animator>(), blood);
        var platform = Obj("平台", null, 80, 4);
        Box(platform, 4, 1);
        var move = platform.AddComponent<moveground>();
        (move.rb, move.speed) = (Body(platform, 0), 3);
        // The points' local x of ±10 is relative to the platform, so they start at world (70, 4)
        // and (90, 4).
        move.leftpoint = Obj("leftpoint", platform, -10, 0).transform;
        move.rightpoint = Obj("rightpoint", platform, 10, 0).transform;
        var finish = Obj("终点", null, 120, 1).AddComponent<通关>();
        (finish.player, finish.pass) = (doge, Panel(ui, "通关", 0).gameObject);
        var music = Obj("音乐");
        music.AddComponent<AudioSource>();
        // Clip order sets the array indexes: 训练 is 0 and 死亡 is 1.
        music.AddComponent<learnaudio>().audios = Clips("训练", "死亡");
    }

    static void Arena()
    {
        var (doge, p, ui) = Level<PlayerController>();
        var m = ui.AddComponent<menu>();
        p.deathmenu = Panel(ui, "死亡", 0);
        Btn(p.deathmenu.gameObject, "返回", m.PlayReturnmenu);
        // Added disabled, so Host sends it no Start or Update until a script enables it.
        doge.AddComponent<残影>().enabled = false;
        doge.GetComponent<残影>().start = 0.1f;
        (p.buy, p.cantbuy, p.Lifeadd) = (doge.AddComponent<AudioSource>(), doge.AddComponent<AudioSource>(), doge.AddComponent<AudioSource>());
        (p.sprintspeed, p.fireposition, p.sprintposition) = (40f, Obj("火球技能位置", ui), Obj("冲刺技能位置", ui));
        p.UI4 = p.fireposition.AddComponent<CanvasGroup>();
        Obj("武器").AddComponent<武器跟随>().Doge = doge.transform;
        Obj("计时").AddComponent<time>();

        var fireball = Host.Prefab("火球");
        fireball.tag = "fire";
        Body(fireball, 0);
        Box(fireball, 2, 2, true);
        fireball.AddComponent<fire>().speed = 30;
        // A child at local y 0.5 of Doge, so it stays 0.5 above him as he moves; it starts at
        // world (0, 1.5).
        Obj("火球发射", doge, 0, 0.5f).AddComponent<火球控制>().fire = fireball;
        p.fire = Skill<firebutton>("火球技能", out var fireCD);
        p.fire.GetComponent<firebutton>().fireCD = fireCD;
        p.sprintUI = Skill<sprintbutton>("冲刺技能", out var sprintCD);
        (p.sprintUI.GetComponent<sprintbutton>().sprintCD, p.sprintUI.GetComponent<sprintbutton>().sprinttime) = (sprintCD, 0.2f);
        var shadow = Host.Prefab("残影");
        shadow.AddComponent<残影自毁>();
        Pool<sprintpool>("冲刺池", shadow, 10);
        p.rotateknife = Host.Prefab("飞刀");
        p.rotateknife.AddComponent<完全跟随>();
        // The blade sits 4 units right of the flying-knife prefab's origin and carries the spin.
        var knife = Obj("刀", p.rotateknife, 4, 0, "rotateattack");
        knife.AddComponent<旋转>().rotatespeed = 180;
        Box(knife, 2, 1, true);

        var shop = Panel(ui, "超商", 0).gameObject;
        shop.AddComponent<show>();
        Btn(shop, "关闭", shop.AddComponent<hide>().hideUI);
        Panel(shop, "金币不足", 0);
        Panel(shop, "生命值已满", 0);
        (p.Damage, p.Speed, p.Jumphige, p.Jumpnumber, p.attackspeed) = (Txt(shop, "伤害"), Txt(shop, "速度"), Txt(shop, "跳跃力"), Txt(shop, "跳跃次数"), Txt(shop, "攻速"));
        // Index order matters: the slot loop below reads items[0] as adddamage through items[10]
        // as rotateknife, and items[4] is addlife.
        var items = new[] { Item<adddamage>(), Item<addspeed>(), Item<addjumphigh>(), Item<addoverattack>(), Item<addlife>(), Item<addextrajump>(), Item<addfire>(), Item<addfiredamage>(), Item<addsprint>(), Item<addsprinttime>(), Item<rotateknife>() };
        items[4].GetComponent<addlife>().Lifefull = items[4].AddComponent<AudioSource>();
        var slots = new[] { Obj("商品1", shop).AddComponent<商品生成>(), Obj("商品2", shop).AddComponent<商品生成>() };
        // Each slot also points at the other one: for slots[0], othershop1 is slots[1]'s object,
        // and the reverse.
        foreach (var s in slots)
        {
            (s.damage, s.speed, s.jumpforce, s.overattack, s.addlife, s.addjump) = (items[0], items[1], items[2], items[3], items[4], items[5]);
            (s.addfire, s.addfiredamage, s.addsprint, s.addsprinttime, s.addrotateknife) = (items[6], items[7], items[8], items[9], items[10]);
            (s.shop1, s.othershop1) = (s.gameObject, slots.First(o => o != s).gameObject);
        }
        var refresh = Obj("刷新", shop);
        var cost = refresh.AddComponent<price>();
        (cost.pricenum, cost.addprice) = (1, Txt(refresh, "价格", "1"));
        // With a null name the button goes on 刷新 itself. Its listeners are added as both slots'
        // Product, then Price.
        Btn(refresh, null, slots[0].Product, slots[1].Product, cost.Price);

        var fight = Panel(ui, "战斗", 0);
        // Unlike 战斗 at alpha 0, these two panels start visible and clickable, since alpha 0.8 sets
        // blocksRaycasts.
        var ready = Panel(ui, "准备", 0.8f);
        var between = Panel(ui, "波间", 0.8f).gameObject;
        between.AddComponent<暂停>();
        var portal = Obj("portal", null, 40, 1);
        var spawn = Obj("生成点", portal);
        spawn.AddComponent<AudioSource>();
        // By the field names as they stand: fightUI gets the between-waves panel, fighttime the 战斗
        // panel and readytime the 准备 panel.
        var waves = spawn.AddComponent<随机生成>();
        (waves.count, waves.wave, waves.audios) = (Txt(fight.gameObject, "倒计时"), Txt(fight.gameObject, "波数"), Clips("准备", "战斗", "死亡"));
        (waves.fightUI, waves.fighttime, waves.readytime) = (between, fight.gameObject, ready.gameObject);
        // The 开始 button first hides the between-waves panel and then calls startfight.
        Btn(between, "开始", between.AddComponent<hide>().hideUI, waves.startfight);
        Btn(between, "商店", shop.GetComponent<show>().showUI1);
        Btn(between, "返回", m.PlayReturnmenu);

        var blood = Blood();
        var enemy = Host.Prefab("敌人");
        enemy.tag = "enemy";
        var ai = enemy.AddComponent<enemyAI>();
        (ai.rb, ai.coll, ai.istouching, ai.speed, ai.boold) = (Body(enemy, 4), Box(enemy, 1, 2), enemy.AddComponent<Animator>(), 4, blood);
        Pool<enemypool>("敌人池", enemy, 5);
        var coin = Host.Prefab("金币");
        coin.tag = "Coin";
        Box(coin, 1, 1, true);
        coin.AddComponent<金币>();
        Pool<coinpool>("金币池", coin, 5);
        // A coin placed straight into the scene at (-8, 1). Because the builder is still running,
        // its scripts wake with the rest when Load activates the roots.
        UnityEngine.Object.Instantiate(coin, new Vector3(-8, 1), Quaternion.identity);

        var bar = Obj("Boss血条", ui);
        var hp = Obj("血量", bar).AddComponent<Image>();
        var slow = Obj("缓冲", bar).AddComponent<Image>();
        // The bar is built with its two images and then hidden; the boss gets the bar and both
        // image objects.
        bar.SetActive(false);
        var enemyFire = Host.Prefab("敌方火球");
        enemyFire.tag = "enemyFire";
        Body(enemyFire, 0);
        Box(enemyFire, 2, 2, true);
        enemyFire.AddComponent<enemyFire>().speed = 20;
        var boss = Obj("Boss", null, 150, 6, "enemy");
        // Host's overlap test uses the collider size alone, so the boss's box stays 6 by 12
        // whatever this scale is.
        boss.transform.localScale = new Vector3(3, 3, 1);
        var bc = boss.AddComponent<BossController>();
        (bc.body, bc.coll, bc.istouching, bc.boold, bc.fire, bc.enemy) = (Body(boss, 4, 3), Box(boss, 6, 12), boss.AddComponent<Animator>(), blood, enemyFire, enemy);
        (bc.speed, bc.jump, bc.timeMax, bc.healthBar, bc.booldText, bc.slowText) = (15, 20, 1.5f, bar, hp.gameObject, slow.gameObject);
    }

    /// <summary>Ground, camera, Doge with his attack, and the controls that both levels share.</summary>
    static (GameObject doge, T controller, GameObject ui) Level<T>() where T : MonoBehaviour, new()
    {
        // The floor is 400 wide around x 60, spanning -140 to 260, with its top at y 0. The walls
        // at -50 and 250 rise from 0 to 20.
        Ground("地面", 60, -1, 400, 2, GroundLayer);
        Ground("左墙", -50, 10, 2, 20, 0);
        Ground("右墙", 250, 10, 2, 20, 0);
        // At y 1 with a box 2 high, Doge's bottom rests on the floor's top at 0.
        var doge = Obj("Doge", null, 0, 1, "Player");
        doge.transform.localScale = new Vector3(-1, 1, 1);
        var controller = doge.AddComponent<T>();
        // dynamic lets the same assignments reach either controller type by field name at run
        // time. A field the type lacks throws there, not at compile time.
        dynamic p = controller;
        // One Animator serves as the hurt, death and attack animator. The ground mask below, 1 <<
        // 8 = 256, holds layer 8 alone.
        var anim = doge.AddComponent<Animator>();
        (p.rb, p.coll, p.hurtanim, p.deathanim, p.attackanim) = (Body(doge, 4, 2), Box(doge, 1, 2), anim, anim, anim);
        (p.speed, p.jumpforce, p.ground) = (10f, 20f, (LayerMask)(1 << GroundLayer));
        (p.jump, p.getgold, p.hurtaudio) = (doge.AddComponent<AudioSource>(), doge.AddComponent<AudioSource>(), doge.AddComponent<AudioSource>());
        var a = Obj("attack", doge, 0, 0, "attack");
        var atk = a.AddComponent<attack>();
        (atk.attackanim, atk.overattack, atk.damage, atk.waittime) = (anim, 0.5f, 5, 0.2f);
        // The attack box starts disabled, so Host's collider lists skip it until a script turns it
        // on.
        atk.attack1 = Box(a, 8, 3, true);
        atk.attack1.enabled = false;
        a.AddComponent<AudioSource>();
        atk.audios = Clips("挥刀", "命中");
        p.attack = atk.attack1;
        Obj("Main Camera").AddComponent<transform>().player = doge.transform;

        var ui = Obj("UI");
        var stick = Obj("摇杆", ui);
        p.UI1 = stick.AddComponent<CanvasGroup>();
        p.joystick = stick.AddComponent<Joystick>();
        // A lambda is used because a method group cannot be taken from a dynamic receiver.
        p.UI2 = Btn(ui, "跳跃", () => p.newjump1()).gameObject.AddComponent<CanvasGroup>();
        p.UI3 = Btn(ui, "攻击", atk.Attack1).gameObject.AddComponent<CanvasGroup>();
        (p.life1, p.life2, p.life3) = (Panel(ui, "生命1", 1), Panel(ui, "生命2", 1), Panel(ui, "生命3", 1));
        p.goldnumber = Txt(ui, "金币", "0");
        return (doge, controller, ui);
    }

    static void Pause(GameObject ui, Action back)
    {
        var panel = Panel(ui, "暂停", 0).gameObject;
        panel.AddComponent<暂停>();
        // The pause button hangs from ui, not from the panel, so it stays clickable while the
        // hidden panel blocks its own buttons.
        Btn(ui, "暂停按钮", panel.AddComponent<show>().showUI);
        Btn(panel, "继续", panel.AddComponent<hide>().hideUI);
        Btn(panel, "返回", back);
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
    {
        // A new GameObject starts as a root. SetParent moves it, and localPosition is set
        // afterwards so x and y are relative to the parent.
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y);
        // A null tag keeps the default "Untagged".
        if (tag != null) g.tag = tag;
        return g;
    }

    static void Ground(string name, float x, float y, float w, float h, int layer)
    {
        // With no Rigidbody, Host treats the box as ground and pushes bodies out of it, walls on
        // layer 0 included.
        var g = Obj(name, null, x, y);
        g.layer = layer;
        Box(g, w, h);
    }

    static BoxCollider2D Box(GameObject g, float w, float h, bool trigger = false)
    {
        var c = g.AddComponent<BoxCollider2D>();
        (c.size, c.isTrigger) = (new Vector2(w, h), trigger);
        return c;
    }

    static Rigidbody2D Body(GameObject g, float gravity, float drag = 0)
    {
        var rb = g.AddComponent<Rigidbody2D>();
        (rb.gravityScale, rb.drag, rb.constraints) = (gravity, drag, RigidbodyConstraints2D.FreezeRotation);
        return rb;
    }

    static CanvasGroup Panel(GameObject parent, string name, float alpha)
    {
        // blocksRaycasts follows alpha only here, at creation; later alpha changes leave it as it
        // is.
        var c = Obj(name, parent).AddComponent<CanvasGroup>();
        (c.alpha, c.blocksRaycasts) = (alpha, alpha > 0);
        return c;
    }

    /// <summary>A button named name under parent, or on parent itself when name is null.</summary>
    static Button Btn(GameObject parent, string name, params Action[] clicks)
    {
        var b = (name == null ? parent : Obj(name, parent)).AddComponent<Button>();
        foreach (var click in clicks) b.onClick.AddListener(click);
        return b;
    }

    static Text Txt(GameObject parent, string name, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip(n)).ToArray();

    static GameObject Blood()
    {
        // One blood prefab per scene, shared by every enemy that gets it.
        var blood = Host.Prefab("血");
        blood.AddComponent<粒子特效>().time = 0.5f;
        return blood;
    }

    static GameObject Item<T>() where T : MonoBehaviour, new()
    {
        // Named after the script type, so Item<addlife>() makes "addlife".
        var g = Host.Prefab(typeof(T).Name);
        g.AddComponent<Button>();
        g.AddComponent<T>();
        return g;
    }

    /// <summary>A skill button prefab with its countdown Text.</summary>
    static GameObject Skill<T>(string name, out Text cd) where T : MonoBehaviour, new()
    {
        var g = Host.Prefab(name);
        g.AddComponent<Button>();
        g.AddComponent<CanvasGroup>();
        g.AddComponent<T>();
        cd = Txt(g, "冷却");
        cd.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        return g;
    }

    static void Pool<T>(string name, GameObject prefab, int amount) where T : MonoBehaviour, new()
    {
        // Uses dynamic for the same reason as Level: the two fields are set by name on whichever
        // pool type T is.
        dynamic pool = Obj(name).AddComponent<T>();
        (pool.objectToPool, pool.amountToPool) = (prefab, amount);
    }
}
