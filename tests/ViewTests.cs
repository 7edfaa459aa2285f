/*
 * Checks that the sprite eases toward the mouse, part way after one frame and near 90 degrees
 * after 31 with the mouse straight up, and that the reticle lands on the mouse.
 */
using UnityEngine;
using Xunit;

public class ViewTests : SceneTest
{
    [Fact]
    public void SpriteEasesTowardTheMouse()
    {
        mouse = new Vector3(0f, 10f, 0f);
        Run(1);
        Assert.InRange(Program.Angle(player.transform.rotation), 1f, 89f);
        Run(30);
        Assert.Equal(90f, Program.Angle(player.transform.rotation), 0.5f);
    }

    [Fact]
    public void ReticleFollowsTheMouse()
    {
        mouse = new Vector3(3f, 4f, 0f);
        Run(1);
        Vector3 reticle = GameObject.Find("Reticle").transform.position;
        Assert.Equal(3f, reticle.x);
        Assert.Equal(4f, reticle.y);
    }
}
