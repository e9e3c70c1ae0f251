/*
 * Runs the drink-pouring panel, which has three glasses, each paired with the bottle at the same
 * child index. Pouring shows a stream and, after a short delay, unfreezes that glass's liquid
 * Animator; stopping freezes it again, so a glass fills only while its pour lasts. Update checks
 * each Animator and counts a glass once its clip reaches the end. Filling all three completes the
 * mission and scores it from the shared timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class poursc : MonoBehaviour
{
    GameObject clearText, closeBtn, bottles;
    Animator closeAnim, liqAnim1, liqAnim2, liqAnim3;

    bool done, pour1, pour2, pour3;
    /// <summary>
    /// Glasses still to fill; it reaches zero only after each of the three pour flags has been set
    /// once.
    /// </summary>
    int count = 3;

    AudioSource poursd;
    void Start()
    {
        poursd = GetComponent<AudioSource>();

        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(ClosePourUI);

        bottles = transform.GetChild(0).GetChild(1).gameObject;

        liqAnim1 = transform.GetChild(0).GetChild(2).GetChild(0).GetChild(1).GetComponent<Animator>();
        liqAnim2 = transform.GetChild(0).GetChild(2).GetChild(1).GetChild(1).GetComponent<Animator>();
        liqAnim3 = transform.GetChild(0).GetChild(2).GetChild(2).GetChild(1).GetComponent<Animator>();

        // The liquid animations start frozen and advance only while speed is 1 during a pour, so
        // normalizedTime follows how full each glass is.
        liqAnim1.speed = 0;
        liqAnim2.speed = 0;
        liqAnim3.speed = 0;
    }

    void Update()
    {
        closeAnim.SetBool("done", done);

        if (!done)
        {
            GameManager.game.timems += Time.deltaTime;
        }

        //drink1

        if(!pour1)
        {
            // A normalizedTime of 1 means the clip has played through once. The pour flag makes
            // each glass count only once, and disabling the matching bottle's collider stops
            // further pours from that bottle.
            if(liqAnim1.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                pour1 = true;

                poursd.Stop();

                bottles.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

                count--;

                if (count <= 0)
                {
                    Invoke("DonePourDrink", 0.5f);
                }
            }
        }
        

        //drink2

        if (!pour2)
        {
            if (liqAnim2.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                pour2 = true;

                poursd.Stop();

                bottles.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;

                count--;

                if (count <= 0)
                {
                    Invoke("DonePourDrink", 0.5f);
                }
            }
        }
        

        //drink3
        if (!pour3)
        {
            if (liqAnim3.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                pour3 = true;

                poursd.Stop();

                bottles.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;

                count--;

                if (count <= 0)
                {
                    Invoke("DonePourDrink", 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// The glass's child 1 holds the liquid Animator and child 2 the stream; the bottle's image is
    /// hidden while it pours.
    /// </summary>
    public void PourDrink(GameObject glass, GameObject bottle)
    {
        sound.sd.PlayPopSd();

        bottle.GetComponent<Image>().enabled = false;

        glass.transform.GetChild(2).gameObject.SetActive(true);

        StartCoroutine(FillDrink(glass));
    }

    IEnumerator FillDrink(GameObject glass)
    {
        poursd.Play();

        // The liquid starts moving 0.3 seconds after the pour sound starts, while the stream is
        // already showing.
        yield return new WaitForSeconds(0.3f);

        glass.transform.GetChild(1).GetComponent<Animator>().speed = 1;
    }

    public void StopPour(GameObject glass, GameObject bottle)
    {
        poursd.Stop();

        glass.transform.GetChild(2).gameObject.SetActive(false);

        glass.transform.GetChild(1).GetComponent<Animator>().speed = 0;

        bottle.GetComponent<Image>().enabled = true;

        // Cancels a pending FillDrink, so a pour stopped within 0.3 seconds leaves the glass
        // frozen.
        StopAllCoroutines();
    }

    void DonePourDrink()
    {
        sound.sd.PlayClearSd();

        clearText.SetActive(true);

        done = true;


        // This panel sets mission 6 and scores with the same dscore-over-timems rule as the other
        // panels.
        GameManager.game.mission[6] = true;

        GameManager.game.SetMissionButtons();

        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);

        GameManager.game.SetScore();
    }

    void ClosePourUI()
    {
        sound.sd.PlayClick();

        // Resetting the shared timer here gives the next panel a fresh count.
        GameManager.game.timems = 0f;

        GameManager.game.play = false;

        GameManager.game.CheckWinGame();

        Destroy(gameObject);
    }
}
