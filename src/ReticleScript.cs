/*
 * Each frame moves the reticle toward the mouse's world position; moveSpeed 1 snaps it there,
 * smaller values trail behind.
 */
using UnityEngine;

public class ReticleScript : MonoBehaviour
{
    private Vector3 mousePosition;
    public float moveSpeed = 1;


    // Update is called once per frame
    void Update()
    {
        mousePosition = Input.mousePosition;
        mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

        transform.position = Vector2.Lerp(transform.position, mousePosition, moveSpeed);
        
    }
}
