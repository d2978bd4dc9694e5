/*
 * Checks single rules of the game by stepping frames directly through Engine.Step with Host.Frame,
 * so amounts can be traced frame by frame. Each test starts a mode, then sets fields such as
 * Health, timers or the guards' isTimer flags, or spawns prefabs, to reach the case under test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on, in the scene as the host builds it.</summary>
public class RuleTests : Play {
    private static void Frames(int n) {
        for (int i = 0; i < n; i++) Engine.Step(Host.Frame);
    }

    [Fact]
    public void PlanetTakesQueuedDamageAPointAFrameAndHealsToAtMost100() {
        StartMode();
        // Damage is queued, and a negative amount heals. With 3 then -5 queued at a point a frame,
        // three frames leave 97, and five more would give 102, so 100 shows the cap.
        Planet.TakeDamage(3);
        Planet.TakeDamage(-5);
        Frames(3);
        Assert.Equal(97, Planet.Health);
        Frames(6);
        Assert.Equal(100, Planet.Health);
        Assert.Equal("100%", TextOf("hptext"));
        // At zero health, TakeDamage is expected to queue nothing.
        Planet.Health = 0;
        int queued = Planet.damages.Count;
        Planet.TakeDamage(10);
        Assert.Equal(queued, Planet.damages.Count);
    }

    [Fact]
    public void MissileHitsFor30AndATapDestroysItForAPoint() {
        StartMode();
        Spawn("missile", 0, 1.5f);
        Frames(20);
        // Damage may still be queued or already taken, so the queue plus the lost health must
        // total 30.
        Assert.Equal(30, Planet.damages.Sum() + (100 - Planet.Health));
        Spawn("missile", 4, 4);
        Run("tap missile");
        Frames(1);
        Assert.Equal(0, Count("missile"));
        Assert.Equal(1, Manager.Score);
    }

    [Fact]
    public void AStarHealsThePlanetBy10() {
        StartMode();
        Planet.Health = 50;
        Spawn("star", 0, 1.5f);
        Frames(30);
        Assert.Equal(60, Planet.Health);
    }

    [Fact]
    public void EnemiesHitSofterAsTheyLoseHealthAndDropTheirLoot() {
        StartMode();
        // Kills are expected to bring the item spawner's timer 1.5 s closer, on top of the one
        // frame's own time.
        float itemTimer = Get<ItemSpawner>("daoju").Timer;
        var boss = Spawn("boss", 3, 0).GetComponent<enemy>();
        boss.TakeDamage(10);
        Assert.Equal(48, boss.Damage);
        var enemy = Spawn("enemy1", 0, 3).GetComponent<enemy>();
        enemy.TakeDamage(10);
        Assert.Equal(10, enemy.Damage);
        enemy.TakeDamage(40);
        Assert.Equal(0, enemy.Damage);
        boss.TakeDamage(200);
        Spawn("enemy2", -3, 0).GetComponent<enemy>().TakeDamage(40);
        Frames(1);
        Assert.Equal(1 + 3 + 1, Count("gem"));
        Assert.Equal(1, Count("enemy1"));
        Assert.Equal(1 + 5 + 2, Manager.Score);
        Assert.Equal(itemTimer - 1.5f - Host.Frame, Get<ItemSpawner>("daoju").Timer, 3);
    }

    [Fact]
    public void OnlyBulletsOfDamage20StopAtTheirFirstHitAndBullet3Slows() {
        StartMode();
        // Three bullets start on the boss, so one frame gives 200 - 10 - 20 - 5 = 165 health. Only
        // bullet2 is destroyed, and bullet3 scales speed 0.4 by 0.6 to 0.24.
        var target = Spawn("boss", 3, 3).GetComponent<enemy>();
        var passing = Spawn("bullet1", 3, 3);
        var stopping = Spawn("bullet2", 3, 3);
        var slowing = Spawn("bullet3", 3, 3);
        Frames(1);
        Assert.False(passing == null);
        Assert.True(stopping == null);
        Assert.False(slowing == null);
        Assert.Equal(200 - 10 - 20 - 5, target.health);
        Assert.Equal(0.4f * 0.6f, target.speed, 4);
    }

    [Fact]
    public void MoneyCountsUpWithTheSavedTotalAndShowsThousandsAsK() {
        StartMode();
        var money = Get<money>("money");
        // With 1220 shown and 10 taken, the saved total is 10, and within 12 frames the shown sum
        // reaches 1230, displayed as 1.23K. A negative sum displays 0.
        money.Money = 1220;
        money.TakeMoney(10);
        Frames(12);
        Assert.Equal(1230, money.Money);
        Assert.Equal(10, PlayerPrefs.GetInt("Money"));
        Assert.Equal("1.23K", TextOf("moneytext"));
        money.Money = -5;
        Frames(2);
        Assert.Equal("0", TextOf("moneytext"));
    }

    [Theory]
    [InlineData(1, "Bestscore01")]
    [InlineData(2, "Bestscore02")]
    [InlineData(3, "Bestscore03")]
    public void EachModeKeepsItsOwnBest(int mode, string key) {
        // Mode 1 is played, but Best is set to the tested mode, so the key used follows Best. A
        // score of 5 under the saved 9 leaves 9 in place and shows no NewBest.
        StartMode(1, $"{key}=9 Money=20000 Djs=200");
        Manager.Best = mode;
        Planet.AddScore(5);
        Planet.Health = 0;
        Frames(200);
        Assert.Equal(9, PlayerPrefs.GetInt(key));
        Assert.Equal("9", Find("BScore").transform.Find("Text").GetComponent<Text>().text);
        Assert.Null(Find("NewBest"));
    }

    [Fact]
    public void EachStormLastsASecondLongerUpTo20() {
        StartMode();
        var storm = Get<CrystalStormEvent>("CrystalStorm");
        // Zeroing both timers forces a new storm each frame. Each pass is expected to last n
        // seconds from 11, reach 20 on the tenth pass and stay there, with the countdown back at
        // 120.
        for (int n = 11; n <= 22; n++) {
            storm.Timer = 0;
            storm.timer = 0;
            Frames(1);
            Assert.Equal(System.Math.Min(n, 20), storm.timer);
            Assert.Equal(120, storm.Timer);
        }
    }

    [Fact]
    public void FreeFireEndsAfter10Seconds() {
        StartMode();
        // During free fire, a shot costs nothing and lane 2 does not count it. Ten seconds later
        // both resume, and the skill timer text is hidden.
        foreach (var guard in new[] { "s1", "s2", "s3" }) Get<shouwei>(guard).isTimer01 = true;
        Run("wait 0.5", "press SkillSlot1");
        Assert.Equal(100, Get<money>("money").Money);
        Assert.Equal("0", TextOf("Lane2Text"));
        Run("wait 10", "press SkillSlot1");
        Assert.Equal(99, Get<money>("money").Money);
        Assert.Equal("1", TextOf("Lane2Text"));
        Assert.Null(Find("SkillTimerText"));
    }

    [Fact]
    public void PlanetPowerGrowsThePlanetAndItsRayHurtsThenShrinksBack() {
        StartMode();
        // Within a second of planet power, the planet is expected at scale 2.5 with the ray out.
        // The ray takes enemy1 to 10 health in one frame.
        foreach (var guard in new[] { "s1", "s2", "s3" }) Get<shouwei>(guard).isTimer02 = true;
        Run("wait 1");
        Assert.Equal(2.5f, Find("xq").transform.localScale.y, 1);
        Assert.NotNull(Find("ray"));
        var enemy = Spawn("enemy1", 0, 5).GetComponent<enemy>();
        Frames(1);
        Assert.Equal(10, enemy.health);
        Run("wait 11");
        Assert.Null(Find("ray"));
        Assert.InRange(Find("xq").transform.localScale.y, 0.9f, 1.05f);
    }

    [Fact]
    public void FinalDefenceSpawnsOneDiscThatKillsWhatItTouches() {
        StartMode();
        // Setting the flag on s1 alone is enough for one disc. An enemy 1.5 units up is gone in
        // one frame, and the disc and timer text are gone after about 10 s.
        Get<shouwei>("s1").isTimer03 = true;
        Run("wait 1");
        Assert.Equal(1, Count("disc"));
        Assert.StartsWith("最终防御-", TextOf("SkillTimerText"));
        var enemy = Spawn("enemy1", 0, 1.5f);
        Frames(1);
        Assert.True(enemy == null);
        Run("wait 9.5");
        Assert.Equal(0, Count("disc"));
        Assert.Null(Find("SkillTimerText"));
    }
}
