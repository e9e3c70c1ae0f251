/*
 * Runs the nail-painting panel, where each tap advances a nail's sprite one step through nails and
 * plays a short effect. Twenty steps finish the mission. Until then the panel adds frame time to
 * the shared timer, which sets the points awarded on completion. Closing resets that timer, clears
 * play and asks GameManager to check for a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class nailsc : MonoBehaviour
{
    public GameObject nailef;
    GameObject clearText, closeBtn, arrow;
    Animator closeAnim;
    bool done;
    /// <summary>
    /// Paint steps still needed; each nail can take two steps, from nails[0] to nails[1] and then
    /// to nails[2].
    /// </summary>
    int count = 20;

    public Sprite[] nails;

    void Start()
    {
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseNailUI);

        arrow = transform.GetChild(0).GetChild(4).gameObject;
        // The hint arrow is removed one second after the panel opens.
        Destroy(arrow, 1f);
    }

    void Update()
    {
        closeAnim.SetBool("done", done);

        if(!done)
        {
            GameManager.game.timems += Time.deltaTime;
        }
    }

    public void PaintNail(GameObject nail)
    {
        // A nail already showing nails[2] matches neither branch, so it neither changes nor
        // counts.
        if(nail.GetComponent<Image>().sprite == nails[0])
        {
            sound.sd.PlayPopSd();

            GameObject obj = Instantiate(nailef, nail.transform.parent.transform);
            obj.transform.localPosition = nail.transform.localPosition;

            Destroy(obj, 0.2f);

            nail.GetComponent<Image>().sprite = nails[1];

            count--;
        }
        else if(nail.GetComponent<Image>().sprite == nails[1])
        {
            sound.sd.PlayPopSd();

            GameObject obj = Instantiate(nailef, nail.transform.parent.transform);
            obj.transform.localPosition = nail.transform.localPosition;

            Destroy(obj, 0.2f);

            nail.GetComponent<Image>().sprite = nails[2];

            count--;
        }

        CheckDonePaint();
    }

    void CheckDonePaint()
    {
        // Runs again on taps after the goal is reached; DoneNails acts only the first time.
        if(count <= 0)
        {
            Invoke("DoneNails", 0.5f);
        }
    }

    void DoneNails()
    {
        // Blocks the repeated Invokes, so the mission is scored only once.
        if(done)
        {
            return;
        }

        sound.sd.PlayClearSd();

        done = true;

        clearText.SetActive(true);

        GameManager.game.mission[0] = true;

        GameManager.game.SetMissionButtons();

        // Points are dscore divided by the seconds spent, so faster runs score more; for example,
        // dscore 600 and timems 12 add 50.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);

        GameManager.game.SetScore();
    }

    void CloseNailUI()
    {
        sound.sd.PlayClick();

        GameManager.game.timems = 0f;

        GameManager.game.play = false;

        GameManager.game.CheckWinGame();

        Destroy(gameObject);
    }
}
