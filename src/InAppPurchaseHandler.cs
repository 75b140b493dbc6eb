/*
 * Sets up purchases of the two power-ups and grants each one on success. The constructor stores
 * itself in the static Instance, initialises IAP and requests product data, and the reply is only
 * logged.
 */
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchaseHandler 
{
	public static InAppPurchaseHandler Instance;
	
	public InAppPurchaseHandler()
	{
		Instance = this;
		IAP.init( "YOUR_BILLING_PUBLIC_KEY" );
		IAP.requestProductData( new string[] { "aj.ios.power.scrubber", "aj.power.scrubber" }, new string[] { "aj.power.scrubber", "aj.power.spray" }, ProductsLoaded );
		Debug.Log("Setup IAPs");
	}
	
	public void Init() 
	{
		
	}
	
	public void PurchaseScrubber()
	{
		// No purchase starts once the count is already 9 or more.
		if(AllUserData.ScrubberCount >= 9)
			return;
		Debug.Log("Purchasing Scrubber");
		IAP.purchaseConsumableProduct( "aj.power.scrubber", ScrubberPurchased );
	}
	
	void ScrubberPurchased( bool result, string failMessage )
	{
		// Only a successful result adds the item; failMessage is not used.
		if(result)
			AllUserData.AddScrubber();
	}
	
	public void PurchaseSpray()
	{
		if(AllUserData.SprayCount >= 9)
			return;
		Debug.Log("Purchasing Spray");
		IAP.purchaseConsumableProduct( "aj.power.spray", SprayPurchased );
	}
	
	void SprayPurchased( bool result, string failMessage )
	{
		if(result)
		AllUserData.AddSpray();
	}
	
	void ProductsLoaded( List<IAPProduct> products )
	{
       Debug.Log( "loaded in products:" );
      foreach( var product in products )
         Debug.Log( product );
	}
}
