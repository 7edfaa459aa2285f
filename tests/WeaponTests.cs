/*
 * Fires the player's weapon through StandInLoop with gun flags set by hand, checking bullet
 * counts, prefab names and angles. Fire holds the button for some frames and returns the objects
 * made meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
    WeaponScript weapon => player.weaponScript;

    static int[] Angles(IEnumerable<GameObject> bullets)
    {
        return bullets.Select(bullet => (int)Math.Round(Program.Angle(bullet.transform.rotation))).ToArray();
    }

    /// <summary>
    /// Each shot holds the button for one ten-frame wait, and Single throws unless exactly one
    /// bullet appears.
    /// </summary>
    string[] Shots(int count)
    {
        return Enumerable.Range(0, count).Select(shot => Fire(10).Single().name).ToArray();
    }

    [Fact]
    public void BasicShotFiresOnceEveryWaitTimeSteps()
    {
        // Nine frames give nothing; the next 21 fire on held frames 10, 20 and 30, and 30 idle
        // frames let the next click fire at once.
        Assert.Empty(Fire(9));
        Assert.Equal(new[] { "PlayerBullet(Clone)", "PlayerBullet(Clone)", "PlayerBullet(Clone)" }, Fire(21).Select(bullet => bullet.name));
        Run(30);
        Assert.Single(Fire(1));
    }

    [Fact]
    public void ShotgunSpreadsThreePelletsAfterOneBasicShot()
    {
        weapon.Shotgun = true;
        // The first burst also holds a basic shot; later bursts are just the three spread pellets.
        Assert.Equal(4, Fire(10).Count);
        int[] angles = Angles(Fire(10));
        Assert.Equal(3, angles.Length);
        Assert.InRange(angles[0], -10, 10);
        Assert.InRange(angles[1], 10, 40);
        Assert.InRange(angles[2], -40, -10);
    }

    [Fact]
    public void DualAddsThreePlainShotsOnlyWithTheShotgun()
    {
        weapon.Dual = true;
        Assert.Single(Fire(10));

        weapon.Shotgun = true;
        weapon.Bouncing = true;
        // With the shotgun, Dual adds three plain bullets at 0, 20 and −20 degrees after the
        // pellets: 7 on the first burst, 6 after.
        Assert.Equal(7, Fire(10).Count);
        List<GameObject> bullets = Fire(10);
        Assert.Equal(new[] { "PlayerBulletBounce(Clone)", "PlayerBulletBounce(Clone)", "PlayerBulletBounce(Clone)" }, bullets.Take(3).Select(bullet => bullet.name));
        Assert.Equal(new[] { "PlayerBullet(Clone)", "PlayerBullet(Clone)", "PlayerBullet(Clone)" }, bullets.Skip(3).Select(bullet => bullet.name));
        Assert.Equal(new[] { 0, 20, -20 }, Angles(bullets.Skip(3)));
    }

    [Fact]
    public void BouncingAndBigBulletsChooseThePrefabForTheNextShot()
    {
        weapon.Bouncing = true;
        // Each flag change shows one shot late: the shot right after it still uses the previous
        // prefab.
        Assert.Equal(new[] { "PlayerBullet(Clone)", "PlayerBulletBounce(Clone)" }, Shots(2));
        weapon.BigBullets = true;
        Assert.Equal(new[] { "PlayerBulletBounce(Clone)", "PlayerBulletBounceLarge(Clone)" }, Shots(2));
        weapon.Bouncing = false;
        Assert.Equal(new[] { "PlayerBulletBounceLarge(Clone)", "PlayerBulletLarge(Clone)" }, Shots(2));
    }

    [Fact]
    public void ShotStartAimsAtTheMouse()
    {
        mouse = new Vector3(0f, 10f, 0f);
        Assert.Equal(new[] { 90 }, Angles(Fire(10)));
    }

    [Fact]
    public void DiscardingGunsBringsBackTheBasicShotAndBullet()
    {
        weapon.Shotgun = weapon.Bouncing = weapon.BigBullets = true;
        Fire(20);
        player.PickupItem(Gun(Upgrade.UpgradeGun.Shotgun));
        player.PickupItem(Gun(Upgrade.UpgradeGun.Bouncing));
        player.PickupItem(Gun(Upgrade.UpgradeGun.BigBullets));
        Run(1, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3);
        Assert.Equal(new[] { "PlayerBullet(Clone)", "PlayerBullet(Clone)" }, Shots(2));
    }
}
