/*
 * Runs the game-over sequence once no object tagged XQ remains: it destroys the object named
 * Enemymanage, removes enemies, hides GameOverPanel, GameOverText and FbText and, about a second
 * later, reveals the best score, slides the play buttons away and brings in the replay, home and G
 * buttons. Best selects which PlayerPrefs key holds the record that Score is compared against. The
 * startsound field is also played by Button's callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManage : MonoBehaviour {
    public GameObject ReplayButton;
    public GameObject HomeButton;
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public GameObject stext;
    public GameObject GameOverPanel;
    public GameObject GameOverText;
    public GameObject BScore;
    public GameObject NewBest;
    public GameObject FbText;
    public GameObject GButton;

    /// <summary>
    /// Public so the Button callbacks can play it as their click sound.
    /// </summary>
    public AudioSource startsound;
    public AudioSource startm;

    public int Score;
    public int Best = 1;

    /// <summary>
    /// Stays false until showAg runs and is not reset here, so the reveal branch runs every frame
    /// after that.
    /// </summary>
    private bool isScoreRevealed;
    private bool isr;

    private float slideTime = 1.4f;

    // Use this for initialization
    void Start()
    {
        // These stay hidden until the end-of-game slide turns them on.
        ReplayButton.SetActive(false);
        HomeButton.SetActive(false);
        GButton.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("XQ") == null) {
            // Only one Enemy-tagged object is found per call, so enemies are removed one per frame
            // while this branch runs.
            Destroy(GameObject.FindGameObjectWithTag("Enemy"));

            Destroy(GameObject.Find("Enemymanage"));

            GameOverPanel.SetActive(false);
            GameOverText.SetActive(false);
            FbText.SetActive(false);

            // Re-queued each frame; isScoreRevealed becomes true one second after the first call.
            Invoke("showAg", 1);
            if (isScoreRevealed == true) {
                // Best picks the save slot: 1 uses Bestscore01, 2 uses Bestscore02 and any other
                // value uses Bestscore03; the three branches are otherwise the same.
                if (Best == 1) {
                    BScore.SetActive(true);

                    Color a = BScore.GetComponent<Text>().color;
                    // Alpha rises by deltaTime per frame, so from 0 the score text becomes opaque
                    // in about one second, while NewBest takes about 1.5 s.
                    a.a += Time.deltaTime;
                    BScore.GetComponent<Text>().color = a;
                    BScore.transform.FindChild("Text").GetComponent<Text>().color = a;

                    Color c = NewBest.GetComponent<Image>().color;
                    c.a += Time.deltaTime / 1.5f;
                    NewBest.GetComponent<Image>().color = c;



                    int Bests = PlayerPrefs.GetInt("Bestscore01", 0);
                    // Only a strictly higher score is saved: with 40 stored, a Score of 55 saves
                    // and shows 55 and activates NewBest, while a Score of 40 just shows 40. On
                    // later frames the saved value equals Score, so the else branch shows the same
                    // number.
                    if (Score > Bests) {
                        PlayerPrefs.SetInt("Bestscore01", Score);
                        BScore.transform.FindChild("Text").GetComponent<Text>().text = Score + string.Empty;

                        NewBest.SetActive(true);
                    }else {
                        BScore.transform.FindChild("Text").GetComponent<Text>().text = Bests + string.Empty;
                    }
                }else if(Best == 2) {
                    BScore.SetActive(true);

                    Color a = BScore.GetComponent<Text>().color;
                    a.a += Time.deltaTime;
                    BScore.GetComponent<Text>().color = a;
                    BScore.transform.FindChild("Text").GetComponent<Text>().color = a;

                    Color c = NewBest.GetComponent<Image>().color;
                    c.a += Time.deltaTime / 1.5f;
                    NewBest.GetComponent<Image>().color = c;


                    int Bests = PlayerPrefs.GetInt("Bestscore02", 0);
                    if (Score > Bests) {
                        PlayerPrefs.SetInt("Bestscore02", Score);
                        BScore.transform.FindChild("Text").GetComponent<Text>().text = Score + string.Empty;

                        NewBest.SetActive(true);
                    } else {
                        BScore.transform.FindChild("Text").GetComponent<Text>().text = Bests + string.Empty;
                    }
                } else {
                    BScore.SetActive(true);

                    Color a = BScore.GetComponent<Text>().color;
                    a.a += Time.deltaTime;
                    BScore.GetComponent<Text>().color = a;
                    BScore.transform.FindChild("Text").GetComponent<Text>().color = a;

                    Color c = NewBest.GetComponent<Image>().color;
                    c.a += Time.deltaTime / 1.5f;
                    NewBest.GetComponent<Image>().color = c;


                    int Bests = PlayerPrefs.GetInt("Bestscore03", 0);
                    if (Score > Bests) {
                        PlayerPrefs.SetInt("Bestscore03", Score);
                        BScore.transform.FindChild("Text").GetComponent<Text>().text = Score + string.Empty;

                        NewBest.SetActive(true);
                    } else {
                        BScore.transform.FindChild("Text").GetComponent<Text>().text = Bests + string.Empty;
                    }
                }

                // Raising all four channels fades stext in while brightening it toward white.
                Color b = stext.GetComponent<Text>().color;
                b.a += Time.deltaTime;
                b.b += Time.deltaTime;
                b.g += Time.deltaTime;
                b.r += Time.deltaTime;
                stext.GetComponent<Text>().color = b;

                // slideTime counts down from 1.4 at 2 per second, so the slide lasts about 0.7 s while
                // buttons rise 600 units per second.
                if (slideTime > 0) {
                    stext.transform.position -= new Vector3(0, Time.deltaTime * 2);
                    button1.transform.position += new Vector3(0, Time.deltaTime * 600);
                    // During the slide each play button also turns 2.143 degrees about y per
                    // frame.
                    button1.transform.Rotate(Vector3.up * 2.143f);
                    button2.transform.position += new Vector3(0, Time.deltaTime * 600);
                    button2.transform.Rotate(Vector3.up * 2.143f);
                    button3.transform.position += new Vector3(0, Time.deltaTime * 600);
                    button3.transform.Rotate(Vector3.up * 2.143f);
                    ReplayButton.transform.position += new Vector3(0, Time.deltaTime * 600);
                    HomeButton.transform.position += new Vector3(0, Time.deltaTime * 600);
                    GButton.transform.position += new Vector3(0, Time.deltaTime * 600);

                    slideTime -= Time.deltaTime * 2;
                }else if(slideTime <= 0) {
                    // After the slide the play buttons are hidden and the end buttons shown, and
                    // the end buttons keep rotating while the y component of ReplayButton's
                    // rotation quaternion is negative.
                    button1.SetActive(false);
                    button2.SetActive(false);
                    button3.SetActive(false);
                    ReplayButton.SetActive(true);
                    HomeButton.SetActive(true);
                    GButton.SetActive(true);
                    if (ReplayButton.transform.rotation.y < 0) {
                        ReplayButton.transform.Rotate(Vector3.up * 2.143f);
                        HomeButton.transform.Rotate(Vector3.up * 2.143f);
                        GButton.transform.Rotate(Vector3.up * 2.143f);
                    }
                    // Scale grows by 0.01 per frame until x reaches 1.1, for example ten frames
                    // starting from 1.0.
                    if (ReplayButton.transform.localScale.x < 1.1) {
                        ReplayButton.transform.localScale += new Vector3(0.01f, 0.01f);
                        HomeButton.transform.localScale += new Vector3(0.01f, 0.01f);
                        GButton.transform.localScale += new Vector3(0.01f, 0.01f);
                    }

                }
            }
        }
    }
    /// <summary>
    /// Called by the Invoke in Update; it only enables the reveal branch.
    /// </summary>
    public void showAg() {
        isScoreRevealed = true;
    }
}
