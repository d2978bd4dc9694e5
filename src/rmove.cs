/*
 * Destroys the object after time seconds, or at once when no object tagged XQ is found, unless
 * isboom is set.
 */
using UnityEngine;

public class rmove : MonoBehaviour {

	public float time;
	public bool isboom;
	void Start ( ) {
		Destroy ( gameObject , time );
	}
	void Update ( ) {
		if ( GameObject . FindGameObjectWithTag ( "XQ" ) == null ) {
			if ( isboom == false ) {
				Destroy ( gameObject );
			}
		}
	}
}
