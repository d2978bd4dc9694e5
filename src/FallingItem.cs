/*
 * Drops an item downward at one unit per second. When it reaches the object tagged XQ, it applies
 * the effect picked by a variant chosen once at spawn, then destroys itself. The effects set timer
 * flags on the shouwei components of the objects named s1, s2 and s3 and spawn sparkles. The item
 * also removes itself as soon as no XQ object is found.
 */
using UnityEngine;

public class FallingItem : MonoBehaviour {
	[SerializeField]
	private GameObject ESparkles;
	[SerializeField]
	private GameObject DJSParticle;
	public int SpawnVariantCount;
	private int variant;
	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the upper bound, so a SpawnVariantCount of 3 gives 0, 1
		// or 2. Any variant of 3 or more matches no branch, and the item is only destroyed.
		variant = Random.Range (0, SpawnVariantCount);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.down * Time.deltaTime);
		if (GameObject.FindGameObjectWithTag ("XQ") == null) {
			Destroy (gameObject);
		}

	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag =="XQ"){
			if (variant == 0) {
				GameObject . Find ( "s1" ) . GetComponent<shouwei> () . isTimer01 = true;
				GameObject . Find ( "s2" ) . GetComponent<shouwei> () . isTimer01 = true;
				GameObject . Find ( "s3" ) . GetComponent<shouwei> () . isTimer01 = true;
				Instantiate (ESparkles,transform.position,Quaternion.identity);
				Instantiate (DJSParticle,new Vector3(0,0,0),Quaternion.identity);
			}else if (variant == 1) {
				GameObject . Find ( "s1" ) . GetComponent<shouwei> () . isTimer02 = true;
				GameObject . Find ( "s2" ) . GetComponent<shouwei> () . isTimer02 = true;
				GameObject . Find ( "s3" ) . GetComponent<shouwei> () . isTimer02 = true;
				Instantiate (ESparkles,transform.position,Quaternion.identity);
			}else if (variant == 2) {
				GameObject . Find ( "s1" ) . GetComponent<shouwei> () . isTimer03 = true;
				Instantiate (ESparkles,transform.position,Quaternion.identity);
			}
			Destroy(gameObject);
		}
	}
}
