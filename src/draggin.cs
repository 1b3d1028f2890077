/*
 * Sets rb's mass to 1 on contact with "Playerpush" or "Playergrab" objects and to 100 on any other
 * contact, so the latest contact decides.
 */
using UnityEngine;

public class draggin : MonoBehaviour
{

    public float mass;
    public Rigidbody2D rb;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Playerpush")
        {
            rb.mass = 1f;
        }
        else if (collision.transform.tag == "Playergrab")
        {
            rb.mass = 1f;
        }
        else
            rb.mass = 100;
    }
}
