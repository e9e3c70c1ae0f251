/*
 * Makes an object follow the pointer while held and, on nail-painting screens, asks nailUI's
 * nailsc to paint its nail when pressed. A press paints only if paint and ready are both true.
 * Because paint is set from ready on each release, ready must already be true when the previous
 * press ends.
 */
using UnityEngine;

public class drag : MonoBehaviour
{
    nailsc NailSC;
    bool dragging;
    float distance;

    public bool ready;
    public bool paint;
    public GameObject nail;

    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.Find("nailUI"))
        {
            NailSC = GameObject.Find("nailUI").GetComponent<nailsc>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (dragging)
        {
            // The ray point is cut to a Vector2, so z becomes 0 and only x and y follow the
            // pointer, at the distance measured on press.
            Ray rayPoint = Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector2 rayPosition = rayPoint.GetPoint(distance);
            transform.position = rayPosition;
        }
    }

    void OnMouseDown()
    {
        distance = Vector2.Distance(transform.position, Camera.main.transform.position);
        dragging = true;
        if (NailSC)
        {
            if (paint)
            {
                if (ready)
                {
                    NailSC.PaintNail(nail);
                }
            }
        }
    }

    void OnMouseUp()
    {
        dragging = false;
        if (ready)
        {
            paint = true;
        }
        else
        {
            paint = false;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name == gameObject.name)
        {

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
        if (col.name == gameObject.name)
        {

        }
    }
}
