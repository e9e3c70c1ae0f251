/*
 * Runs a mission panel in which FireUp receives an object and acts only when that object's first
 * child sprite matches the sprite shown in the countR display. Each match plays an explosion on
 * the object, destroys it, lowers a countdown from ten and shows the next count image. When the
 * count runs out, DoneFireUp stops the shared GameManager timer and adds a score that shrinks as
 * time grows. Closing resets the timer and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class firesc : MonoBehaviour
{
    public GameObject fireef;
    GameObject clearText, closeBtn, achive, countR;
    Animator closeAnim;
    public Sprite[] countImgs;
    bool done;
    /// <summary>
    /// After each decrement, countImgs[count] is read with count from 9 down to 0, so the array
    /// needs at least ten sprites.
    /// </summary>
    int count = 10;

    // 초기 설정
    void Start()
    {
        clearText = transform.GetChild(2).gameObject;
        closeBtn = transform.GetChild(3).gameObject;
        closeAnim = closeBtn.GetComponent<Animator>();
        closeBtn.GetComponent<Button>().onClick.AddListener(CloseFireUI);
        achive = transform.GetChild(4).gameObject;
        countR = transform.GetChild(0).GetChild(0).GetChild(1).gameObject;
    }

    // 종료 버튼 애니매이션, 타이머
    void Update()
    {
        closeAnim.SetBool("done", done);

        if(done == false)
        {
            // timems grows only until done is set, and it is the divisor in the score added in
            // DoneFireUp.
            GameManager.game.timems += Time.deltaTime;
        }
    }

    // 폭발
    public void FireUp(GameObject obj)
    {
        if (obj.transform.GetChild(0).GetComponent<Image>().sprite == countR.transform.GetChild(0).GetComponent<Image>().sprite)
        {
            sound.sd.PlayFireSd();
            GameObject fire = Instantiate(fireef, obj.transform.parent.transform);
            fire.transform.GetChild(0).GetComponent<Image>().sprite = obj.GetComponent<Image>().sprite;
            fire.transform.position = obj.transform.position;
            Destroy(fire, 2f);
            Destroy(obj);
            Invoke("PlayExplosion", 0.5f);

            if(count > 0)
            {
                count--;
                countR.SetActive(false);
                CountNumber();
            }
        }
        // This check sits outside the match test, so every call after the tenth match schedules
        // DoneFireUp again.
        if(count <= 0)
        {
            countR.SetActive(false);
            Invoke("DoneFireUp", 0.5f);
        }
    }

    // 폭발 사운드
    void PlayExplosion()
    {
        sound.sd.PlayExpSd();
    }

    // 카운트 넘버
    void CountNumber()
    {
        countR.transform.GetChild(0).GetComponent<Image>().sprite = countImgs[count];
        countR.SetActive(true);
    }

    // 미션 종료
    void DoneFireUp()
    {
        // Taps after the tenth hit schedule this again; only the first run counts.
        if(done)
        {
            return;
        }
        sound.sd.PlayClearSd();  
        clearText.SetActive(true);

        done = true;
        GameManager.game.mission[5] = true;
        GameManager.game.SetMissionButtons();
        // For example, with dscore 1000 and timems 8, the score gains 125; the cast truncates any
        // fraction.
        GameManager.game.score += (int)(GameManager.game.dscore / GameManager.game.timems);
        GameManager.game.SetScore();
        Invoke("CheckAchivement", 0.5f);
    }

    // 업적
    void CheckAchivement()
    {
        // The achievement needs the mission finished within ten seconds of timer time.
        if(GameManager.game.timems <= 10)
        {
            sound.sd.PlayAchiveSd();
            achive.SetActive(true);
            PlayerPrefs.SetInt("count", 1);
            PlayerPrefs.Save();
        }
    }

    // [종료 버튼] 창 닫기
    void CloseFireUI()
    {    
        sound.sd.PlayClick();     
        GameManager.game.timems = 0f;
        GameManager.game.play = false;
        GameManager.game.CheckWinGame();
        Destroy(gameObject);
    }
}
