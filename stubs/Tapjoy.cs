// Stands in for the Tapjoy ad service plug-in: there is no server, so a connect request always succeeds.
using System;
using System.Collections.Generic;
using UnityEngine;

public class TapjoyPlugin
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
	{
		Debug.Log("Tapjoy: connect " + appId + " " + string.Join(" ", flags));
		connectCallSucceeded?.Invoke();
	}

	public static void ActionComplete(string actionId) { Debug.Log("Tapjoy: action complete " + actionId); }
}
