/*
 * Runs a dance minigame panel in which a random arrow appears in one of two columns and the player
 * presses the matching direction button. Every fourth correct press runs the frozen dance and bar
 * animations for 2.5 seconds with the buttons hidden, then checks whether the bar image is full. A
 * full bar ends the game with fireworks, mission 4, a time-based score added to GameManager, and
 * an achievement if the Boss object stands within a set x range. Update replaces arrows that drop
 * below the bottom and runs the shared timer until done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class dancesc : MonoBehaviour
{
    public GameObject fallArrow;
    GameObject clearText;
    GameObject closeBtn;
    GameObject achive;
    /// <summary>
    /// The Image under the bar animator's object whose fillAmount decides completion.
    /// </summary>
    GameObject bar;
    GameObject buttons;
    GameObject Boss;
    GameObject fireworks;
    Animator closeAnim;
    Animator danceAnim;
    Animator barAnim;
    bool done;
    /// <summary>
    /// The single live arrow; its name holds its direction and is compared with the button names.
    /// </summary>
    GameObject arrow;
    float posx;
    /// <summary>
    /// Correct presses since the last dance burst; reset to 0 when a burst starts.
    /// </summary>
    int count;
    // Start is called before the first frame update
    void Start()
    {
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseDanceUI);
        achive = transform.GetChild(4).gameObject;
        Boss = GameObject.Find("Boss");
        fireworks = transform.GetChild(0).GetChild(5).gameObject;
        danceAnim = transform.GetChild(0).GetChild(1).GetComponent<Animator>();
        barAnim = transform.GetChild(0).GetChild(2).GetComponent<Animator>();
        // Speed 0 freezes both animators on their current frame until a burst runs them.
        danceAnim.speed = 0;
        barAnim.speed = 0;
        bar = transform.GetChild(0).GetChild(2).GetChild(0).GetChild(0).gameObject;
        buttons = transform.GetChild(0).GetChild(3).gameObject;
        SpawnArrow();
        // Buttons are wired by name, so the four children must be named up, down, left and right.
        foreach (Button b in buttons.GetComponentsInChildren<Button>())
        {
            if (b.name == "up")
            {
                b.onClick.AddListener(UpButton);
            }
            if (b.name == "left")
            {
                b.onClick.AddListener(LeftButton);
            }
            if (b.name == "right")
            {
                b.onClick.AddListener(RightButton);
            }
            if (b.name == "down")
            {
                b.onClick.AddListener(DownButton);
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        closeAnim.SetBool("done",done);
        if (arrow)
        {
            // An arrow at or below local y -190 counts as missed: it is replaced with no penalty
            // and no change to count.
            if (arrow.transform.localPosition.y <= -190)
            {
                Destroy(arrow);
                SpawnArrow();
            }
        }
        if(!done)
        {
        GameManager.game.timems += Time.deltaTime;
        }
    }
    void SpawnArrow()
    {
        // Picks the column: x is 160 or -160 with even odds, and every arrow starts at local y
        // 180.
        if (UnityEngine.Random.value > 0.5f)
        {
            posx = 160;
        }
        else
        {
            posx = -160;
        }
        arrow = Instantiate(fallArrow, transform.GetChild(0).GetChild(0).GetChild(8).transform);
        // The z value comes from this panel's own local position, not from the spawn parent.
        arrow.transform.localPosition = new Vector3(posx, 180, transform.localPosition.z);
        string[] arr = { "up", "down", "left", "right" };
        // The integer Range excludes its upper bound, so indices 0 to 3 each pick one of the four
        // names. The rotation then turns the sprite to match, for example 90 degrees for left.
        arrow.name = arr[UnityEngine.Random.Range(0, arr.Length)];
        if (arrow.name == "up")
        {
            arrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        if (arrow.name == "down")
        {
            arrow.transform.localRotation = Quaternion.Euler(0, 0, 180);
        }
        if (arrow.name == "left")
        {
            arrow.transform.localRotation = Quaternion.Euler(0, 0, 90);
        }
        if (arrow.name == "right")
        {
            arrow.transform.localRotation = Quaternion.Euler(0, 0, -90);
        }
    }

    /// <summary>
    /// A press with no arrow, or with an arrow of another direction, does nothing. A match replaces
    /// the arrow at once; on the fourth match count is 4, above 3, and a burst starts. The other
    /// three direction handlers work the same way.
    /// </summary>
    void UpButton()
    {
        if (arrow)
        {
            if (arrow.name == "up")
            {
                sound.sd.PlayPopSd();
                Destroy(arrow);
                SpawnArrow();
                count++;
                if (count > 3)
                {
                    StartCoroutine(StopDanceAnim());
                }
            }
        }
    }

    void DownButton()
    {
        if (arrow)
        {
            if (arrow.name == "down")
            {
                sound.sd.PlayPopSd();
                Destroy(arrow);
                SpawnArrow();
                count++;
                if (count > 3)
                {
                    StartCoroutine(StopDanceAnim());
                }
            }
        }
    }

    void LeftButton()
    {
        if (arrow)
        {
            if (arrow.name == "left")
            {
                sound.sd.PlayPopSd();
                Destroy(arrow);
                SpawnArrow();
                count++;
                if (count > 3)
                {
                    StartCoroutine(StopDanceAnim());
                }
            }
        }
    }

    void RightButton()
    {
        if (arrow)
        {
            if (arrow.name == "right")
            {
                sound.sd.PlayPopSd();
                count++;
                Destroy(arrow);
                SpawnArrow();
                if (count > 3)
                {
                    StartCoroutine(StopDanceAnim());
                }
            }
        }
    }

    /// <summary>
    /// Hiding the buttons keeps presses from changing the arrow or count during the 2.5 second
    /// burst; they come back before the finish check.
    /// </summary>
    IEnumerator StopDanceAnim()
    {   
        count = 0;
        buttons.SetActive(false);
        danceAnim.speed = 1;
        barAnim.speed = 1;
        yield return new WaitForSeconds(2.5f);
        danceAnim.speed = 0;
        barAnim.speed = 0;
        buttons.SetActive(true);
        CheckFinishWrap();
    }

    void CheckFinishWrap()
    {
        if (bar.GetComponent<Image>().fillAmount >= 1)
        {
            // The arrow test also blocks a second finish: the arrow is destroyed here, and Update
            // only respawns a live arrow that fell, so no new one appears.
            if (arrow)
            {
                fireworks.SetActive(true);
                sound.sd.PlayExpSd();
                Destroy(arrow);
                buttons.SetActive(false);
                Invoke("DoneDance", 0.5f);
            }
        }
    }

    void DoneDance()
    {
        sound.sd.PlayClearSd();
        done = true;
        clearText.SetActive(true);
        GameManager.game.mission[4] = true;
        GameManager.game.SetMissionButtons();
        // Faster clears score more, e.g. dscore 90 over timems 30 adds 3.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        GameManager.game.SetScore();
        Invoke("CheckAchivements", 0.5f);
    }

    void CheckAchivements()
    {
        // The achievement needs the Boss's world x between -3 and -1 inclusive when this check
        // runs, half a second after the clear.
        if (Boss.transform.position.x >= -3)
        {
            if (Boss.transform.position.x <= -1)
            {
                sound.sd.PlayAchiveSd();
                achive.SetActive(true);
                PlayerPrefs.SetInt("dance", 1);
                PlayerPrefs.Save();
            }
        }
    }

    void CloseDanceUI()
    {
        sound.sd.PlayClick();
        // Resets the shared timer for the next minigame before GameManager checks for a win and
        // the panel is destroyed.
        GameManager.game.timems = 0;        
        GameManager.game.play = false;
        GameManager.game.CheckWinGame();
        Destroy(gameObject);
    }
}
