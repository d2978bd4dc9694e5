using UnityEngine;

public class dEnemy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	public bool isDamaging;
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// While isDamaging is set, each overlapping enemy takes 100 damage on every physics step.
	/// </summary>
	void OnTriggerStay2D(Collider2D col){
		if (isDamaging && col.tag == "Enemy") {
			col.GetComponent<enemy> ().TakeDamage (100);
		}
	}
}
