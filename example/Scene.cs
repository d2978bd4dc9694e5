// Builds the scene "game" from code, as ../shared/scene.md lays it out, with the game's own classes.
// Unity would load it from the scene file; there is no art, so an object has a SpriteRenderer or an
// Image only where the code reads one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene {
    /// <summary>The on-screen buttons and the handler a tap on each calls (Unity's onClick).</summary>
    public static readonly Dictionary<GameObject, Action> Buttons = new Dictionary<GameObject, Action>();

    public static void Build() {
        Buttons.Clear();
        // Always on
        var camera = Make("Main Camera", tag: "MainCamera");
        var startsound = Sound("startsound");
        var startm = Sound("startm", loop: true);
        var music = Make("Musicmanage", tag: "Music");
        music.With<Musicmanage>(new {
            sounds = new[] { Sound("gem", music), Sound("music", music, loop: true), Sound("kill", music), Sound("refused", music), Sound("shot", music) }
        });
        Make("BG").With<SpriteRenderer>().With<SpriteColorRandomizer>(new {
            colors = new[] { new Color(0.2f, 0.3f, 0.5f), new Color(0.4f, 0.2f, 0.4f), new Color(0.2f, 0.4f, 0.3f) }
        });
        Make("unityObj").With<unityGameObj>();
        var canvas = Make("Canvas");
        var ui = new Func<global::Button>(() => canvas.GetComponent<global::Button>());

        // Menu
        var panel = Make("ModePanel");
        var modes = new Func<StartButton>(() => panel.GetComponent<StartButton>());
        var buy = new Func<buttonc>(() => panel.GetComponent<buttonc>());
        var button01 = Button("Button01", panel, () => modes().SelectNormalMode());
        var button02 = Button("Button02", panel, () => modes().SelectWealthMode());
        var button03 = Button("Button03", panel, () => modes().SelectItemMode());
        var button04 = Button("Button04", panel, () => modes().SelectStartGame());
        var button02c = Button("Button02c", panel, () => buy().Buy01());
        var button03c = Button("Button03c", panel, () => buy().Buy02());
        var questionB = Button("QuestionB", panel, () => ui().question());
        var kquestionB = Button("KQuestionB", panel, () => ui().Kquestion(), on: false);
        var infoButton = Button("InfoButton", panel, () => ui().ShowInfo());
        var infoClose = Button("InfoCloseButton", panel, () => ui().CloseInfo(), on: false);
        var backButton = Button("BackButton", panel, () => ui().QuitFade());
        var question = Make("Question", parent: panel, on: false).With<Image>();
        var infoPanel = Make("InfoPanel", parent: panel, on: false).With<Image>();
        question.transform.localScale = infoPanel.transform.localScale = new Vector3(1, 0, 1);
        var labels = new[] { "NormalModeLabel", "WealthModeLabel", "ItemModeLabel", "WealthCounterText", "ItemCounterText" }
            .Select(n => Label(n, panel)).ToArray();

        // Prefabs
        var spark = Prefab(Make("spark").With<rmove>(new { time = 1 }));
        var gem = Prefab(Make("gem", tag: "baoshi").With<baoshi>(new { Money_ = 10, DestroyParticle = spark }).Circle(0.2f));
        var sparks = new { Baoshi = gem, ESparkles = spark, Sparkles = spark };
        var enemy1 = Prefab(Make("enemy1", tag: "Enemy").With<enemy>(sparks).Circle(0.3f));
        var enemy2 = Prefab(Make("enemy2", tag: "Enemy").With<enemy>(sparks, new { health = 40, maxHealth = 40, Score = 2, enemy01 = enemy1 }).Circle(0.3f));
        var star = Prefab(Make("star", tag: "Enemy").With<enemy>(sparks, new { Damage = 0, Damage_ = 0, Score = 0 }).Circle(0.3f));
        var boss = Prefab(Make("boss", tag: "Enemy").With<enemy>(sparks, new { health = 200, maxHealth = 200, speed = 0.4f, Damage = 50, Damage_ = 50, Score = 5 }).Circle(0.3f));
        var missile = Prefab(Make("missile", tag: "Missile").With<HomingMissile>(new { speed = 1.2f, hSparkles = spark }).Circle(0.3f));
        var bullet1 = Prefab(Make("bullet1", tag: "bullet").With<Bullet>(new { damage = 10, BParticle = spark }).Circle(0.1f));
        var bullet2 = Prefab(Make("bullet2", tag: "bullet").With<Bullet>(new { damage = 20, BParticle = spark }).Circle(0.1f));
        var bullet3 = Prefab(Make("bullet3", tag: "bullet03").With<Bullet>(new { damage = 5, BParticle = spark }).Circle(0.1f));
        var shard = Prefab(Make("shard", tag: "bullet").With<Bullet>(new { damage = 20, BParticle = spark }).Circle(0.1f));
        var item = Prefab(Make("item", tag: "daoju").With<FallingItem>(new { SpawnVariantCount = 3, ESparkles = spark, DJSParticle = spark }).Circle(0.3f));
        var disc = Prefab(Make("disc").With<FadingDisc>(new { DdParticle = spark }).With<SpriteRenderer>(new { color = new Color(1, 1, 1, 0) }).Circle(3));
        disc.transform.localScale = new Vector3(0.1f, 0.1f, 1);

        // Play
        var healthBar = Make("HealthBar");
        var fill = Make("HealthBarFill", parent: healthBar).With<Image>();
        var hptext = Label("hptext", healthBar);
        var scoreText = Label("ScoreText", text: "0");
        var caption = Label("Text");
        var itemTimerText = Label("ItemTimerText");
        var fbText = Label("FbText");
        var tipText = Label("TipText");
        var skillTimerText = Label("SkillTimerText", on: false);
        var xq = Make("xq", tag: "XQ");
        var ray = Make("ray", parent: xq, tag: "shexian", on: false).Circle(4);
        var slots = new GameObject[3];
        var lanes = new GameObject[3];
        var clicks = new Action[] { () => ui().Click01(), () => ui().Click02(), () => ui().Click03() };
        for (int i = 0; i < 3; i++) {
            slots[i] = Button($"SkillSlot{i + 1}", null, clicks[i]).With<RepeatPressEventTrigger>(new { ButtonIndex = i });
            lanes[i] = Label($"Lane{i + 1}Text", slots[i], "1");
        }
        var guard = new {
            ProjectilePrefabs = new[] { bullet1, bullet2, bullet3 }, BParticle = spark, Lane1Text = lanes[0], Lane2Text = lanes[1], Lane3Text = lanes[2],
            SkillTimerText = skillTimerText, PlanetPowerEffect = ray, PlanetTransform = xq, FinalDefensePrefab = disc
        };
        Make("s1", 0, 1.2f, xq).With<shouwei>(guard);
        Make("s2", 1.04f, -0.6f, xq).With<shouwei>(guard);
        Make("s3", -1.04f, -0.6f, xq).With<shouwei>(guard);
        xq.With<Planet>(new {
            Health = 100, hptext, HealthBarFill = fill, ScoreText = scoreText, boom = Sound("boom", xq), hit = Sound("hit", xq), DestroyParticle = spark, DdParticle = spark
        }).Circle(1);
        var money = Make("money", -4, 6, tag: "money");
        money.With<money>(new { Money = 100, moneytext = Label("moneytext", money) }).Circle(0.5f);
        var daoju = Make("daoju", 0, 6).With<ItemSpawner>(new { Timer = 60, timer = 60, Ttext = itemTimerText, ItemPrefab = item });
        var gdanru = Make("GDanru", on: false).With<Image>().With<Danru>();
        var enemies = Make("Enemymanage");
        var spawner = new { Enemies = new[] { enemy1, enemy2, star, boss, missile }, Speed = 4, HorizontalBound = 5, Timer = 6, timr = 2 };
        Make("Enemymanage01", 0, 7, enemies).With<Enemymanage>(spawner);
        Make("Enemymanage02", 0, -7, enemies).With<Enemymanage>(spawner);
        Make("CrystalStorm", 5, 0, enemies).With<CrystalStormEvent>(new { fbtext = fbText, CrystalShardPrefab = shard });
        Make("denemy").With<dEnemy>().Circle(2.5f);

        // Game over
        var hidden = new Color(0.196f, 0.196f, 0.196f, 0);
        var bscore = Label("BScore", on: false).With<Text>(new { color = hidden });
        Label("Text", bscore).With<Text>(new { color = hidden });
        var newBest = Make("NewBest", on: false).With<Image>(new { color = new Color(1, 1, 1, 0) });
        var replay = Button("ReplayButton", null, () => ui().StartFade(), on: false);
        var home = Button("HomeButton", null, () => ui().QuitFade(), on: false);
        var watch = Button("GButton", null, () => ui().WatchAd(), on: false);
        foreach (var b in new[] { replay, home, watch }) {
            b.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            b.transform.localPosition = new Vector3(0, -420);
        }

        camera.With<GameManage>(new {
            ReplayButton = replay, HomeButton = home, GButton = watch, button1 = slots[0], button2 = slots[1], button3 = slots[2], stext = scoreText,
            GameOverPanel = healthBar, GameOverText = caption, BScore = bscore, NewBest = newBest, FbText = fbText, startsound, startm
        });
        canvas.With<global::Button>(new {
            agbutton = replay, bkbutton = home, Gbutton = watch, QuestionB = questionB, KQuestionB = kquestionB, Question = question,
            InfoButton = infoButton, InfoCloseButton = infoClose, InfoPanel = infoPanel
        });
        panel.With<StartButton>(new {
            Button01 = button01, Button02 = button02, Button03 = button03, Button04 = button04, QuestionB = questionB, ModePanel = panel, CastleObject = xq,
            Musicmanage = music, Enemymanage = enemies, HealthBar = healthBar, money, ItemTimerObject = daoju, SkillSlot1 = slots[0], SkillSlot2 = slots[1],
            SkillSlot3 = slots[2], ScoreText = scoreText, Text = caption, ItemTimerText = itemTimerText, FbText = fbText, TipText = tipText, BackButton = backButton,
            GDanru = gdanru, NormalModeLabel = labels[0], WealthModeLabel = labels[1], ItemModeLabel = labels[2], Button02c = button02c, Button03c = button03c
        }).With<buttonc>(new {
            Button02 = button02, Button03 = button03, Button02c = button02c, Button03c = button03c, WealthCounterText = labels[3], ItemCounterText = labels[4]
        });
        startm.GetComponent<AudioSource>().Play();
        music.transform.Find("music").GetComponent<AudioSource>().Play();
    }

    private static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = null, bool on = true) {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        if (!on) go.SetActive(false);
        return go;
    }

    private static GameObject Button(string name, GameObject parent, Action click, bool on = true) {
        var go = Make(name, parent: parent, on: on).With<Image>();
        Buttons[go] = click;
        return go;
    }

    private static GameObject Label(string name, GameObject parent = null, string text = "", bool on = true) =>
        Make(name, parent: parent, on: on).With<Text>(new { text });

    private static GameObject Sound(string name, GameObject parent = null, bool loop = false) =>
        Make(name, parent: parent).With<AudioSource>(new { loop });

    private static GameObject Prefab(GameObject go) => Engine.Prefab(go);

    private static GameObject Circle(this GameObject go, float radius) => go.With<Collider2D>(new { radius });

    /// <summary>Adds the component once and sets its fields, public or serialized, from each set of values in turn.</summary>
    private static GameObject With<T>(this GameObject go, params object[] fieldSets) where T : Component, new() {
        var component = go.GetComponent<T>() ?? go.AddComponent<T>();
        foreach (var p in fieldSets.SelectMany(s => s.GetType().GetProperties().Select(p => (p, value: p.GetValue(s))))) {
            var field = typeof(T).GetField(p.p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field.SetValue(component, Convert(p.value, field.FieldType));
        }
        return go;
    }

    private static object Convert(object value, Type type) {
        if (value is GameObject go && type != typeof(GameObject))
            return typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(go, null);
        if (value is Array array && type.IsGenericType) {
            var list = (IList)Activator.CreateInstance(type);
            foreach (var e in array) list.Add(Convert(e, type.GetGenericArguments()[0]));
            return list;
        }
        return value is IConvertible ? System.Convert.ChangeType(value, type) : value;
    }
}
