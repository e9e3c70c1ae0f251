using UnityEngine;

/// <summary>
/// The boss walks from his start on the right to the girl's desk and back, after a few random
/// seconds each time. Reaching the desk while a task panel is open catches her.
/// </summary>
public class bossAni : MonoBehaviour
{
    public float speed, deskX;
    float startX, wait;
    bool back, caught;

    void Start()
    {
        startX = transform.position.x;
        wait = Random.Range(3f, 6f);
    }

    void Update()
    {
        // He moves only while the round clock runs, so pause, a catch, a time out and a win stop him.
        if (!GameManager.game.timetick || caught)
        {
            return;
        }

        if (wait > 0)
        {
            wait -= Time.deltaTime;
            return;
        }

        Vector3 pos = transform.position;

        if (!back)
        {
            pos.x -= speed * Time.deltaTime;

            if (pos.x <= deskX)
            {
                pos.x = deskX;

                if (GameManager.game.play)
                {
                    caught = true;
                    GameManager.game.CloseAllUI();
                }
                else
                {
                    back = true;
                }
            }
        }
        else
        {
            pos.x += speed * Time.deltaTime;

            if (pos.x >= startX)
            {
                pos.x = startX;
                back = false;
                wait = Random.Range(3f, 6f);
            }
        }

        transform.position = pos;
    }
}
