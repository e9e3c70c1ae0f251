/*
 * Tints the brush tip when it touches a colour pot and reports contact with a paint target to the
 * brushsc on its parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class paint : MonoBehaviour
{
    GameObject stick;
    void Start()
    {
        stick = transform.parent.gameObject;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Names are matched by substring, and every check runs rather than stopping at the first
        // match.
        if(col.name.Contains("c1"))
        {
            GetComponent<Image>().color = new Color32(255, 49, 49, 255);
        }

        if (col.name.Contains("c2"))
        {
            GetComponent<Image>().color = new Color32(109, 188, 255, 255);
        }

        if (col.name.Contains("c3"))
        {
            GetComponent<Image>().color = new Color32(150, 255, 109, 255);
        }

        if (col.name.Contains("c4"))
        {
            GetComponent<Image>().color = new Color32(255,203, 109, 255);
        }

        // Any collider whose name contains the letter "p" counts as a target. The tip's colour is
        // copied to pc only on entry, while Stay refreshes only ready and the target.
        if (col.name.Contains("p"))
        {
            stick.GetComponent<brushsc>().ready = true;
            stick.GetComponent<brushsc>().pc = GetComponent<Image>().color;
            stick.GetComponent<brushsc>().p = col.gameObject;
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.name.Contains("p"))
        {
            stick.GetComponent<brushsc>().ready = true;
            stick.GetComponent<brushsc>().p = col.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name.Contains("p"))
        {
            stick.GetComponent<brushsc>().ready = false;
        }
    }
}
