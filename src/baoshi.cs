/*
 * Waits 1.5 seconds after spawning, then moves toward the object tagged money by 0.05 per frame.
 * On touching it, the object adds Money_ to that money component's queue, plays a sound and spawns
 * a particle, and it is destroyed one second later.
 */
using UnityEngine;

public class baoshi : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("stime", 1.5f);
	}
	private bool isFlying;
	// Update is called once per frame
	void Update () {
		if ( isFlying ) {
			this.gameObject.transform.localPosition = Vector3 . MoveTowards ( this.gameObject.transform.localPosition , GameObject . FindGameObjectWithTag ( "money" ) . transform.position , 0.05f );
		}
	}
	public float Money_;
	[SerializeField]
	private GameObject DestroyParticle;
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "money") {
			col.GetComponent<money> ().TakeMoney (Money_);
			Instantiate (DestroyParticle,transform.position,Quaternion.identity);
			GameObject.FindGameObjectWithTag ("Music").GetComponent<Musicmanage> ().Play (0);
			Destroy (gameObject,1f);
		}
	}
	void stime(){
		isFlying = true;
	}
}
