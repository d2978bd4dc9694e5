/*
 * Unlocks the wealth and item mode buttons once the saved Money or Djs counters reach their
 * thresholds, and shows both counters as text. It also starts two purchases through an Android
 * Java helper class, which Start initializes first.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonc : MonoBehaviour {

	public GameObject Button02;
	public GameObject Button03;
	public GameObject Button02c;
	public GameObject Button03c;
	public GameObject WealthCounterText;
	public GameObject ItemCounterText;
	// Use this for initialization
	void Start () {
		AndroidJavaClass jc = new AndroidJavaClass ("cn.bmob.pay.UnityHelper");
		jc.CallStatic("init","YOUR_BMOB_APP_KEY");
		// GetInt with a default of 0 returns 0 both for a missing key and a stored 0, so this
		// writes 0 only in those cases and keeps existing nonzero totals.
		if (PlayerPrefs.GetInt ("Money", 0) == 0) {
			PlayerPrefs.SetInt ("Money", 0);
		}
		if (PlayerPrefs.GetInt ("Djs", 0) == 0) {
			PlayerPrefs.SetInt ("Djs", 0);
		}
	}

	// Update is called once per frame
	void Update () {
		// At 20000 money the locked Button02c is hidden and Button02 is shown. Below that
		// threshold only Button02 is hidden, and Djs works the same way at 200.
		if (PlayerPrefs.GetInt ("Money", 0) >= 20000) {
			Button02c.SetActive (false);
			Button02.SetActive (true);
		} else {
			Button02.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Djs", 0) >= 200) {
			Button03c.SetActive (false);
			Button03.SetActive (true);
		} else {
			Button03.SetActive (false);
		}
		WealthCounterText.GetComponent<Text> ().text = "当前累计获得 " + PlayerPrefs.GetInt ("Money") + " 个";
		ItemCounterText.GetComponent<Text> ().text = "当前累计接受 " + PlayerPrefs.GetInt ("Djs") + " 次";
	}
    public void Buy01()
    {
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManage>().startsound.Play ();
		GameObject.Find("unityObj").GetComponent<unityGameObj>().MoneyPackPurchased = true;
        AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
		jc.CallStatic ("pay", "解锁游戏隐藏模式一", "解锁隐藏模式一", "0.99", "0","unityObj");
    }
    public void Buy02()
    {
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManage>().startsound.Play ();
		GameObject.Find("unityObj").GetComponent<unityGameObj>().DjsPackPurchased = true;
        AndroidJavaClass jc = new AndroidJavaClass("cn.bmob.pay.UnityHelper");
        jc.CallStatic("pay", "解锁游戏隐藏模式二", "解锁隐藏模式二", "0.99", "0","unityObj");
    }
}
