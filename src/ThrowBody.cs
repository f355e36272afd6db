/*
 * Each time the object is enabled, its body is thrown up and to a random side, with each force
 * component between 700 and 949. When it touches a wall, an impulse of 5 to 10 along the contact
 * normal knocks it away.
 */
using UnityEngine;

public class ThrowBody : MonoBehaviour
{
    void OnEnable()
    {
        int i = Random.Range(0, 2);
        if (i == 0)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(700,950), Random.Range(700,950)));
        }
        else
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(-1 * Random.Range(700, 950), Random.Range(700,950)));
        }
    }

    void OnCollisionEnter2D( Collision2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            // Pushes away from the wall along the first contact's normal.
            GetComponent<Rigidbody2D>().AddForce(collision.contacts[0].normal * Random.Range(5f,10f), ForceMode2D.Impulse);
        }
    }
}
