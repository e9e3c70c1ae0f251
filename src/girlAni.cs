/*
 * Plays idle poses on the girl's Animator until she is caught. A looping coroutine raises one
 * random pose flag for two seconds and then clears all flags for two more. Update copies the flags
 * to the Animator every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class girlAni : MonoBehaviour
{
    public Animator anim;
    bool smile, fone, lip, caught;
    void Start()
    {
        StartCoroutine(SwitchAnimate());
    }

    void Update()
    {
        if(!caught)
        {
            anim.SetBool("smile", smile);
            anim.SetBool("fone", fone);
            anim.SetBool("lip", lip);
        }
        anim.SetBool("caught", caught);
    }

    IEnumerator SwitchAnimate()
    {
        if(!caught)
        {
            // The integer Range(0, 4) returns 0 to 3, and 0 raises no flag, so she stays neutral
            // for that cycle.
            int ran = Random.Range(0, 4);

            if (ran == 1)
            {
                smile = true;
            }

            if (ran == 2)
            {
                fone = true;
            }

            if (ran == 3)
            {
                lip = true;
            }
        }

        yield return new WaitForSeconds(2f);
        lip = false;
        fone = false;
        smile = false;

        yield return new WaitForSeconds(2f);

        StartCoroutine(SwitchAnimate());
    }


    public void GetCaught()
    {
        caught = true;
        // Ends the pose loop, after which Update sends only the caught flag.
        StopAllCoroutines();
    }
}
