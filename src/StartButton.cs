/*
 * Runs the menu. Start hides the gameplay objects and disables GameManage, and Update rebuilds the
 * mode labels from saved scores and unlock counters. The Select methods, meant for buttons, only
 * play a sound and set a flag. Each flag then makes Update shrink its button a little per frame.
 * When the button is nearly flat, the menu is hidden and the gameplay objects are shown with
 * settings for that mode, or for the start button the scene named game is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This hide list is mirrored by the show lists in the three mode branches of Update, so
		// adding a gameplay object means editing all four places.
		CastleObject. SetActive (false);
		Musicmanage.SetActive (false);
		Enemymanage.SetActive (false);
		HealthBar.SetActive (false);
		money.SetActive (false);
		ItemTimerObject.SetActive (false);
		SkillSlot1.SetActive (false);
		SkillSlot2.SetActive (false);
		SkillSlot3.SetActive (false);
		ScoreText.SetActive (false);
		Text.SetActive (false);
		ItemTimerText.SetActive (false);
		FbText.SetActive (false);
		TipText.SetActive (false);
		// Only the component is disabled, so the Select methods can still play its startsound and
		// the mode branches can still stop startm.
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().enabled = false; 
	}

	public GameObject Button01;
	public GameObject Button02;
	public GameObject Button03;
	public GameObject Button04;
	public GameObject QuestionB;
	public GameObject ModePanel;
	public GameObject CastleObject;
	public GameObject Musicmanage;
	public GameObject Enemymanage;
	public GameObject HealthBar;
	public GameObject money;
	public GameObject ItemTimerObject;
	public GameObject SkillSlot1;
	public GameObject SkillSlot2;
	public GameObject SkillSlot3;
	public GameObject ScoreText;
	public GameObject Text;
	public GameObject ItemTimerText;
	public GameObject FbText;
	public GameObject BackButton;
	public GameObject GDanru;
	/// <summary>
	/// Set by the Select methods; nothing in this class clears them.
	/// </summary>
	private bool isNormalModeSelected;
	private bool isWealthModeSelected;
	private bool isItemModeSelected;
	private bool isStartGameSelected;
	public GameObject NormalModeLabel;
	public GameObject WealthModeLabel;
	public GameObject ItemModeLabel;
	public GameObject Button02c;
	public GameObject Button03c;
	public GameObject TipText;
	// Update is called once per frame
	void Update () {
		// Labels are rebuilt every frame from PlayerPrefs. The wealth and item labels show a best
		// score only once Money reaches 20000 or Djs reaches 200, the same thresholds buttonc uses
		// to show their buttons.
		NormalModeLabel.GetComponent<Text> ().text = "普通模式  " + PlayerPrefs.GetInt("Bestscore01")+" 分";
		if (PlayerPrefs.GetInt("Money") >= 20000) {
			WealthModeLabel.GetComponent<Text> ().text = "万贯家产  " + PlayerPrefs.GetInt("Bestscore02")+" 分";
		} else {
			WealthModeLabel.GetComponent<Text> ().text = "此模式待解锁";
		}
		if (PlayerPrefs.GetInt("Djs") >= 200) {
			ItemModeLabel.GetComponent<Text> ().text = "疯狂道具  " + PlayerPrefs.GetInt("Bestscore03")+" 分";
		} else {
			ItemModeLabel.GetComponent<Text> ().text = "此模式待解锁";
		}
		// Unity reports the Android back key as Escape, so back quits from the menu.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
		if ( isNormalModeSelected ) {
			// The shrink counts frames, not time. A button at scale 1 loses 0.05 of y per frame
			// and drops below 0.01 after about 20 frames, while alpha gains 0.03 per frame.
			if ( Button01.transform.localScale.y > 0.01f ) {
				Button01.transform.localScale -= new Vector3 ( 0.1f , 0.05f , 0 );
				Color old = Button01 . GetComponent<Image> () . color;
				old . a += 0.03f;
				Button01.GetComponent<Image> () . color = old;
			} else if ( Button01.transform.localScale.y < 0.01f ) {
				BackButton.SetActive (false);
				Button01.SetActive (false);
				Button02.SetActive (false);
				Button03.SetActive (false);
				Button04.SetActive (false);
				Button02c.SetActive (false);
				Button03c.SetActive (false);
				QuestionB.SetActive (false);
				ModePanel.SetActive (false);
				CastleObject. SetActive (true);
				Musicmanage.SetActive (true);
				Enemymanage.SetActive (true);
				HealthBar.SetActive (true);
				money.SetActive (true);
				ItemTimerObject.SetActive (true);
				ItemTimerText.SetActive (true);
				SkillSlot1.SetActive (true);
				SkillSlot2.SetActive (true);
				SkillSlot3.SetActive (true);
				ScoreText.SetActive (true);
				Text.SetActive (true);
				FbText.SetActive (true);
				TipText.SetActive (true);
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().enabled = true; 
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().Best = 1;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startm.Stop();
				GDanru.SetActive (true);
			}
		}
		if ( isWealthModeSelected ) {
			if ( Button02.transform.localScale.y > 0.01f ) {
				Button02.transform.localScale -= new Vector3 ( 0.1f , 0.05f , 0 );
				Color old = Button02 . GetComponent<Image> () . color;
				old . a += 0.03f;
				Button02.GetComponent<Image> () . color = old;
			} else if ( Button02.transform.localScale.y < 0.01f ) {
				BackButton.SetActive (false);
				Button01.SetActive (false);
				Button02.SetActive (false);
				Button03.SetActive (false);
				Button04.SetActive (false);
				Button02c.SetActive (false);
				Button03c.SetActive (false);
				QuestionB.SetActive (false);
				ModePanel.SetActive (false);
				CastleObject. SetActive (true);
				Musicmanage.SetActive (true);
				Enemymanage.SetActive (true);
				HealthBar.SetActive (true);
				money.SetActive (true);
				ItemTimerObject.SetActive (true);
				ItemTimerText.SetActive (true);
				SkillSlot1.SetActive (true);
				SkillSlot2.SetActive (true);
				SkillSlot3.SetActive (true);
				ScoreText.SetActive (true);
				Text.SetActive (true);
				FbText.SetActive (true);
				TipText.SetActive (true);
				// Wealth mode disables RepeatPressEventTrigger on all three skill slots. The
				// normal branch leaves them as they are.
				SkillSlot1.GetComponent<RepeatPressEventTrigger> ().enabled = false;
				SkillSlot2.GetComponent<RepeatPressEventTrigger> ().enabled = false;
				SkillSlot3.GetComponent<RepeatPressEventTrigger> ().enabled = false;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().enabled = true;
				// FindGameObjectWithTag ignores inactive objects, so if the money-tagged object is
				// among those activated above, this lookup must stay after them. Wealth mode
				// starts it at 10000.
				GameObject.FindGameObjectWithTag ("money").GetComponent<money> ().Money = 10000;
				// FindChild looks for a direct child with that exact name; both named children get
				// Timer and timr set to 5.
				Enemymanage.transform.FindChild ("Enemymanage01").GetComponent<Enemymanage> ().Timer = 5;
				Enemymanage.transform.FindChild ("Enemymanage01").GetComponent<Enemymanage> ().timr = 5;
				Enemymanage.transform.FindChild ("Enemymanage02").GetComponent<Enemymanage> ().Timer = 5;
				Enemymanage.transform.FindChild ("Enemymanage02").GetComponent<Enemymanage> ().timr = 5;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().Best = 2;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startm.Stop();
				GDanru.SetActive (true);
			}
		}
		if ( isItemModeSelected ) {
			if ( Button03.transform.localScale.y > 0.01f ) {
				Button03.transform.localScale -= new Vector3 ( 0.1f , 0.05f , 0 );
				Color old = Button03 . GetComponent<Image> () . color;
				old . a += 0.03f;
				Button03.GetComponent<Image> () . color = old;
			} else if ( Button03.transform.localScale.y < 0.01f ) {
				BackButton.SetActive (false);
				Button01.SetActive (false);
				Button02.SetActive (false);
				Button03.SetActive (false);
				Button04.SetActive (false);
				Button02c.SetActive (false);
				Button03c.SetActive (false);
				QuestionB.SetActive (false);
				ModePanel.SetActive (false);
				CastleObject. SetActive (true);
				Musicmanage.SetActive (true);
				Enemymanage.SetActive (true);
				HealthBar.SetActive (true);
				money.SetActive (true);
				ItemTimerObject.SetActive (true);
				ItemTimerText.SetActive (true);
				SkillSlot1.SetActive (true);
				SkillSlot2.SetActive (true);
				SkillSlot3.SetActive (true);
				ScoreText.SetActive (true);
				Text.SetActive (true);
				FbText.SetActive (true);
				TipText.SetActive (true);
				SkillSlot1.GetComponent<RepeatPressEventTrigger> ().enabled = false;
				SkillSlot2.GetComponent<RepeatPressEventTrigger> ().enabled = false;
				SkillSlot3.GetComponent<RepeatPressEventTrigger> ().enabled = false;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().enabled = true;
				// Item mode sets both the ItemSpawner countdown and its reset value to 25 instead
				// of the field default of 60. It makes the same skill-slot and Enemymanage changes
				// as wealth mode but leaves money untouched.
				ItemTimerObject.GetComponent<ItemSpawner> ().Timer = 25;
				ItemTimerObject.GetComponent<ItemSpawner> ().timer = 25;
				Enemymanage.transform.FindChild ("Enemymanage01").GetComponent<Enemymanage> ().Timer = 5;
				Enemymanage.transform.FindChild ("Enemymanage01").GetComponent<Enemymanage> ().timr = 5;
				Enemymanage.transform.FindChild ("Enemymanage02").GetComponent<Enemymanage> ().Timer = 5;
				Enemymanage.transform.FindChild ("Enemymanage02").GetComponent<Enemymanage> ().timr = 5;				
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().Best = 3;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameManage>().startm.Stop();
				GDanru.SetActive (true);
			}
		}
		if ( isStartGameSelected ) {
			if ( Button04.transform.localScale.y > 0.01f ) {
				Button04.transform.localScale -= new Vector3 ( 0.1f , 0.05f , 0 );
				Color old = Button04 . GetComponent<Image> () . color;
				old . a += 0.03f;
				Button04.GetComponent<Image> () . color = old;
			} else if ( Button04.transform.localScale.y < 0.01f ) {
				// LoadLevel loads by scene name, so a scene named game must be in the build.
				Application.LoadLevel ("game");
			}
		}
	}
	/// <summary>
	/// The button transition runs over the next frames in Update, driven by this flag.
	/// </summary>
	public void SelectNormalMode(){
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManage>().startsound.Play ();
		isNormalModeSelected = true;
	}
	public void SelectWealthMode(){
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManage>().startsound.Play ();
		isWealthModeSelected = true;
	}
	public void SelectItemMode(){
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManage>().startsound.Play ();
		isItemModeSelected = true;
	}
	public void SelectStartGame(){
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameManage>().startsound.Play ();
		isStartGameSelected = true;
	}
}
