/*
 * Works like patitasAction: on "Player" contact, this object hides its sprite and deactivates
 * itself.
 */
using UnityEngine;

public class torsoAction : MonoBehaviour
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
