/*
 * Each frame turns the sprite toward the mouse's world position, lerping rotation by 20 × frame
 * time so it catches up over a few frames.
 */
using UnityEngine;

public class PlayerSpriteScript : MonoBehaviour
{
    public GameObject playerReticle;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        Vector2 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.Euler(0f, 0f, angle);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * 20);
       
    }
}
