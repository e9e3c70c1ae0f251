/*
 * Runs a decoration minigame in which the player paints four board images. PaintBoard colors the
 * tapped item's parent, then checks whether boards 0 to 3 are blue, green, red and yellow in that
 * order. A match hides the stick and, half a second later, marks mission 2 and adds a time-based
 * score to GameManager. A hint arrow is removed after two seconds or when DestroyArrow is called,
 * and the shared timer runs until done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class decosc : MonoBehaviour
{
    GameObject clearText;
    GameObject closeBtn;
    GameObject stick;
    GameObject arrow;
    Animator closeAnim;
    bool done;

    List<Image> imageBs = new List<Image>();

    // Start is called before the first frame update
    void Start()
    {
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseDecoUI);
        // Boards are collected in hierarchy order, which fixes which image each checked color
        // belongs to.
        foreach (Transform t in transform.GetChild(0).GetChild(0).GetChild(0).transform)
        {
            imageBs.Add(t.GetComponent<Image>());
        }
        stick = transform.GetChild(0).GetChild(3).gameObject;
        arrow = transform.GetChild(0).GetChild(4).gameObject;
        Destroy(arrow,2f);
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

    public void DestroyArrow()
    {
        if(arrow)
        {
        Destroy(arrow);
        }
    }

    public void PaintBoard(GameObject obj, Color c)
    {
        sound.sd.PlayPopSd();
        // The color goes on the parent of the tapped object, so obj must be a child of a board
        // image.
        obj.transform.parent.GetComponent<Image>().color = c;
        CheckDonePaint();
    }

    void CheckDonePaint()
    {
        Color red = new Color32(255, 49, 49, 255);
        Color blue = new Color32(109, 188, 255, 255);
        Color green = new Color32(150, 255, 109, 255);
        Color yellow = new Color32(255, 203, 109, 255);
        // Unity's Color equality allows a tiny tolerance, so colors built from the same Color32
        // values compare equal.
        if (imageBs[0].color == blue && imageBs[1].color == green && imageBs[2].color == red && imageBs[3].color == yellow)
        {
            stick.SetActive(false);
            Invoke("DoneDeco", 0.5f);
        }
    }

    void DoneDeco()
    {    
        sound.sd.PlayClearSd();
        clearText.SetActive(true);
        done = true;
        GameManager.game.mission[2] = true;
        GameManager.game.SetMissionButtons();
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        GameManager.game.SetScore();
    }

    void CloseDecoUI()
    {
        sound.sd.PlayClick();
        GameManager.game.timems = 0;
        GameManager.game.play = false;
        GameManager.game.CheckWinGame();
        Destroy(gameObject);
    }
}
