/*
 * Drives the main menu, where buttons toggle the start, achievements, settings and exit panels.
 * Starting plays the start sound and loads the game scene one second later. The achievements panel
 * reads PlayerPrefs keys written during play to mark earned entries. The settings panel gets a
 * price from the Purchaser for its label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class MenuSc : MonoBehaviour
{
    public GameObject achiveUI, startUI, exitUI, aboard, startBtn, achiveBtn, moreBtn, setUI;
    bool exit, sett;
    public TextMeshProUGUI adprice;

    public Purchaser purchase;

    void Update()
    {
        // Escape always toggles the exit dialog here, with no panel check.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ShowCloseExitUI();
        }
    }

    public void ShowCloseStartUI(bool start)
    {
        sound.sd.PlayClick();

        // The argument is inverted, so a button passing false opens the panel and hides the three
        // main buttons, and passing true closes it.
        start = !start;

        startUI.SetActive(start);

        startBtn.SetActive(!start);
        achiveBtn.SetActive(!start);
        moreBtn.SetActive(!start);
    }

    public void StartGame()
    {
        sound.sd.PlayStartSd();

        Invoke("PlayGame", 1f);
    }

    void PlayGame()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void ShowCloseAchiveUI(bool achive)
    {
        sound.sd.PlayClick();

        achive = !achive;

        achiveUI.SetActive(achive);

        startBtn.SetActive(!achive);
        achiveBtn.SetActive(!achive);
        moreBtn.SetActive(!achive);

        // Each stored key marks its row under child 1: child 2 of the row's first child is hidden
        // and the row's child 3 is tinted green. Only the key's presence is checked, not its
        // value.
        if(achive)
        {
            if(PlayerPrefs.HasKey("dance"))
            {
                achiveUI.transform.GetChild(1).GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(0).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }

            if(PlayerPrefs.HasKey("count"))
            {
                achiveUI.transform.GetChild(1).GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(1).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }

            if(PlayerPrefs.HasKey("complete"))
            {
                achiveUI.transform.GetChild(1).GetChild(2).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(2).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }

            if (PlayerPrefs.HasKey("cake"))
            {
                achiveUI.transform.GetChild(1).GetChild(3).GetChild(0).GetChild(2).gameObject.SetActive(false);
                achiveUI.transform.GetChild(1).GetChild(3).GetChild(3).GetComponent<Image>().color = new Color32(0, 255, 55, 255);
            }
        }
    }

    public void ShowSettingUI()
    {
        sound.sd.PlayClick();

        sett = !sett;

        setUI.SetActive(sett);

        if(sett)
        {
            // The label takes whatever purchase.price holds right after GetPrices returns.
            purchase.GetPrices();
            adprice.text = purchase.price;
        }
    }

    public void ShowCloseExitUI()
    {
        sound.sd.PlayClick();

        exit = !exit;

        exitUI.SetActive(exit);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
