/*
 * Runs a three-step photo-posting minigame. The button in step 1 opens step 2, the button in step
 * 2 opens step 3, and step 3's text field reports every edit to GetInput. Typing one of four
 * accepted spellings of the caption reveals a send button; pressing it shows the upload state and,
 * one second later, marks mission 3 and adds a time-based score to GameManager. The shared timer
 * runs until done, and the close button resets it and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fotosc : MonoBehaviour
{
    GameObject step1;
    GameObject step2;
    GameObject step3;
    GameObject clearText;
    GameObject closeBtn;
    Animator closeAnim;
    bool done;
    // Start is called before the first frame update
    void Start()
    {
        step1 = transform.GetChild(0).GetChild(1).gameObject;
        step2 = transform.GetChild(0).GetChild(2).gameObject;
        step3 = transform.GetChild(0).GetChild(3).gameObject;
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        // Only step 1's button is wired here; the later button and the input field get their
        // listeners as their steps open.
        step1.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(ShowStep2);
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseFotoUI);
    }

    // Update is called once per frame
    void Update()
    {
        closeAnim.SetBool("done",done);
        if(!done)
        {
        GameManager.game.timems += Time.deltaTime;
        }
    }

    void ShowStep2()
    {
        sound.sd.PlayClick();
        step1.SetActive(false);
        step2.SetActive(true);
        step2.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(ShowStep3);
    }

    void ShowStep3()
    {
        sound.sd.PlayClick();
        step2.SetActive(false);
        step3.SetActive(true);
        // The listener runs on every change, so GetInput sees each partial string as the player
        // types.
        step3.transform.GetChild(1).GetComponent<TMPro.TMP_InputField>().onValueChanged.AddListener(delegate (string a){ GetInput(a); });
    }
    public void GetInput(string s)
    {
        // Matching is exact, including the final exclamation mark, and only these four
        // capitalizations are accepted; text that stops matching later leaves the send button
        // shown.
        if(s == "Happy New Year All!")
        {
            step3.transform.GetChild(3).gameObject.SetActive(true);
            // Removing before adding keeps a single SendPhoto listener even when the caption
            // matches again after edits.
            step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);
            step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);
        }
        if(s == "Happy new year all!")
        {
            step3.transform.GetChild(3).gameObject.SetActive(true);
            step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);
            step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);
        }
        if(s == "happy new year all!")
        {
            step3.transform.GetChild(3).gameObject.SetActive(true);
            step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);
            step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);
        }
        if(s == "Happy New Year all!")
        {
            step3.transform.GetChild(3).gameObject.SetActive(true);
            step3.transform.GetChild(3).GetComponent<Button>().onClick.RemoveListener(SendPhoto);
            step3.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(SendPhoto);
        }
    }

    void SendPhoto()
    {
        sound.sd.PlayClick();
        // Hides the send button and child 4 and shows child 2 during the one-second wait before
        // the clear.
        step3.transform.GetChild(3).gameObject.SetActive(false);
        step3.transform.GetChild(4).gameObject.SetActive(false);
        step3.transform.GetChild(2).gameObject.SetActive(true);
        Invoke("DoneUploadPhoto",1f);
    }

    void DoneUploadPhoto()
    {
        sound.sd.PlayClearSd();
        clearText.SetActive(true);
        done = true;
        GameManager.game.mission[3] = true;
        GameManager.game.SetMissionButtons();
        // Faster clears score more: dscore 120 with timems 40 adds 3.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        GameManager.game.SetScore();
    }

    void CloseFotoUI()
    {
        sound.sd.PlayClick();
        // Resetting the shared timer here gives the next minigame a fresh start.
        GameManager.game.timems = 0;
        GameManager.game.play = false;
        GameManager.game.CheckWinGame();
        Destroy(gameObject);
    }
}
