/*
 * Drives the player: FixedUpdate turns held WASD keys into rigidbody velocity and starts a timed
 * roll with Space, while Update zeroes velocity on key release, clamps health, toggles the
 * interaction prompts and ends the game at zero or less health. Upgrades live in nullable
 * inventory slots that PickupItem fills and PickupExpansion adds to. DiscardItem empties a slot,
 * subtracts the upgrade's amount from the matching stat and clears the gun flags on the linked
 * WeaponScript. movementEnabled, canRoll and isRolling are shared between the input methods and
 * the StopRoll coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    public Rigidbody2D PlayerRigidbody;

    public Vector2 PlayerPositionV2;

    /// <summary>
    /// Copies of the rigidbody velocity, refreshed at the start of every FixedUpdate.
    /// </summary>
    public float PlayerVelocityX;
    public float PlayerVelocityY;

    public float PlayerHealth;

    /// <summary>
    /// Recomputed every Update from isInteractableShop, so a value written to it elsewhere lasts at
    /// most until the next frame.
    /// </summary>
    public bool isInteractable;
    public bool isInteractableShop;
    public bool isInteractableItem;

    public TextMesh eText;
    public TextMesh eText2;

    public float coinAmount;

    /// <summary>
    /// Written by InventorySpaceCheck; PickupItem and DiscardItem do not update it, so it reflects
    /// the inventory as of that method's last call.
    /// </summary>
    public bool isOpenSlot;

    //Display Stats & Info

    public Text upgradeStats;
    /// <summary>
    /// Per-slot display strings filled by UpgradeDisplayText; slots past index 5 have no field and
    /// appear only in upgradeStats.
    /// </summary>
    public string slot0Stats;
    public string slot1Stats;
    public string slot2Stats;
    public string slot3Stats;
    public string slot4Stats;
    public string slot5Stats;
    public int slot0Type;
    public int slot0Amount;

    //Upgradeable Values

    public float MaxPlayerHealth;
    public float PlayerMoveSpeed;
    /// <summary>
    /// Start overwrites these two with 1 and 20, and DiscardItem lowers them by an upgrade's
    /// amount.
    /// </summary>
    public int bulletDamage;
    public int bulletSpeed;

    /// <summary>
    /// Awake treats zero, the default, as unset and turns it into 1.
    /// </summary>
    public int currentFloor;

    public WeaponScript weaponScript;

    /// <summary>
    /// Null marks an empty slot; created with three slots and grown one at a time by
    /// PickupExpansion.
    /// </summary>
    public Upgrade[] inventoryArray = new Upgrade[3];

    public Camera MainView;
    public Camera MiniMapView;

    public CameraShakeScript camShakeScript;

    /// <summary>
    /// isRolling is true for the first 0.25 s of a roll, and canRoll stays false for 1.25 s, the
    /// cooldown before the next roll.
    /// </summary>
    public bool isRolling;
    public bool canRoll;

    public bool isMoving;

    public bool gameEnd;
    public bool movementEnabled;
    public TextMesh gameEndText;

    public void Awake()
    {
        // Keeps the player object, and with it health, coins and inventory, alive across scene
        // loads.
        DontDestroyOnLoad(this.gameObject);

        if (currentFloor == 0)
        {
            currentFloor = 1;
        }
        movementEnabled = true;
    }

    public void Start()
    {
        PlayerRigidbody = GetComponent<Rigidbody2D>();

        PlayerHealth = MaxPlayerHealth;

        // Start runs once per object, so with DontDestroyOnLoad the slots are cleared once, not on
        // each new floor.
        inventoryArray[0] = null;
        inventoryArray[1] = null;
        inventoryArray[2] = null;

        Debug.Log("///////////////////");
        Debug.Log(inventoryArray[0]);
        Debug.Log(inventoryArray[1]);
        Debug.Log(inventoryArray[2]);

        // These starting values replace anything set in the Inspector.
        bulletDamage = 1;
        bulletSpeed = 20;

        // Requires a GameObject named Main Camera carrying CameraShakeScript when Start runs;
        // otherwise GetComponent is called on null and throws.
        camShakeScript = GameObject.Find("Main Camera").GetComponent<CameraShakeScript>();

        isRolling = false;
        canRoll = true;
    }

    public void FixedUpdate()
    {
        PlayerVelocityX = PlayerRigidbody.velocity.x;
        PlayerVelocityY = PlayerRigidbody.velocity.y;

        if (movementEnabled)
        {
            // Each key overwrites only its own velocity component, so W plus D moves on both axes
            // at full speed; of opposite keys the later check wins, S over W and A over D.
            if (Input.GetKey(KeyCode.W))
            {
                moveUp();
                isMoving = true;
            }
            if (Input.GetKey(KeyCode.S))
            {
                moveDown();
                isMoving = true;
            }
            if (Input.GetKey(KeyCode.D))
            {
                moveRight();
                isMoving = true;
            }
            if (Input.GetKey(KeyCode.A))
            {
                moveLeft();
                isMoving = true;
            }
            // Roll checks come after every move call so the doubled roll speed overwrites the
            // walking one; the first roll that fires clears canRoll, so holding W and D rolls only
            // upward while x keeps its walking speed.
            if (Input.GetKey(KeyCode.W))
            {
                rollUp();
            }
            if (Input.GetKey(KeyCode.S))
            {
                rollDown();
            }
            if (Input.GetKey(KeyCode.D))
            {
                rollRight();
            }
            if (Input.GetKey(KeyCode.A))
            {
                rollLeft();
            }
        }
    }

    public void moveRight()
    {
        // Inside FixedUpdate Time.deltaTime equals the fixed timestep, so with PlayerMoveSpeed 5
        // and a 0.02 s step this gives 100 × 5 × 0.02 = 10 units per second.
        PlayerRigidbody.velocity = new Vector2(100 * PlayerMoveSpeed * Time.deltaTime, PlayerRigidbody.velocity.y);
    }

    public void moveLeft()
    {
        PlayerRigidbody.velocity = new Vector2(-100 * PlayerMoveSpeed * Time.deltaTime, PlayerRigidbody.velocity.y);
    }

    public void moveUp()
    {
        PlayerRigidbody.velocity = new Vector2(PlayerRigidbody.velocity.x, 100 * PlayerMoveSpeed * Time.deltaTime);
    }

    public void moveDown()
    {
        PlayerRigidbody.velocity = new Vector2(PlayerRigidbody.velocity.x, -100 * PlayerMoveSpeed * Time.deltaTime);
    }

    public void rollUp()
    {
        // Space must be held along with a direction key; the roll sets twice the walking velocity
        // on this axis (20 with the numbers above) and shuts off movement input until StopRoll
        // restores it.
        if (Input.GetKey(KeyCode.Space) && canRoll)
        {
            PlayerRigidbody.velocity = new Vector2(PlayerRigidbody.velocity.x, 200 * PlayerMoveSpeed * Time.deltaTime);
            StartCoroutine(StopRoll());
            movementEnabled = false;
            isRolling = true;
            canRoll = false;
        }
    }

    public void rollDown()
    {
        if (Input.GetKey(KeyCode.Space) && canRoll)
        {
            PlayerRigidbody.velocity = new Vector2(PlayerRigidbody.velocity.x, -200 * PlayerMoveSpeed * Time.deltaTime);
            StartCoroutine(StopRoll());
            movementEnabled = false;
            isRolling = true;
            canRoll = false;
        }
    }

    public void rollLeft()
    {
        if (Input.GetKey(KeyCode.Space) && canRoll)
        {
            PlayerRigidbody.velocity = new Vector2(-200 * PlayerMoveSpeed * Time.deltaTime, PlayerRigidbody.velocity.y);
            StartCoroutine(StopRoll());
            movementEnabled = false;
            isRolling = true;
            canRoll = false;
        }
    }

    public void rollRight()
    {
        if (Input.GetKey(KeyCode.Space) && canRoll)
        {
            PlayerRigidbody.velocity = new Vector2(200 * PlayerMoveSpeed * Time.deltaTime, PlayerRigidbody.velocity.y);
            StartCoroutine(StopRoll());
            movementEnabled = false;
            isRolling = true;
            canRoll = false;
        }
    }

    /// <summary>
    /// Timeline from the roll: 0.25 s of rolling, then 0.5 s with PlayerMoveSpeed halved, then 0.5
    /// s at normal speed before canRoll returns, 1.25 s in all. Halving and then doubling gives
    /// back the starting speed only if nothing else changes PlayerMoveSpeed in between.
    /// </summary>
    IEnumerator StopRoll()
    {
        yield return new WaitForSeconds(0.25f);

        isRolling = false;
        movementEnabled = true;
        PlayerMoveSpeed /= 2;

        yield return new WaitForSeconds(0.5f);

        PlayerMoveSpeed *= 2;

        yield return new WaitForSeconds(0.5f);

        canRoll = true;
    }

    public void Update()
    {
        // Update runs whatever movementEnabled is, so releasing a key zeroes that axis even in the
        // middle of a roll.
        if (Input.GetKeyUp(KeyCode.W))
        {
            PlayerRigidbody.velocity = new Vector2(PlayerRigidbody.velocity.x, 0);
        }
        if (Input.GetKeyUp(KeyCode.S))
        {
            PlayerRigidbody.velocity = new Vector2(PlayerRigidbody.velocity.x, 0);
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            PlayerRigidbody.velocity = new Vector2(0, PlayerRigidbody.velocity.y);
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            PlayerRigidbody.velocity = new Vector2(0, PlayerRigidbody.velocity.y);
        }
        // With no direction key held the body stops outright, also during a roll or after the game
        // ends.
        if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.A))
        {
            PlayerRigidbody.velocity = new Vector2(0, 0);
            isMoving = false;
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            DebugInventory();
        }

        // Only slot 0 is mirrored into these fields.
        if (inventoryArray[0] != null)
        {
            slot0Amount = inventoryArray[0].amount;
            slot0Type = (int)inventoryArray[0].type;
        }
        else
        {
            slot0Amount = 0;
            slot0Type = 0;
        }

        // Keys 1 to 3 discard slots 0 to 2; slots added by PickupExpansion have no key here.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            DiscardItem(0);
        }

        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            DiscardItem(1);
        }

        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            DiscardItem(2);
        }

        // The only upper bound on health, so RestoreHealth or a lowered MaxPlayerHealth can leave
        // it too high until this runs.
        if (PlayerHealth > MaxPlayerHealth)
        {
            PlayerHealth = MaxPlayerHealth;
        }

        if (isInteractableShop == true)
        {
            isInteractable = true;
        }
        else
        {
            isInteractable = false;
        }

        // eText is the item prompt and eText2 the shop prompt; each renderer follows its flag
        // every frame.
        eText.GetComponent<Renderer>().enabled = isInteractableItem;

        eText2.GetComponent<Renderer>().enabled = isInteractable;

        // Health at or below zero ends the game; the check repeats every later frame and nothing
        // here turns gameEnd back off.
        if (PlayerHealth <= 0)
        {
            gameEnd = true;
            movementEnabled = false;
            gameEndText.GetComponent<Renderer>().enabled = true;
        }
    }

    public void TakeDamage(float damage)
    {
        // No lower clamp; negative health is caught by the game-end check in Update.
        PlayerHealth -= damage;
    }

    public void CoinGain(float value)
    {
        coinAmount += value;
    }

    public void InventorySpaceCheck()
    {
        // Only lengths 3, 4 and 5 are handled, and for any other length isOpenSlot keeps its
        // previous value. Example: slots a, empty, c give true; a, b, c give false.
        if (inventoryArray.Length == 3)
        {
            if (inventoryArray[0] == null || inventoryArray[1] == null || inventoryArray[2] == null)
            {
                isOpenSlot = true;
            }
            else
            {
                isOpenSlot = false;
            }
        }
           
        if (inventoryArray.Length == 4)
        {
            if (inventoryArray[0] == null || inventoryArray[1] == null || inventoryArray[2] == null || inventoryArray[3] == null)
            {
                isOpenSlot = true;
            }
            else
            {
                isOpenSlot = false;
            }
        }

        if (inventoryArray.Length == 5)
        {
            if (inventoryArray[0] == null || inventoryArray[1] == null || inventoryArray[2] == null || inventoryArray[3] == null || inventoryArray[4] == null)
            {
                isOpenSlot = true;
            }
            else
            {
                isOpenSlot = false;
            }
        }
    }

    public void PickupItem(Upgrade upgrade)
    {
        // Fills the first empty slot counting from index 0; when every slot is taken the upgrade
        // is not stored and nothing reports it.
        for (int i = 0; i <= inventoryArray.Length - 1; i++)
        {
            if (inventoryArray[i] == null)
            {
                inventoryArray[i] = upgrade;
                break;
            }
        }
    }

    public void DebugInventory()
    {
        Debug.Log("///////////////////");
        Debug.Log(inventoryArray[0]);
        Debug.Log(inventoryArray[1]);
        Debug.Log(inventoryArray[2]);
    }

    public void PickupExpansion()
    {
        // Array.Resize copies the old entries into a new array one longer; the new last slot is
        // null, so PickupItem can fill it.
        System.Array.Resize(ref inventoryArray, inventoryArray.Length + 1);
    }

    public void DiscardItem(int slot)
    {
        // slot must lie inside the array's bounds, and an empty slot does nothing. Each matching
        // category subtracts the upgrade's amount, e.g. a Damage upgrade of 2 takes bulletDamage
        // from 3 to 1.
        if (inventoryArray[slot] != null)
        {
            if (inventoryArray[slot].type == Upgrade.UpgradeType.Damage || inventoryArray[slot].type == Upgrade.UpgradeType.DamageFree)
            {
                bulletDamage -= inventoryArray[slot].amount;
            }

            if (inventoryArray[slot].type == Upgrade.UpgradeType.Health || inventoryArray[slot].type == Upgrade.UpgradeType.HealthFree)
            {
                // A lowered maximum makes Update clamp current health down to it on the next
                // frame.
                MaxPlayerHealth -= inventoryArray[slot].amount;
            }

            // Speed upgrades are taken back from bulletSpeed, not from PlayerMoveSpeed.
            if (inventoryArray[slot].type == Upgrade.UpgradeType.Speed || inventoryArray[slot].type == Upgrade.UpgradeType.SpeedFree)
            {
                bulletSpeed -= inventoryArray[slot].amount;
            }

            // Setting isBasicShot again makes WeaponScript fire its single straight shot once
            // more.
            if (inventoryArray[slot].gun == Upgrade.UpgradeGun.Shotgun || inventoryArray[slot].gun == Upgrade.UpgradeGun.ShotgunFree)
            {
                Debug.Log("Remove Shotgun");
                weaponScript.Shotgun = false;
                weaponScript.isBasicShot = true;
            }

            if (inventoryArray[slot].gun == Upgrade.UpgradeGun.Dual || inventoryArray[slot].gun == Upgrade.UpgradeGun.DualFree)
            {
                Debug.Log("Remove Dual");
                weaponScript.Dual = false;
            }

            if (inventoryArray[slot].gun == Upgrade.UpgradeGun.Bouncing || inventoryArray[slot].gun == Upgrade.UpgradeGun.BouncingFree)
            {
                Debug.Log("Remove Bouncing");
                weaponScript.Bouncing = false;
                // isBasicBullet lets WeaponScript.FixedUpdate reset UseBullet to the plain bullet;
                // if BigBullets is still on, the next Fire switches it back.
                weaponScript.isBasicBullet = true;
            }

            if (inventoryArray[slot].gun == Upgrade.UpgradeGun.FastFire || inventoryArray[slot].gun == Upgrade.UpgradeGun.FastFireFree)
            {
                Debug.Log("Remove FastFire");
                weaponScript.FastFire = false;
            }

            if (inventoryArray[slot].gun == Upgrade.UpgradeGun.BigBullets || inventoryArray[slot].gun == Upgrade.UpgradeGun.BigBulletsFree)
            {
                Debug.Log("Remove BigBullets");
                weaponScript.BigBullets = false;
                weaponScript.isBasicBullet = true;
            }

            inventoryArray[slot] = null;
        }
    }

    public void RestoreHealth(float amount)
    {
        // Can exceed MaxPlayerHealth until the clamp in Update runs.
        PlayerHealth += amount;
    }

    public void UpgradeDisplayText()
    {
        // One line per slot: empty for a null slot, the gun name for gun upgrades, otherwise type
        // and amount. Example: slots Shotgun, empty and Health 5 give Shotgun, a blank line and
        // Health 5.
        string[] lines = new string[inventoryArray.Length];
        for (int i = 0; i < inventoryArray.Length; i++)
        {
            Upgrade upgrade = inventoryArray[i];
            if (upgrade == null)
            {
                lines[i] = "";
            }
            else if (upgrade.gun != Upgrade.UpgradeGun.None)
            {
                lines[i] = upgrade.gun.ToString();
            }
            else
            {
                lines[i] = upgrade.type + " " + upgrade.amount;
            }

            // Only indices 0 to 5 have a matching field; higher slots are skipped here but still
            // appear in the joined text.
            switch (i)
            {
                case 0: slot0Stats = lines[i]; break;
                case 1: slot1Stats = lines[i]; break;
                case 2: slot2Stats = lines[i]; break;
                case 3: slot3Stats = lines[i]; break;
                case 4: slot4Stats = lines[i]; break;
                case 5: slot5Stats = lines[i]; break;
            }
        }
        upgradeStats.text = string.Join("\n", lines);
    }
}
