/*
 * Lets the player carry a box: each frame a ray from grabDetect looks for a "Box"-tagged collider,
 * and while E is held with PlayerMovement.canGrab set, the box is parented to boxHolder, snapped
 * to it and made kinematic; otherwise it is released.
 */
using UnityEngine;

public class GrabController : MonoBehaviour
{
    public Transform grabDetect;
    public Transform boxHolder;
    public float rayDist;

    // Update is called once per frame
    void Update()
    {
        GameObject player = GameObject.Find("player");
        PlayerMovement playerMovement = player.GetComponent<PlayerMovement>();
        // Multiplying Vector2.right by localScale is component-wise, so a localScale.x of -1
        // points the ray left.
        RaycastHit2D grabCheck = Physics2D.Raycast(grabDetect.position, Vector2.right * transform.localScale, rayDist);

        if (grabCheck.collider != null && grabCheck.collider.tag == "Box" && playerMovement.canGrab == true)
        {
            if(Input.GetKey(KeyCode.E))
            {
                grabCheck.collider.gameObject.transform.parent = boxHolder;
                grabCheck.collider.gameObject.transform.position = boxHolder.position;
                    grabCheck.collider.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

            }
            else
            {
                grabCheck.collider.gameObject.transform.parent = null;
                grabCheck.collider.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

            }
        }
    }
}
