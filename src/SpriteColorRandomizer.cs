using UnityEngine;
using System.Collections.Generic;

public class SpriteColorRandomizer : MonoBehaviour {

    public List<Color> colors  = new List<Color>();

    // Use this for initialization
    void Start () {
        // Int Random.Range excludes Count, so every list entry can be chosen.
        this.gameObject.GetComponent<SpriteRenderer>().color = this.colors[Random.Range(0, this.colors.Count)];
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
