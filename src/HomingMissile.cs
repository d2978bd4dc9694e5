/*
 * Flies toward the object tagged XQ and turns each frame to face it. On contact it deals 30 damage
 * to the target's Planet component. Clicking it instead plays a sound, adds one point and spawns
 * sparkles, and it vanishes when no XQ object exists.
 */
using UnityEngine;

public class HomingMissile : MonoBehaviour {


	private float angle;
	public GameObject hSparkles;
	public float speed = 1.2f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (GameObject.FindGameObjectWithTag ("XQ") == null) {
			Destroy (gameObject);
			return;
		} 
			// Atan covers only half a turn, so the sign of the x difference chooses -90 or +90 so
			// that local up points at the target. For example, with the missile at (1,0) and the
			// target at the origin, atan gives 0, +90 turns up to (-1,0), and the Translate below
			// follows it.
			angle = Mathf.Rad2Deg * Mathf.Atan ((transform.position.y - GameObject.FindGameObjectWithTag ("XQ").transform.position.y) /
			(transform.position.x - GameObject.FindGameObjectWithTag ("XQ").transform.position.x));
			if (transform.position.x - GameObject.FindGameObjectWithTag ("XQ").transform.position.x < 0) {
				angle -= 90;
			} else {
				angle += 90;
			}
			transform.localEulerAngles = new Vector3 (0, 0, angle);
			transform.Translate (Vector3.up * speed * Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "XQ") {
			col.GetComponent<Planet>().TakeDamage(30);
			Destroy(gameObject);
		}
	}
	public void OnMouseDown(){
		GameObject.FindGameObjectWithTag("Music").GetComponent<Musicmanage>().Play(2);
		GameObject.FindGameObjectWithTag ("XQ").GetComponent<Planet> ().AddScore (1);
		Instantiate (hSparkles,transform.position,Quaternion.identity);
		Destroy (gameObject);
	}
}
