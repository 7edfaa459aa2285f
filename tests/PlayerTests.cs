/*
 * Drives the player through StandInLoop from a fresh scene per test. Run holds the same keys on
 * each of its frames, so GetKeyDown sees a key only on the first of them, and only if the frame
 * before lacked it; key-free frames between discards make the Alpha keys new again. Most tests run
 * a frame before calling the player's methods, so Start has been sent.
 */
using System;
using UnityEngine;
using Xunit;
using static Upgrade.UpgradeGun;
using static Upgrade.UpgradeType;

public class PlayerTests : SceneTest
{
    [Fact]
    public void WalkingMovesWhileKeysAreHeldAndReleasingStops()
    {
        // 10 frames × 0.02 s × 10 units/s gives the expected 2, so even the first frame's move,
        // made after FixedUpdate, uses the full speed.
        Run(10, KeyCode.D);
        Assert.Equal(10f, Velocity.x, 3);
        Assert.Equal(2f, player.transform.position.x, 3);
        Assert.True(player.isMoving);

        Run(1, KeyCode.W, KeyCode.S, KeyCode.D);
        Assert.Equal(-10f, Velocity.y, 3);

        Run(1, KeyCode.S, KeyCode.D);
        Run(1, KeyCode.S);
        Assert.Equal(0f, Velocity.x);
        Assert.Equal(-10f, Velocity.y, 3);

        Run(1);
        Assert.Equal(0f, Velocity.y);
        Assert.False(player.isMoving);
        float stoppedAt = player.transform.position.y;
        Run(5);
        Assert.Equal(stoppedAt, player.transform.position.y);
    }

    [Fact]
    public void RollNeedsSpaceWithADirectionAndLasts125Seconds()
    {
        Run(5, KeyCode.Space);
        Assert.True(player.canRoll);
        Assert.Equal(0f, Velocity.x);

        // D with Space gives twice the walking speed, 20 against 10, and spends the roll.
        Run(1, KeyCode.D, KeyCode.Space);
        Assert.Equal(20f, Velocity.x, 3);
        Assert.False(player.canRoll);
        Assert.True(player.isRolling);

        Run(10, KeyCode.D, KeyCode.Space);
        Assert.Equal(20f, Velocity.x, 3);

        // Counting from the roll's first frame: still 20 after 11 frames (0.22 s), then 5 and no
        // longer rolling after 21 (0.42 s).
        Run(10, KeyCode.D);
        Assert.Equal(5f, Velocity.x, 3);
        Assert.False(player.isRolling);

        Run(25, KeyCode.D);
        Assert.Equal(10f, Velocity.x, 3);

        // canRoll is still false 61 frames (1.22 s) after the roll began and is back 5 frames
        // later (1.32 s).
        Run(15, KeyCode.D);
        Assert.False(player.canRoll);
        Run(5, KeyCode.D);
        Assert.True(player.canRoll);
    }

    [Fact]
    public void HealthClampsToItsMaximumAndGameOverLatches()
    {
        Run(1);
        // 10 − 3 + 1 = 8; a later frame caps any further healing at the maximum, 10.
        player.TakeDamage(3);
        player.RestoreHealth(1);
        Assert.Equal(8f, player.PlayerHealth);
        player.RestoreHealth(5);
        Run(1);
        Assert.Equal(10f, player.PlayerHealth);
        Assert.False(Program.Shown(player.gameEndText));

        // The end latches: healing afterwards does not undo it, and holding D no longer moves the
        // player.
        player.TakeDamage(10);
        Run(1);
        player.RestoreHealth(5);
        Run(5, KeyCode.D);
        Assert.True(player.gameEnd);
        Assert.True(Program.Shown(player.gameEndText));
        Assert.Equal(0f, Velocity.x);
    }

    [Fact]
    public void CoinsAddUp()
    {
        player.CoinGain(5);
        player.CoinGain(2.5f);
        Assert.Equal(7.5f, player.coinAmount);
    }

    [Fact]
    public void PickupFillsTheFirstEmptySlotAndAFullInventoryDropsIt()
    {
        Run(1);
        Upgrade[] items = { Gun(Shotgun), Gun(Dual), Stat(Damage, 1), Stat(Speed, 1) };
        player.PickupItem(items[0]);
        player.PickupItem(items[1]);
        player.InventorySpaceCheck();
        Assert.True(player.isOpenSlot);

        player.PickupItem(items[2]);
        // The fourth item finds no slot and is dropped, so the array holds just the first three.
        player.PickupItem(items[3]);
        Assert.Equal(items[..3], player.inventoryArray);
        player.InventorySpaceCheck();
        Assert.False(player.isOpenSlot);

        // Alpha2 empties index 1, which the next pickup fills as the first empty slot; index 3
        // lies past the three slots and throws.
        Run(1, KeyCode.Alpha2);
        player.PickupItem(items[3]);
        Assert.Same(items[3], player.inventoryArray[1]);
        Assert.Throws<IndexOutOfRangeException>(() => player.DiscardItem(3));
    }

    [Fact]
    public void ExpansionAddsAnEmptySlotAndKeepsTheRest()
    {
        Run(1);
        Upgrade[] items = { Gun(Shotgun), Gun(Dual), Stat(Damage, 1), Stat(Speed, 1) };
        foreach (Upgrade item in items)
        {
            player.PickupItem(item);
        }
        player.PickupExpansion();
        player.InventorySpaceCheck();
        Assert.True(player.isOpenSlot);

        player.PickupItem(items[3]);
        Assert.Equal(items, player.inventoryArray);
        player.InventorySpaceCheck();
        Assert.False(player.isOpenSlot);
    }

    [Fact]
    public void SlotsAreShownAndSlotZeroIsMirrored()
    {
        Run(1);
        player.PickupItem(Stat(HealthFree, 3));
        player.PickupItem(Gun(BigBullets));
        Run(1);
        // (int)HealthFree is 4, as None is 0, so slot 0's mirror reads (3, 4) once a frame has
        // run.
        Assert.Equal((3, (int)HealthFree), (player.slot0Amount, player.slot0Type));
        player.UpgradeDisplayText();
        // One line per filled slot: a stat gives its type and amount, a gun just its name.
        Assert.Equal("HealthFree 3\nBigBullets\n", player.upgradeStats.text);
        Assert.Equal(("HealthFree 3", "BigBullets", ""), (player.slot0Stats, player.slot1Stats, player.slot2Stats));

        Run(1, KeyCode.Alpha1);
        Run(1);
        Assert.Equal((0, 0), (player.slot0Amount, player.slot0Type));
    }

    [Fact]
    public void DiscardKeysUndoEachKindOfUpgrade()
    {
        Run(1);
        // As the shop would: raise the stat, then put the upgrade into a slot.
        player.bulletDamage += 2;
        player.MaxPlayerHealth += 5;
        player.PlayerHealth += 5;
        player.bulletSpeed += 4;
        player.PickupItem(Stat(Damage, 2));
        player.PickupItem(Stat(HealthFree, 5));
        player.PickupItem(Stat(Speed, 4));
        // One frame of all three Alpha keys empties every slot and takes each amount back: damage
        // 3 → 1, maximum health and health 15 → 10, speed 24 → 20.
        Run(1, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3);
        Assert.Equal(1, player.bulletDamage);
        Assert.Equal(10f, player.MaxPlayerHealth);
        Assert.Equal(10f, player.PlayerHealth);
        Assert.Equal(20, player.bulletSpeed);
        Assert.All(player.inventoryArray, Assert.Null);
        Run(1);

        WeaponScript weapon = player.weaponScript;
        // All five gun flags are set by hand; discarding each gun kind, plain or Free, is expected
        // to clear its flag.
        weapon.Shotgun = weapon.Dual = weapon.Bouncing = weapon.FastFire = weapon.BigBullets = true;
        player.PickupItem(Gun(ShotgunFree));
        player.PickupItem(Gun(Dual));
        player.PickupItem(Gun(BouncingFree));
        Run(1, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3);
        Run(1);
        player.PickupItem(Gun(FastFire));
        player.PickupItem(Gun(BigBulletsFree));
        Run(1, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3);
        Assert.False(weapon.Shotgun || weapon.Dual || weapon.Bouncing || weapon.FastFire || weapon.BigBullets);
        Assert.All(player.inventoryArray, Assert.Null);
    }

    [Fact]
    public void PromptsFollowTheInteractionFlags()
    {
        // Both prompts start shown, so the frame must hide the one whose flag is false.
        player.isInteractableItem = true;
        Run(1);
        Assert.True(Program.Shown(player.eText));
        Assert.False(Program.Shown(player.eText2));

        player.isInteractableItem = false;
        player.isInteractableShop = true;
        Run(1);
        Assert.False(Program.Shown(player.eText));
        Assert.True(Program.Shown(player.eText2));
    }
}
