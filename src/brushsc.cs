using UnityEngine;

/// <summary>
/// The brush of the decorate task: it follows the pointer while held, and releasing it while its
/// tip touches a board part paints that board with the tip's colour.
/// </summary>
public class brushsc : MonoBehaviour
{
    decosc DecoSC;
    bool dragging;
    float distance;

    /// <summary>
    /// Set by the paint script on the tip: ready while it touches a board part p, pc its colour.
    /// </summary>
    public bool ready;
    public Color pc;
    public GameObject p;

    void Start()
    {
        if (GameObject.Find("decoUI"))
        {
            DecoSC = GameObject.Find("decoUI").GetComponent<decosc>();
        }
    }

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
        if (DecoSC)
        {
            DecoSC.DestroyArrow();
        }
    }

    void OnMouseUp()
    {
        dragging = false;
        if (DecoSC)
        {
            if (ready)
            {
                DecoSC.PaintBoard(p, pc);
            }
        }
    }
}
