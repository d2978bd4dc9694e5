using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// From full alpha this fades out in about a second, then hides.
/// </summary>
public class Danru : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Color a = gameObject.GetComponent<Image>().color;
        a.a -= Time.deltaTime;
        gameObject.GetComponent<Image>().color = a;
        if (a.a<0.01) {
            gameObject.SetActive(false);
        }
    }
}
