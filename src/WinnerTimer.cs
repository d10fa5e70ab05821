/*
 * Counts down five seconds before declaring a winner while status is true, showing one digit
 * sprite per second that grows from scale 0 to 1. A "covid" winner needs immunity to stay at 0 and
 * a "civic" winner needs it to stay at 100; any other value resets and hides the timer. After the
 * last second it shows the winner sprite, hides People, fades in the background and texts, and
 * loads the Menu scene when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinnerTimer : MonoBehaviour
{
    public bool status;
    public float timeRemaining, time;
    public Image selfSpr,bgSpr;
    public Text textTimer, textESC;

    public Sprite spr05, spr04, spr03, spr02, spr01, sprCivic, sprCovid;
    public string winner;
    public Controller controller;
    public GameObject people;

    // Start is called before the first frame update
    void Start()
    {
        // The timer starts hidden and only counts while status is true.
        this.gameObject.SetActive(false);
        controller = GameObject.Find("Controller").GetComponent<Controller>();
    }

    /// <summary>
    /// Restores the five-second starting state and hides the timer.
    /// </summary>
    void ResetTimer()
    {
        status = false;
        this.gameObject.SetActive(status);
        timeRemaining = 5f;
        time = 0f;
        selfSpr.sprite = spr05;
        transform.localScale = new Vector3(0,0,0);
        selfSpr.SetNativeSize();
    }

    // Update is called once per frame
    void Update()
    {
        if (status)
        {
            if (controller.immunity > 0 && winner == "covid")
            {
                ResetTimer();
            }
            if (controller.immunity < 100 && winner == "civic")
            {
                ResetTimer();
            }
            // time runs from 0 to 1 within each second and drives both the scaling and the fades.
            if (time < 1)
            {
                // True only on the first frame after the count reaches 0, because time was reset
                // to 0 there, so the session time text is set once.
                if (time == 0 && timeRemaining == 0)
                {
                    textTimer.text = "Время игровой сессии: " + controller.textTimer.text + "\n(" + controller.time + ")";
                }
                
                time += Time.deltaTime;

                if (timeRemaining >= 0)
                {
                    if (timeRemaining > 0)
                    {
                        transform.localScale = new Vector3(time, time, 1);
                    }
                    else
                    {
                        // With the count at 0, the background and texts fade in while the winner
                        // sprite grows to 1.5 times its size.
                        bgSpr.color = new Color(1,1,1,time);
                        textTimer.color = new Color(1,1,0,time);
                        textESC.color = new Color(0.6f,0.7f,0.8f,time);
                        transform.localScale = new Vector3(time * 1.5f, time * 1.5f, 1);
                    }
                }

            }
            else
            {
                // Each time time passes 1, one second is taken off and the next digit starts from
                // scale 0.
                if (timeRemaining > 0)
                {
                    if (controller.immunity > 0 && winner == "covid")
                    {
                        ResetTimer();
                    }
                    if (controller.immunity < 100 && winner == "civic")
                    {
                        ResetTimer();
                    }
                    timeRemaining--;
                    time = 0;
                    
                    transform.localScale = new Vector3(0,0,1);
                }

                // For example, after three seconds timeRemaining is 2 and spr02 shows. At 0 the
                // default branch runs every frame from then on, which keeps polling Escape.
                switch ((int)timeRemaining)
                {
                    case 5:
                        selfSpr.sprite = spr05;
                        break;
                    case 4:
                        selfSpr.sprite = spr04;
                        break;
                    case 3:
                        selfSpr.sprite = spr03;
                        break;
                    case 2:
                        selfSpr.sprite = spr02;
                        break;
                    case 1:
                        selfSpr.sprite = spr01;
                        break;

                    default:
                        if (winner == "civic") selfSpr.sprite = sprCivic;
                        else selfSpr.sprite = sprCovid;

                        people.GetComponent<CircleCollider2D>().enabled = false;
                        people.SetActive(false);
                        people.transform.position = new Vector2(999999,999999);

                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            SceneManager.LoadScene("Menu");
                            if (GameObject.Find("MusicPlayer(Clone)"))
                            {
                                Destroy(GameObject.Find("MusicPlayer(Clone)"));
                            }
                        }

                        break;
                }
                selfSpr.SetNativeSize();
            }
        }
    }
}
