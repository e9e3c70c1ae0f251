/*
 * Lets a numbered item be dragged onto a matching numbered target on the pour screen. Entering a
 * target whose name shares the digit 1, 2 or 3 with this object's name calls PourDrink. Leaving it
 * ends the drag, snaps the object back and calls StopPour. Releasing the mouse anywhere also
 * returns it to the position saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class dragb : MonoBehaviour
{
    poursc PourSC;
    bool dragging;
    float distance;
    Vector3 pos;


    // Start is called before the first frame update
    void Start()
    {
        // World position at start; every release or target exit puts the object back here.
        pos = transform.position;
        if (GameObject.Find("pourUI"))
        {
            PourSC = GameObject.Find("pourUI").GetComponent<poursc>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (dragging)
        {
            Ray rayPoint = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector2 rayPosition = rayPoint.GetPoint(distance);
            transform.position = rayPosition;
        }
    }

    void OnMouseDown()
    {
        distance = Vector2.Distance(transform.position, Camera.main.transform.position);
        dragging = true;
    }

    void OnMouseUp()
    {
        dragging = false;
        transform.position = pos;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Both names must contain the same digit, so an item named with 2 pours only into a target
        // named with 2; a name holding two digits matches each of them.
        if (col.name.Contains("1"))
        {
            if (name.Contains("1"))
            {
                PourSC.PourDrink(col.gameObject, gameObject);
            }
        }
        if (col.name.Contains("2"))
        {
            if (name.Contains("2"))
            {
                PourSC.PourDrink(col.gameObject, gameObject);
            }
        }
        if (col.name.Contains("3"))
        {
            if (name.Contains("3"))
            {
                PourSC.PourDrink(col.gameObject, gameObject);
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.name == gameObject.name)
        {

        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name.Contains("1"))
        {
            if (name.Contains("1"))
            {
                // Clearing dragging stops the pointer from pulling the object back onto the target
                // while the button is still held.
                dragging = false;
                transform.position = pos;
                PourSC.StopPour(col.gameObject, gameObject);
            }
        }
        if (col.name.Contains("2"))
        {
            if (name.Contains("2"))
            {
                dragging = false;
                transform.position = pos;
                PourSC.StopPour(col.gameObject, gameObject);
            }
        }
        if (col.name.Contains("3"))
        {
            if (name.Contains("3"))
            {
                dragging = false;
                transform.position = pos;
                PourSC.StopPour(col.gameObject, gameObject);
            }
        }
    }
}
