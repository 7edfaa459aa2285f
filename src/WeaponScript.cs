/*
 * Fires bullets from shotStart while the left mouse button is held, counting physics steps between
 * shots, and aims shotStart at the mouse. Fire clears isBasicShot and isBasicBullet while matching
 * upgrades are on and picks UseBullet, the prefab that basic and shotgun shots spawn.
 * PlayerScript.DiscardItem clears the upgrade flags and sets those two back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeaponScript : MonoBehaviour
{
    public GameObject PlayerBullet;
    public GameObject PlayerBulletBounce;
    public GameObject PlayerBulletLarge;
    public GameObject PlayerBulletBounceLarge;

    public GameObject UseBullet;

    public Transform shotStart;

    public float offset;
    public Scene mainMenu;
    public Scene activeScene;

    public bool Shotgun;
    public bool Dual;
    public bool Bouncing;
    public bool FastFire;
    public bool BigBullets;

    public bool isBasicShot;
    public bool isBasicBullet;

    public float waitTime;
    public float fireTime;

    private void Start()
    {
        isBasicShot = true;
        isBasicBullet = true;
    }

    private void FixedUpdate()
    {
        // fireTime counts physics steps, not seconds: with waitTime 10 and a 0.02 s step a held
        // button fires every 10 steps, 0.2 s apart.
        fireTime += 1f;

        if (fireTime >= waitTime && Input.GetMouseButton(0))
        {
            Fire();
            fireTime = 0f;
        }

        // Shot start turns to the mouse everywhere but in the main menu.
        activeScene = SceneManager.GetActiveScene();
        if (activeScene != mainMenu)
        {
            Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            shotStart.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }


        if (isBasicBullet)
        {
            UseBullet = PlayerBullet;
        }
                
    }

    void Fire()
    {
        // Shotgun clears isBasicShot until PlayerScript discards the shotgun upgrade.
        if (isBasicShot)
        {
            BasicFire();
        }

        // Three pellets at random angles, one near the aim and one spread to each side; clearing
        // isBasicShot drops the straight shot from later volleys.
        if (Shotgun)
        {
            isBasicShot = false;
            Instantiate(UseBullet, shotStart.position, shotStart.transform.rotation * Quaternion.Euler(0f, 0f, Random.Range(-10f, 10f)));
            Instantiate(UseBullet, shotStart.position, shotStart.transform.rotation * Quaternion.Euler(0f, 0f, Random.Range(10f, 40f)));
            Instantiate(UseBullet, shotStart.position, shotStart.transform.rotation * Quaternion.Euler(0f, 0f, Random.Range(-10f, -40f)));
        }

        // UseBullet changes after this shot's bullets are spawned, so the first shot after gaining
        // Bouncing or BigBullets still uses the previous prefab.
        if (Bouncing)
        {
            isBasicBullet = false;
            if (!BigBullets)
            {
                UseBullet = PlayerBulletBounce;
            }
        }

        if (FastFire)
        {

        }

        // Checked after Bouncing so the large bouncing prefab wins when both are on.
        if (BigBullets)
        {
            isBasicBullet = false;
            UseBullet = PlayerBulletLarge;
            if (Bouncing)
            {
                UseBullet = PlayerBulletBounceLarge;
            }
        }

        // Dual only has an effect together with Shotgun, adding three plain bullets at 0 and ±20
        // degrees whatever UseBullet is.
        if (Dual && Shotgun)
        {
            Instantiate(PlayerBullet, shotStart.position, shotStart.transform.rotation);
            Instantiate(PlayerBullet, shotStart.position, shotStart.transform.rotation * Quaternion.Euler(0f, 0f, 20f));
            Instantiate(PlayerBullet, shotStart.position, shotStart.transform.rotation * Quaternion.Euler(0f, 0f, -20f));

            isBasicShot = false;
        }
    }

    void BasicFire()
    {
        Instantiate(UseBullet, shotStart.position, shotStart.transform.rotation);
    }
}
