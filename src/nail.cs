/*
 * Reports contact between the stick's child collider and any collider whose name contains "nail"
 * to the drag script on the parent, marking it ready and recording that nail.
 */
using UnityEngine;

public class nail : MonoBehaviour
{
    GameObject stick;
    void Start()
    {
        stick = transform.parent.gameObject;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.name.Contains("nail"))
        {
            stick.GetComponent<drag>().ready = true;
            stick.GetComponent<drag>().nail = col.gameObject;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.name.Contains("nail"))
        {
            // Stay sets the flag and target again each physics step, so the stick stays ready
            // while the overlap lasts.
            stick.GetComponent<drag>().ready = true;
            stick.GetComponent<drag>().nail = col.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name.Contains("nail"))
        {
            // Leaving a nail clears ready but keeps the last nail reference.
            stick.GetComponent<drag>().ready = false;
        }
    }
}
