/*
 * Receives payment result callbacks by method name and, on success, writes purchased pack amounts
 * into PlayerPrefs according to flags that other code sets before paying.
 */
using UnityEngine;

public class unityGameObj : MonoBehaviour
{
    public bool MoneyPackPurchased,DjsPackPurchased;
	
	void Start()
	{
       
        MoneyPackPurchased = false;
        DjsPackPurchased = false;

    }

	void OnPay_OrderId(string orderId)
	{
		print("OrderId = " + orderId);
	} 

	void OnPay_Succeed(string s)
	{
        if (MoneyPackPurchased)
        {
            // Overwrites the stored value rather than adding to it.
            PlayerPrefs.SetInt("Money", 20000);
        }
        if (DjsPackPurchased)
        {
            PlayerPrefs.SetInt("Djs", 200);
        }
       



    }



	void OnPay_Fail(string reason)
	{
		print("Pay Fail, " + reason);
	}

	
}
