using UnityEngine;
using TMPro;

/// <summary>
/// The round clock, on its text. It starts the round and counts gametime down while timetick is
/// true; at zero the round ends on time.
/// </summary>
public class timer : MonoBehaviour
{
    TextMeshProUGUI timeText;

    void Start()
    {
        timeText = GetComponent<TextMeshProUGUI>();
        GameManager.game.timetick = true;
    }

    void Update()
    {
        // Stops at zero, so the time out closes the round once even if timetick comes back.
        if (GameManager.game.timetick && GameManager.game.gametime > 0)
        {
            GameManager.game.gametime -= Time.deltaTime;

            if (GameManager.game.gametime <= 0)
            {
                GameManager.game.gametime = 0;
                GameManager.game.over = true;
                GameManager.game.CloseAllUI();
            }

            timeText.text = ((int)GameManager.game.gametime).ToString();
        }
    }
}
