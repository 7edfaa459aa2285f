/// <summary>
/// An upgrade held in one of PlayerScript's inventory slots: a stat raised by amount, or a gun.
/// </summary>
[System.Serializable]
public class Upgrade
{
    public enum UpgradeType
    {
        None, Damage, DamageFree, Health, HealthFree, Speed, SpeedFree
    }

    public enum UpgradeGun
    {
        None, Shotgun, ShotgunFree, Dual, DualFree, Bouncing, BouncingFree, FastFire, FastFireFree, BigBullets, BigBulletsFree
    }

    public int amount;
    public UpgradeType type;
    public UpgradeGun gun;
}
