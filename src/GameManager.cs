/*
 * Runs the game scene through a static instance that lets each mini-game panel reach the shared
 * score, timer and mission flags. Item buttons call a Show method, which spawns a panel under
 * canvas2 and sets play. Each panel scores itself, sets its mission flag and calls CheckWinGame
 * when it closes. Losing goes through CloseAllUI, which destroys the spawned panels and shows game
 * over four seconds later. Both endings compare the score with the best score stored in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start onward; each new scene instance
    /// overwrites it.
    /// </summary>
    public static GameManager game = null;
    public GameObject pauseUI, exitUI, itemPanel, canvas2, overUI, winUI;
    public GameObject nailUI, cakeUI, decoUI, fotoUI, danceUI, fireUI, pourUI;
    /// <summary>
    /// One flag per mission; flag i drives child i of itemPanel in SetMissionButtons.
    /// </summary>
    public bool[] mission = new bool[7];
    /// <summary>
    /// Every panel spawned by the Show methods, kept so CloseAllUI can destroy them all at once.
    /// </summary>
    private List<GameObject> AllUIs = new List<GameObject>();
    /// <summary>
    /// play is true while a mini-game panel is open; over chooses which game-over message is shown.
    /// </summary>
    public bool timetick, play, over;
    private bool pause, exit; 
    /// <summary>
    /// The open panel adds frame time to timems, and the panel's close resets it; dscore divided by
    /// timems gives that mini-game's points.
    /// </summary>
    public float gametime, timems, dscore;
    public Toggle soundBtn;
    public int score;
    public TextMeshProUGUI scoreText, winText, winscoreText, bestwinscoreText, overText, ovscoreText, bestovText;


    public static int noads;

    public girlAni GirlAnimate;

	void Awake () {
        game = this;
	}
	

	void Start () {
        SetSoundSetting();
        promoAds = GameObject.Find("promoads");
	}

	void Update () {
        if(!play)
        {
            // Escape toggles the exit dialog only while no mini-game panel is open.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                ExitGame();
            }
        }
	}

    void SetSoundSetting()
    {
        // The toggle is set to the stored mute state before the listener is attached, so this
        // assignment doesn't call ChangeSound.
        soundBtn.isOn = sound.mute;
        soundBtn.onValueChanged.AddListener(delegate (bool a) { sound.sd.ChangeSound(); });
    }

    public void PauseGame()
    {
        sound.sd.PlayClick();

        pause = !pause;

        pauseUI.SetActive(pause);

        // Pausing clears the timer flag and unpausing sets it, whatever its value was before the
        // pause.
        if(pause)
        {
            game.timetick = false;
        }
        else
        {
            game.timetick = true;
        }
    }

    public void ExitGame()
    {
        sound.sd.PlayClick();

        exit = !exit;

        exitUI.SetActive(exit);
    }

    public void QuitPlay()
    {
        sound.sd.PlayClick();

        StartCoroutine(BackMenu());
    }

    IEnumerator BackMenu()
    {
        // The menu scene loads one second after the click.
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("MenuScene");
    }

    public void SetMissionButtons()
    {
        // A completed mission hides child 0 of its item, shows child 1 and disables its button;
        // unfinished items are left as they are, so repeated calls only reapply the same state.
        for (int i = 0; i < mission.Length; i++)
        {
            if(mission[i])
            {
                itemPanel.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                itemPanel.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
                itemPanel.transform.GetChild(i).GetComponent<Button>().enabled = false;
            }
        }
    }

    public void SetScore()
    {
        scoreText.text = score.ToString();
    }

    /// <summary>
    /// Each Show method follows the same steps with its own prefab: click sound, play set so Escape
    /// is ignored, spawn, rename and track.
    /// </summary>
    public void ShowNailUI()
    {
        sound.sd.PlayClick();

        play = true;

        // Renaming removes the "(Clone)" suffix that Instantiate adds to the name.
        GameObject obj = Instantiate(nailUI, canvas2.transform);

        obj.name = "nailUI";

        AllUIs.Add(obj);
    }
    public void ShowCakeUI()
    {
        sound.sd.PlayClick();

        play = true;

        GameObject obj = Instantiate(cakeUI, canvas2.transform);

        obj.name = "cakeUI";

        AllUIs.Add(obj);
    }

    public void ShowDecoUI()
    {
        sound.sd.PlayClick();

        play = true;

        GameObject obj = Instantiate(decoUI, canvas2.transform);

        obj.name = "decoUI";

        AllUIs.Add(obj);
    }

    public void ShowFotoUI()
    {
        sound.sd.PlayClick();

        play = true;

        GameObject obj = Instantiate(fotoUI, canvas2.transform);

        obj.name = "fotoUI";

        AllUIs.Add(obj);
    }

    public void ShowDanceUI()
    {
        sound.sd.PlayClick();

        play = true;

        GameObject obj = Instantiate(danceUI, canvas2.transform);

        obj.name = "danceUI";

        AllUIs.Add(obj);
    }

    public void ShowFireUI()
    {
        sound.sd.PlayClick();

        play = true;

        GameObject obj = Instantiate(fireUI, canvas2.transform);

        obj.name = "fireUI";

        AllUIs.Add(obj);
    }

    public void ShowPourUI()
    {
        sound.sd.PlayClick();

        play = true;

        GameObject obj = Instantiate(pourUI, canvas2.transform);

        obj.name = "pourUI";

        AllUIs.Add(obj);
    }

    public void CheckWinGame()
    {
        // When every flag is set, the win screen appears two seconds later. The "complete" key is
        // written here as a string and again in WinGame as an int; the menu only checks that the
        // key exists.
        if(YouWin())
        {
            Invoke("WinGame", 2f);

            PlayerPrefs.SetString("complete", "complete");
            PlayerPrefs.Save();
        }
    }

    bool YouWin()
    {
        // Returns false at the first unset flag, so the result is true only when all seven flags
        // are set.
        bool win = true;

        for(int i = 0; i < mission.Length; i++)
        {
            if(!mission[i])
            {
                win = false;
                break;
            }
        }


        return win;
    }

    void WinGame()
    {
        timetick = false;

        sound.sd.PlayWinSd();

        winUI.SetActive(true);

        winText.text = "Sarah had her own Happy New Year Eve. She also helped her boss have a fancy party. Great Girl!";

        winscoreText.text = "Points: " + score.ToString();

        // Keeps the larger of the stored best and this score, and a tie or a new high is written
        // back. For example, with best 120 a score of 90 shows 120, while a score of 150 is shown
        // and stored.
        if (PlayerPrefs.HasKey("best"))
        {
            int best = PlayerPrefs.GetInt("best");

            if (best > score)
            {
                bestwinscoreText.text = "Best Points: " + best.ToString();
            }
            else
            {
                bestwinscoreText.text = "Best Points: " + score.ToString();

                PlayerPrefs.SetInt("best", score);
                PlayerPrefs.Save();
            }
        }
        else
        {
            bestwinscoreText.text = "Best Points: " + score.ToString();

            PlayerPrefs.SetInt("best", score);
            PlayerPrefs.Save();
        }

        PlayerPrefs.SetInt("complete", 1);
        PlayerPrefs.Save();
    }

    public void CloseAllUI()
    {
        // Stops the timer, plays the caught animation, destroys the spawned panels and disables
        // every item button, so no mini-game can start during the four-second wait before
        // GameOver.
        timetick = false;

        GirlAnimate.GetCaught();

        foreach(GameObject obj in AllUIs)
        {
            Destroy(obj);
        }

        Button[] buttons = itemPanel.GetComponentsInChildren<Button>();
        foreach(Button button in buttons)
        {
            button.enabled = false;
        }

        Invoke("GameOver", 4f);
    }
    GameObject promoAds;
    void GameOver()
    {
        sound.sd.PlayOverSd();

        overUI.SetActive(true);

        // The ad call runs only when Start found an object named "promoads"; ShowAds then decides
        // whether an ad appears.
        if(promoAds)
        {
            promoads.ad.ShowAds();
        }

        // A true over selects the out-of-time message; otherwise the caught message is shown.
        if(over)
        {
            overText.text = "Sarah can't complete all missions on time!";
        }
        else
        {
            overText.text = "Sarah has been caught by her boss!";
        }

        ovscoreText.text = "You scored: " + score.ToString();

        // Uses the same best-score rule as WinGame, with "Best Score" labels.
        if (PlayerPrefs.HasKey("best"))
        {
            int best = PlayerPrefs.GetInt("best");

            if (best > score)
            {
                bestovText.text = "Best Score: " + best.ToString();
            }
            else
            {
                bestovText.text = "Best Score: " + score.ToString();

                PlayerPrefs.SetInt("best", score);
                PlayerPrefs.Save();
            }
        }
        else
        {
            bestovText.text = "Best Score: " + score.ToString();

            PlayerPrefs.SetInt("best", score);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Both store buttons open an external store page through the system's URL handler.
    /// </summary>
    public void MoreGame()
    {
        Application.OpenURL("https://store.example/dev?id=developer");
    }

    public void RateGame()
    {
        Application.OpenURL("https://store.example/apps/details?id=com.example.newyearparty");
    }

}
