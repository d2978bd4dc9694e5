/*
 * Plays the game's jobs through the host's text commands (press, hold, release, key, wait), then
 * checks the scene, on-screen texts, PlayerPrefs and printed output. Each test begins from Play's
 * reset and fixed Random seed, so results that depend on chance repeat from run to run. Start or
 * StartMode then builds the menu or a mode from the given prefs. Find goes through
 * GameObject.Find, which skips inactive and destroyed objects, so Assert.Null(Find(name)) checks
 * that an object is hidden or gone. Only the quit test differs: it drives Host.Main from
 * redirected console input in a temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/jobs.md, run as a player runs it through the host.</summary>
public class JobTests : Play {
    /// <summary>
    /// Each row names the button that opens a panel, the button that closes it, and the panel.
    /// Opening is expected to swap the open button for the close button, and closing to swap them
    /// back.
    /// </summary>
    [Theory]
    [InlineData("QuestionB", "KQuestionB", "Question")]
    [InlineData("InfoButton", "InfoCloseButton", "InfoPanel")]
    public void HelpAndInfoPanelsOpenAndClose(string open, string close, string panel) {
        Start();
        Run($"press {open}", "wait 0.5");
        // After half a second the panel is expected to be at full height or more and to share the
        // BG sprite's color.
        Assert.True(Find(panel).transform.localScale.y >= 1);
        Assert.Equal(Get<SpriteRenderer>("BG").color, Get<Image>(panel).color);
        Assert.Null(Find(open));
        Assert.NotNull(Find(close));
        Run($"press {close}", "wait 0.5");
        Assert.Null(Find(panel));
        Assert.Null(Find(close));
        Assert.NotNull(Find(open));
    }

    [Fact]
    public void ModeLabelsShowBestsAndUnlocks() {
        // Only a mode-1 best of 7 is saved, with no Money or Djs, so mode 2 is expected to stay
        // locked: its label says so, and Button02c stands in for Button02.
        Start("Bestscore01=7");
        Assert.Equal("普通模式  7 分", TextOf("NormalModeLabel"));
        Assert.Equal("此模式待解锁", TextOf("WealthModeLabel"));
        Assert.Null(Find("Button02"));
        Assert.NotNull(Find("Button02c"));
        Engine.Reset();
        // With 20000 money and 200 items saved, mode 2 is expected to be unlocked, mode 3's locked
        // button gone, and both counters to echo those totals.
        Start("Money=20000 Djs=200 Bestscore02=3");
        Assert.Equal("万贯家产  3 分", TextOf("WealthModeLabel"));
        Assert.Equal("疯狂道具  0 分", TextOf("ItemModeLabel"));
        Assert.Equal("当前累计获得 20000 个", TextOf("WealthCounterText"));
        Assert.Equal("当前累计接受 200 次", TextOf("ItemCounterText"));
        Assert.NotNull(Find("Button02"));
        Assert.Null(Find("Button03c"));
    }

    /// <summary>
    /// Each row gives the mode, its starting money, the Enemymanage02 spawn timer, the item
    /// spawner's timer, and whether SkillSlot3 repeats while held. Only mode 1 repeats, and only
    /// mode 2 starts with 10000.
    /// </summary>
    [Theory]
    [InlineData(1, 100, 6, 60, true)]
    [InlineData(2, 10000, 5, 60, false)]
    [InlineData(3, 100, 5, 25, false)]
    public void StartingAModeShowsPlayWithItsSettings(int mode, float money, float spawnTimer, float itemTimer, bool hold) {
        StartMode(mode, "Money=20000 Djs=200");
        Assert.Null(Find("ModePanel"));
        foreach (var name in new[] { "xq", "s1", "s2", "s3", "money", "ScoreText", "ItemTimerText", "FbText" }) Assert.NotNull(Find(name));
        Assert.True(Manager.enabled);
        Assert.Equal(mode, Manager.Best);
        Assert.Equal(money, Get<money>("money").Money);
        Assert.Equal(spawnTimer, Get<Enemymanage>("Enemymanage02").Timer);
        Assert.Equal(itemTimer, Get<ItemSpawner>("daoju").timer);
        Assert.Equal(hold, Get<RepeatPressEventTrigger>("SkillSlot3").enabled);
    }

    [Fact]
    public void FiringCostsMoneyAndSendsBulletsOutward() {
        StartMode();
        // One shot is expected to take 1 of the 100 starting money and, within 0.1 s, carry
        // bullet1 more than 1.3 units from the origin.
        Run("press SkillSlot1", "wait 0.1");
        Assert.Equal(99, Get<money>("money").Money);
        Assert.True(Clone("bullet1").transform.position.magnitude > 1.3f);
        // Holding for a second repeats the shot. Either 8 or 9 bullet2 clones are accepted, since
        // the count depends on where the frame steps fall.
        Run("hold SkillSlot2", "wait 1", "release SkillSlot2", "wait 0.5");
        Assert.InRange(Count("bullet2"), 8, 9);
        // With no money left, pressing SkillSlot3 is expected to fire nothing and play sounds[3]
        // instead.
        Get<money>("money").Money = 0;
        Run("press SkillSlot3", "wait 0.1");
        Assert.Equal(0, Count("bullet3"));
        Assert.True(Get<Musicmanage>("Musicmanage").sounds[3].isPlaying);
    }

    [Fact]
    public void ShotEnemiesScoreAndTheirGemsFillTheMoneyCounter() {
        StartMode();
        // Two seconds let enemies arrive, ten seconds of held fire shoot some, and the last four
        // let their gems reach the counter. Saved money is then expected to be ten per point, so a
        // score of 6 gives 60.
        Run("wait 2", "hold SkillSlot2", "wait 10", "release SkillSlot2", "wait 4");
        Assert.True(Manager.Score > 0);
        Assert.Equal(Manager.Score.ToString(), TextOf("ScoreText"));
        Assert.Equal(Manager.Score * 10, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void WavesHitThePlanet() {
        StartMode();
        // Thirty seconds without firing let enemies reach the planet. The bar fill and the text
        // both come from Health, so a Health of 80 reads 0.8 and "80%".
        Run("wait 30");
        Assert.True(Planet.Health < 100);
        Assert.Equal(Planet.Health / 100f, Get<Image>("HealthBarFill").fillAmount);
        Assert.Equal(Planet.Health + "%", TextOf("hptext"));
    }

    [Fact]
    public void AnItemDropsAndGivesASkill() {
        // In mode 3, one item is expected to drop within 24.5 s and raise Djs from 200 to 201.
        // Five seconds later it should be gone, with a skill timer showing a skill's name and the
        // seconds left.
        StartMode(3, "Djs=200");
        Run("wait 24.5");
        Assert.Equal(1, Count("item"));
        Assert.Equal(201, PlayerPrefs.GetInt("Djs"));
        Run("wait 5");
        Assert.Equal(0, Count("item"));
        Assert.Matches("^(无限火力|星球力量|最终防御)-\\d+s$", TextOf("SkillTimerText"));
    }

    [Fact]
    public void TheCrystalStormComesAndGoes() {
        StartMode();
        Assert.Equal("距黑水晶风暴来袭还有-179s", TextOf("FbText"));
        // Cutting the storm's countdown to half a second makes the storm start within the next
        // second, so the storm text and dEnemy's isDamaging are expected to switch.
        Get<CrystalStormEvent>("CrystalStorm").Timer = 0.5f;
        Run("wait 1");
        Assert.Equal("黑水晶风暴持续中-9s", TextOf("FbText"));
        Assert.True(Get<dEnemy>("denemy").isDamaging);
        var enemy = Spawn("enemy1", 0, 2.6f);
        Run("wait 0.5");
        Assert.True(Count("shard") > 0);
        Assert.True(enemy == null);
        Run("wait 9.5");
        Assert.StartsWith("距黑水晶风暴来袭还有-119s", TextOf("FbText"));
        Assert.False(Get<dEnemy>("denemy").isDamaging);
    }

    [Fact]
    public void GameOverSavesTheBestAndReplayShowsItOnTheMenu() {
        StartMode();
        // Four points and 100 damage end the game. By 1.8 s sounds[1] is expected to stop. By 4.8
        // s play objects and enemies should be gone, and the best of 4 saved for mode 1 and shown
        // with NewBest.
        Planet.AddScore(4);
        Planet.TakeDamage(100);
        Run("wait 1.8");
        Assert.False(Get<Musicmanage>("Musicmanage").sounds[1].isPlaying);
        Run("wait 3");
        Assert.Null(Find("xq"));
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        Assert.Equal(4, PlayerPrefs.GetInt("Bestscore01"));
        Assert.Equal("4", Find("BScore").transform.Find("Text").GetComponent<Text>().text);
        Assert.NotNull(Find("NewBest"));
        Assert.Null(Find("SkillSlot1"));
        Run("press ReplayButton", "wait 1");
        Assert.Equal("普通模式  4 分", TextOf("NormalModeLabel"));
    }

    [Fact]
    public void BuyingAHiddenModeIsRefusedUnpaid() {
        Start();
        Assert.Contains("Pay Fail, ", Run("press Button02c", "wait 0.1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.Null(Find("Button02"));
        PayService.AnswerPaid = true;
        Run("press Button03c", "wait 0.1");
        Assert.Equal(200, PlayerPrefs.GetInt("Djs"));
        Assert.NotNull(Find("Button03"));
    }

    [Fact]
    public void AnAdShowsAfterGameOver() {
        StartMode();
        Assert.Contains("GButton is not showing", Run("press GButton"));
        Planet.TakeDamage(100);
        Run("wait 5");
        Assert.Contains("Advertisement: an ad was shown", Run("press GButton", "wait 0.1"));
    }

    [Theory]
    [InlineData("key Escape")]
    [InlineData("press BackButton")]
    public void QuittingEndsTheHostAndWritesPrefs(string command) {
        // Host.Main reads and writes playerprefs.txt in the current directory, so the test moves
        // into a fresh temporary folder. The finally block restores the directory and console
        // input for later tests.
        var folder = Directory.CreateTempSubdirectory().FullName;
        var current = Directory.GetCurrentDirectory();
        var input = Console.In;
        try {
            Directory.SetCurrentDirectory(folder);
            File.WriteAllText("playerprefs.txt", "Bestscore02=9\n");
            // After the quit command, the scripted press of Button01 is expected to start no mode,
            // which xq staying absent shows, and the saved Bestscore02 must survive the write.
            Console.SetIn(new StringReader($"{command}\nwait 1\npress Button01\nwait 1\n"));
            Host.Main();
            Assert.True(Engine.QuitRequested);
            Assert.Null(Find("xq"));
            Assert.Contains("Bestscore02=9", File.ReadAllText("playerprefs.txt"));
        } finally {
            Console.SetIn(input);
            Directory.SetCurrentDirectory(current);
        }
    }
}
