/*
 * Hides and deactivates this part when a "Player"-tagged object touches it; PlayerMovement shows
 * it again on drop.
 */
using UnityEngine;

public class patitasAction : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            GetComponent<SpriteRenderer>().enabled = false;
            gameObject.SetActive(false);
        }
    }
}
