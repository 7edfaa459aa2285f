using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's world is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the example's scene, built anew in a reset world.
public abstract class SceneTest
{
    protected PlayerScript player = Program.BuildScene();
    protected bool click;
    protected Vector3 mouse;

    protected Vector2 Velocity => player.PlayerRigidbody.velocity;

    protected void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            StandInLoop.Frame(keys, click, mouse);
        }
    }

    // The bullets made while the left button is held for that many frames.
    protected List<GameObject> Fire(int frames)
    {
        int before = StandInLoop.Objects.Count;
        click = true;
        Run(frames);
        click = false;
        return StandInLoop.Objects.Skip(before).ToList();
    }

    protected static Upgrade Stat(Upgrade.UpgradeType type, int amount)
    {
        return new Upgrade { type = type, amount = amount };
    }

    protected static Upgrade Gun(Upgrade.UpgradeGun gun)
    {
        return new Upgrade { gun = gun };
    }
}
