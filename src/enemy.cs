/*
 * Moves an enemy toward the object tagged XQ, turning each frame so its local up faces it.
 * TakeDamage lowers health and contact damage in step. At zero health it drops Baoshi loot, may
 * spawn enemy01, adds Score and takes half a second off the daoju ItemSpawner timer. Touching XQ
 * applies the current contact damage to its Planet component and removes the enemy.
 */
using UnityEngine;

public class enemy : MonoBehaviour {

	[SerializeField]
	private GameObject Baoshi;
	private float angle;
	[SerializeField]
	private GameObject ESparkles;
	[SerializeField]
	private GameObject enemy01;
	[SerializeField]
	private GameObject Sparkles;
	public float health = 20;
	public float maxHealth = 20;
	public float speed=0.8f;
	public float Damage = 20;
	public float Damage_ = 20;
	public int Score=1;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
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
	public void TakeDamage(float damage){
		// Destroy takes effect only at the end of the frame, so without this check a second hit in
		// the same frame would drop loot and add score again.
		if ( health <= 0 ) 
		{
			return ;
		}
		health-=damage;
		// Contact damage falls with the share of maxHealth lost, truncated to whole points. With
		// maxHealth 20 and Damage_ 20, a 5-point hit removes (int)(5/20*20) = 5, and a 100-point
		// hit removes 100, which the clamp below turns into 0.
		Damage -= (int)(damage/ maxHealth*Damage_);
		if (Damage < 0)
			Damage = 0;
		if (health<=0) {
			Instantiate (Baoshi, transform.position, Quaternion.identity);
			// A Score of 5 drops two extra Baoshi, offset to the lower left and lower right.
			if(Score==5){
				Instantiate (Baoshi, transform.position+ new Vector3(0.15f,-0.15f,0), Quaternion.identity);
				Instantiate (Baoshi, transform.position+ new Vector3(-0.15f,-0.15f,0), Quaternion.identity);
			}
			if(enemy01!=null)
				Instantiate (enemy01, transform.position, Quaternion.identity);
			Instantiate (ESparkles, transform.position, Quaternion.identity);
			GameObject.FindGameObjectWithTag("Music").GetComponent<Musicmanage>().Play(2);
			GameObject.FindGameObjectWithTag ("XQ").GetComponent<Planet> ().AddScore (Score);
			GameObject.Find ("daoju").GetComponent<ItemSpawner> ().Timer -= 0.5f;
			Destroy (gameObject);
		}
	}
	void OnTriggerEnter2D(Collider2D col){
		if(col.tag=="XQ"){
			if (Score == 0) {
				col.GetComponent<Planet> ().TakeDamage (-10);
			}
			col.GetComponent<Planet> ().TakeDamage (Damage);
			Destroy (gameObject);
		}else if(col.tag == "bullet03"){
			speed=speed*0.6f;
			if(speed<=0.1f){
				speed=0.1f;
			}
		}else if(col.tag == "shexian"){
			TakeDamage (10);
			Instantiate (Sparkles, transform.position, Quaternion.identity);
		}else if(col.name == "denemy" && GameObject.Find("denemy").GetComponent<dEnemy>().isDamaging){
			Destroy(gameObject);
		}

	}
}
