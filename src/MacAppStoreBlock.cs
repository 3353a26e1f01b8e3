/*
 * Two public click handlers that open fixed store pages through Application.OpenURL, for wiring to
 * UI buttons.
 */
using UnityEngine;

public class MacAppStoreBlock : MonoBehaviour
{
	public void ClickOurGamesMacStore ()
	{
		Application.OpenURL("http://store.example/mac/developer-games");
	}
	
	public void ClickBuyMacStore ()
	{
		Application.OpenURL("https://store.example/us/app/game-buy?l=en&ls=1&mt=12");
	}
}
