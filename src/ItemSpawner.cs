/*
 * Counts Timer down each frame. When it runs out, it spawns ItemPrefab here, adds one to the saved
 * Djs count and restarts from timer. Ttext shows the remaining seconds truncated to an integer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSpawner : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	public float Timer = 60f;
	public float timer = 60f;
	public GameObject Ttext;
	public GameObject ItemPrefab;
	// Update is called once per frame
	void Update () {
		if (Timer > 0) {
			Timer -= Time.deltaTime;
		} else {
			Instantiate (ItemPrefab,transform.position,Quaternion.identity);
			PlayerPrefs.SetInt ("Djs", PlayerPrefs.GetInt ("Djs") + 1);
			Timer = timer;
		}
		Ttext.GetComponent<Text> ().text = (int)Timer+"s";
	}
}
