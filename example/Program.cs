// The host's part, in place of the Unity editor's scene and player loop: builds the scene, then
// runs one frame for each line of standard input and prints what the frame did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Resets the world, then creates the objects the scripts use and wires the player's fields by
    /// hand.
    /// </summary>
    public static PlayerScript BuildScene()
    {
        // Must come first: each GameObject constructor joins the loop's list, so without it an
        // earlier scene's objects would keep running.
        StandInLoop.Reset();

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraShakeScript>();

        GameObject player = new GameObject("Player");
        player.AddComponent<Rigidbody2D>();
        // AddComponent sends Awake at once, before the fields below are set; Start waits for the
        // first frame.
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        playerScript.MaxPlayerHealth = 10;
        playerScript.PlayerMoveSpeed = 5;

        WeaponScript weaponScript = player.AddComponent<WeaponScript>();
        // Bare prefabs: Instantiate copies only the name, so the printed bullet names are these
        // plus "(Clone)".
        weaponScript.PlayerBullet = new GameObject("PlayerBullet");
        weaponScript.PlayerBulletBounce = new GameObject("PlayerBulletBounce");
        weaponScript.PlayerBulletLarge = new GameObject("PlayerBulletLarge");
        weaponScript.PlayerBulletBounceLarge = new GameObject("PlayerBulletBounceLarge");
        weaponScript.shotStart = new GameObject("ShotStart").transform;
        weaponScript.waitTime = 10;
        playerScript.weaponScript = weaponScript;
        player.AddComponent<PlayerSpriteScript>();

        playerScript.eText = Prompt("EText");
        playerScript.eText2 = Prompt("EText2");
        playerScript.gameEndText = Prompt("GameEndText");
        playerScript.gameEndText.GetComponent<Renderer>().enabled = false;
        playerScript.upgradeStats = new GameObject("UpgradeStats").AddComponent<Text>();

        new GameObject("Reticle").AddComponent<ReticleScript>();
        return playerScript;
    }

    /// <summary>
    /// A prompt's visibility is its Renderer's enabled flag, which Shown reads and which starts
    /// true.
    /// </summary>
    static TextMesh Prompt(string name)
    {
        GameObject prompt = new GameObject(name);
        prompt.AddComponent<Renderer>();
        return prompt.AddComponent<TextMesh>();
    }

    public static bool Shown(TextMesh text)
    {
        return text.GetComponent<Renderer>().enabled;
    }

    // Angle about z, in degrees, of a rotation that turns about z alone.
    public static float Angle(Quaternion rotation)
    {
        // For a turn θ about z, z = sin(θ/2) and w = cos(θ/2), so 2wz = sin θ and 1 − 2z² = cos θ;
        // z = w ≈ 0.7071 gives atan2(1, 0) = 90.
        return Mathf.Atan2(2 * rotation.w * rotation.z, 1 - 2 * rotation.z * rotation.z) * Mathf.Rad2Deg;
    }

    public static void Main()
    {
        // Lets float.TryParse read "3.5" and the output print a point, whatever the machine's
        // culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerScript player = BuildScene();
        Transform reticle = GameObject.Find("Reticle").transform;
        // Kept across lines: a line with no x,y pair leaves the mouse where it was.
        Vector3 mouse = new Vector3();
        int frame = 0;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            List<KeyCode> keys = new List<KeyCode>();
            bool click = false;
            // A word is "click", an x,y position or a KeyCode name, as in "D Space 3,4 click";
            // keys a line omits count as released.
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] xy = word.Split(',');
                if (word == "click")
                {
                    click = true;
                }
                else if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y))
                {
                    mouse = new Vector3(x, y, 0f);
                }
                else if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
                {
                    keys.Add(key);
                }
                else
                {
                    Console.WriteLine("unknown input: " + word);
                }
            }

            // Instantiate appends its copies, so the objects past this count were made during the
            // frame.
            int before = StandInLoop.Objects.Count;
            StandInLoop.Frame(keys, click, mouse);
            Vector3 at = player.transform.position;
            Vector2 velocity = player.PlayerRigidbody.velocity;
            string bullets = string.Join(" ", StandInLoop.Objects.Skip(before).Select(bullet => $"{bullet.name}@{Angle(bullet.transform.rotation):0}"));
            string prompts = (Shown(player.eText) ? " item" : "") + (Shown(player.eText2) ? " shop" : "");
            // The 0.## format drops trailing zeros: 2.50 prints as 2.5 and 2.00 as 2.
            Console.WriteLine($"frame {++frame}: at {at.x:0.##},{at.y:0.##} velocity {velocity.x:0.##},{velocity.y:0.##}"
                + (player.isRolling ? " rolling" : "") + $" health {player.PlayerHealth} coins {player.coinAmount} prompts [{prompts.Trim()}]"
                + $" bullets [{bullets}] sprite {Angle(player.transform.rotation):0} reticle {reticle.position.x:0.##},{reticle.position.y:0.##}"
                + (Shown(player.gameEndText) ? " game over" : ""));
        }
    }
}
