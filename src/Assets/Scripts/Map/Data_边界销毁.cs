/*
 * Destroys every object whose collider enters this trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class Data_边界销毁 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
