/*
 * Grows and fades in a sprite, deals 100 damage to each object tagged Enemy it touches, and
 * replaces itself with a DdParticle burst when its roughly ten-second Timer runs out or hp reaches
 * zero.
 */
using UnityEngine;

public class FadingDisc : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	private float hp = 10;
	private float Timer = 10.06f;
	[SerializeField]
	private GameObject DdParticle;
	// Update is called once per frame
	void Update () {
		Timer -= Time.deltaTime;
		if (Timer <= 0) {
			Instantiate (DdParticle, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
		if (transform.localScale.y < 0.65f) {
			transform.localScale += new Vector3 (0.02f, 0.02f, 0);
			Color tranColor = transform.GetComponent<SpriteRenderer> ().color;
			tranColor.a += Time.deltaTime;
			transform.GetComponent<SpriteRenderer> ().color = tranColor;
		}
		if (hp <= 0) {
			Instantiate (DdParticle, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Enemy") {
			col.GetComponent<enemy> ().TakeDamage (100);
			// Each enemy contact costs one point of hp, so ten contacts take hp from 10 to 0 and
			// trigger the same burst as the timer.
			hp -= 1;
		}
	}
}
