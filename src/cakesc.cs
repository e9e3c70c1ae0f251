/*
 * Runs a food-eating minigame panel. Taps on food call EatFood, which counts bites per plate,
 * swaps in sprites for partly eaten food and updates a counter of plates left. When the last plate
 * is finished it schedules DoneEatFood, which marks mission 1, adds a time-based score to the
 * shared GameManager and then updates a saved clear counter for an achievement. Update runs the
 * shared GameManager timer until done, and the close button resets that timer and destroys the
 * panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class cakesc : MonoBehaviour
{
    /// <summary>
    /// Effect prefab spawned at each bite and destroyed 0.3 seconds later.
    /// </summary>
    public GameObject eatef;
    GameObject clearText;
    GameObject closeBtn;
    GameObject achive;
    Animator closeAnim;
    bool done;
    /// <summary>
    /// Plates 2 to 4 show the sprite indexed by their remaining bites, so each array needs at least
    /// six entries, with index 0 as the fully eaten image.
    /// </summary>
    public Sprite[] cakeImgs;
    public Sprite[] stickImgs;
    public Sprite[] chickImgs;
    /// <summary>
    /// Bites left on each plate; count is the number of plates not yet finished and is what the
    /// counter text shows.
    /// </summary>
    int disc1 = 6;
    int disc2 = 6;
    int disc3 = 6;
    int disc4 = 6;
    int count = 4;

    // Start is called before the first frame update
    void Start()
    {
        // Child order is fixed: 2 is the clear text, 3 the close button and 4 the achievement
        // display.
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseCakeUI);
        achive = transform.GetChild(4).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Drives the close button's animation from the done flag every frame.
        closeAnim.SetBool("done",done);
        if(!done)
        {
        GameManager.game.timems += Time.deltaTime;
        }
    }

    public void EatFood(GameObject ob)
    {
        // The plate is chosen by a digit in the parent's name, and each test runs on its own.
        // Plate 1 removes the tapped item outright, so its six bites are six separate objects.
        if (ob.transform.parent.name.Contains("1"))
        {
            disc1--;
            sound.sd.PlayEatSd();
            GameObject ef = Instantiate(eatef, transform.GetChild(0).transform);
            ef.transform.position = ob.transform.position;
            Destroy(ef,0.3f);
            Destroy(ob);
            if (disc1 <= 0)
            {
                count--;
                transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = count.ToString();
            }
        }
        if (ob.transform.parent.name.Contains("2"))
        {
            // The guard ignores taps once the plate is empty. Example: the first bite takes disc2
            // from 6 to 5 and shows cakeImgs[5]; the sixth takes it to 0, shows cakeImgs[0],
            // disables the collider and lowers count.
            if (disc2 > 0)
            {
                disc2--;
                sound.sd.PlayEatSd();
                ob.GetComponent<Image>().sprite = cakeImgs[disc2];
                GameObject ef = Instantiate(eatef, transform.GetChild(0).transform);
                ef.transform.position = ob.transform.position;
                Destroy(ef, 0.3f);
                if (disc2 <= 0)
                {
                    ob.GetComponent<BoxCollider2D>().enabled = false;
                    count--;
                    transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = count.ToString();
                }
            }
        }
        if (ob.transform.parent.name.Contains("3"))
        {
            if (disc3 > 0)
            {
                disc3--;
                sound.sd.PlayEatSd();
                ob.GetComponent<Image>().sprite = chickImgs[disc3];
                GameObject ef = Instantiate(eatef, transform.GetChild(0).transform);
                ef.transform.position = ob.transform.position;
                Destroy(ef, 0.3f);
                if (disc3 <= 0)
                {
                    ob.GetComponent<BoxCollider2D>().enabled = false;
                    count--;
                    transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = count.ToString();
                }
            }
        }
        if (ob.transform.parent.name.Contains("4"))
        {
            if (disc4 > 0)
            {
                disc4--;
                sound.sd.PlayEatSd();
                ob.GetComponent<Image>().sprite = stickImgs[disc4];
                GameObject ef = Instantiate(eatef, transform.GetChild(0).transform);
                ef.transform.position = ob.transform.position;
                Destroy(ef, 0.3f);
                if (disc4 <= 0)
                {
                    ob.GetComponent<BoxCollider2D>().enabled = false;
                    count--;
                    transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text = count.ToString();
                }
            }
        }
        // Fires after the call that empties the last plate, and again on any later call while
        // count stays at or below zero.
        if (count <= 0)
        {
            Invoke("DoneEatFood",0.5f);
        }
    }

    void DoneEatFood()
    {
        // Taps on an emptied plate schedule this again; only the first run counts.
        if (done)
        {
            return;
        }
        sound.sd.PlayClearSd();
        clearText.SetActive(true);
        done = true;
        GameManager.game.mission[1] = true;
        GameManager.game.SetMissionButtons();
        // Faster clears score more: with dscore 100 and timems 20, 5 is added, with any fraction
        // dropped.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        GameManager.game.SetScore();
        Invoke("CheckAchivement",0.5f);
    }

    /// <summary>
    /// Counts clears in the "eat" key. The first clear stores 1 and later ones raise it to 2 and 3.
    /// Once it reads 3, every clear shows the achievement and writes 3 to "cake", while "eat" stays
    /// at 3.
    /// </summary>
    void CheckAchivement()
    {
        if (PlayerPrefs.HasKey("eat"))
        {            
            int a = PlayerPrefs.GetInt("eat");
            if (a == 3)
            {
                sound.sd.PlayAchiveSd();
                achive.SetActive(true);
                PlayerPrefs.SetInt("cake",a);
            }
            else
            {
                a++;
                PlayerPrefs.SetInt("eat",a);
            }
        }
        else
        {
            PlayerPrefs.SetInt("eat", 1);
        }
        PlayerPrefs.Save();
    }

    void CloseCakeUI()
    {
        sound.sd.PlayClick();
        // Resets the shared timer so the next minigame starts from zero, then lets GameManager
        // check for a win before the panel is destroyed.
        GameManager.game.timems = 0;
        GameManager.game.play = false;
        GameManager.game.CheckWinGame();
        Destroy(gameObject);
    }
}
