/*
 * Shows Money, abbreviated with K from 1000, so 1500 reads 1.5K. Amounts queued by TakeMoney are
 * applied one unit per frame, first entry first, and positive units also raise the saved Money
 * total.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class money : MonoBehaviour {
	public float Money;
	public Transform moneytext;
	public List<float> money_ = new List<float>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Money >= 0&&Money < 1000)
		{ moneytext . GetComponent<Text> () . text = Money + "";
		}else if(Money >= 1000)
		{ moneytext . GetComponent<Text> () . text = System.Math.Round(Money/1000, 2)+"K";
		}else
		{ Money = 0;
		}
		if ( money_.Count == 0 ) {
			return;
		}
		// A queued 3 takes three frames to add and a fourth frame to be removed once it reaches 0.
		if ( money_ [ 0 ] > 0 ) {
			Money ++;
			PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + 1);
			money_ [ 0 ] -- ;
		} else if ( money_ [ 0 ] < 0 ) {
			Money --;
			money_ [ 0 ] ++;
		}else{
			money_.RemoveAt(0);
		}
	}

	public void TakeMoney(float amount){
		money_.Add (amount);
	}
}
