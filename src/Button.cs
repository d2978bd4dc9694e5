/*
 * Drives the menu and in-game buttons: public callbacks set flags, and Update advances the
 * matching animation one step each frame until it finishes. The info and question panels grow or
 * shrink vertically by 0.15 per frame, the replay and quit buttons shrink until they load the game
 * scene or quit, and the three click callbacks call shouwei.Fire on children of xq. The fade and
 * panel callbacks also play the startsound of the GameManage on the main camera, and WatchAd shows
 * an ad once Unity Ads reports it is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Button : MonoBehaviour {
    public GameObject agbutton;
    public GameObject bkbutton;
    public GameObject Gbutton;
    public GameObject QuestionB;
    public GameObject KQuestionB;
    public GameObject Question;
    public GameObject InfoButton;
    public GameObject InfoCloseButton;
    public GameObject InfoPanel;

    private bool isReplayFading;
    private bool isQuitFading;
    private bool isQuestionOpening;
    private bool isQuestionClosing;
    private bool isInfoOpening;
    private bool isInfoClosing;

    /// <summary>
    /// Captured in Start from the Question image before question() recolors it; both close
    /// callbacks restore their panel to this colour.
    /// </summary>
    private Color questionColor;
    
    void Awake() {
        // Initializes Unity Ads in Awake with test mode off, so it happens before this component's
        // Start.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }

    // Use this for initialization
    void Start () {
        questionColor = Question.GetComponent<Image>().color;
    }

    // Update is called once per frame
    void Update () {
        if (isInfoOpening) {
            if (InfoPanel.transform.localScale.y < 1) {
                // Starting from a scale of 0, the panel reaches 1.05 after seven frames, which
                // ends the opening.
                InfoPanel.transform.localScale += new Vector3(0, 0.15f);
            }else if(InfoPanel.transform.localScale.y >= 1) {
                isInfoOpening = false;
            }
        }

        if (isInfoClosing) {
            if (InfoPanel.transform.localScale.y > 0.01f) {
                InfoPanel.transform.localScale -= new Vector3(0, 0.15f);
            }else if(InfoPanel.transform.localScale.y < 0.01f) {
                InfoPanel.SetActive(false);
                InfoCloseButton.SetActive(false);
                InfoButton.SetActive(true);
                isInfoClosing = false;
            }
        }

        if (isQuestionOpening) {
            if (Question.transform.localScale.y < 1) {
                Question.transform.localScale += new Vector3(0, 0.15f);
            } else if (Question.transform.localScale.y >= 1) {
                isQuestionOpening = false;
            }
        }

        if (isQuestionClosing) {
            if (Question.transform.localScale.y > 0.01f) {
                Question.transform.localScale -= new Vector3(0, 0.15f);
            } else if (Question.transform.localScale.y < 0.01f) {
                Question.SetActive(false);
                KQuestionB.SetActive(false);
                QuestionB.SetActive(true);
                isQuestionClosing = false;
            }
        }


        if (isReplayFading) {
            if(agbutton.transform.localScale.y > 0.01f) {
                // Each frame shrinks the button and raises its alpha by 0.03; from a y scale of 1,
                // seventeen steps take it below 0.01 and the following frame loads the game scene.
                agbutton.transform.localScale -= new Vector3(0.09f,0.06f, 0);
                Color a = agbutton.GetComponent<Image>().color;
                a.a += 0.03f;
                agbutton.GetComponent<Image>().color = a;
            }else if(agbutton.transform.localScale.y < 0.01f) {
                Application.LoadLevel("game");
            }
        }
        if (isQuitFading) {
            if (bkbutton.transform.localScale.y > 0.01f) {
                bkbutton.transform.localScale -= new Vector3(0.09f, 0.06f, 0);
                Color a = bkbutton.GetComponent<Image>().color;
                a.a += 0.03f;
                bkbutton.GetComponent<Image>().color = a;
            } else if (bkbutton.transform.localScale.y < 0.01f) {
                Application.Quit();
            }
        }
    }

    public void Click01() {
        // Each click button fires the shouwei on child s1, s2 or s3 of the object named xq,
        // passing index 0, 1 or 2.
        GameObject.Find("xq").transform.Find("s1").GetComponent<shouwei>().Fire(0);
    }
    public void Click02() {
        GameObject.Find("xq").transform.Find("s2").GetComponent<shouwei>().Fire(1);
    }
    public void Click03() {
        GameObject.Find("xq").transform.Find("s3").GetComponent<shouwei>().Fire(2);
    }

    public void StartFade() {
        isReplayFading = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startsound.Play();
    }

    public void QuitFade() {
        isQuitFading = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startsound.Play();
    }

    public void question() {
        isQuestionOpening = true;
        Question.SetActive(true);
        QuestionB.SetActive(false);
        KQuestionB.SetActive(true);
        // While open the panel takes the background's colour; Kquestion restores questionColor.
        Question.GetComponent<Image>().color = GameObject.Find("BG").GetComponent<SpriteRenderer>().color;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startsound.Play();
    }

    public void Kquestion() {
        isQuestionClosing = true;
        Question.GetComponent<Image>().color = questionColor;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startsound.Play();
    }



    public void ShowInfo() {
        isInfoOpening = true;
        InfoPanel.SetActive(true);
        InfoButton.SetActive(false);
        InfoCloseButton.SetActive(true);
        InfoPanel.GetComponent<Image>().color = GameObject.Find("BG").GetComponent<SpriteRenderer>().color;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startsound.Play();
    }

    public void CloseInfo() {
        isInfoClosing = true;
        InfoPanel.GetComponent<Image>().color = questionColor;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startsound.Play();
    }

    public void WatchAd() {
        StartCoroutine(ShowAdWhenReady());
    }
    /// <summary>
    /// Polls readiness once per frame by yielding null, then shows the default ad.
    /// </summary>
    IEnumerator ShowAdWhenReady() {
        while (!Advertisement.IsReady()) {
            yield return null;
        }

        Advertisement.Show();
    }
}
