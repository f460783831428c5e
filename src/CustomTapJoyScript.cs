/*
 * Asks the Tapjoy plugin to connect, with logging enabled, but only on Android; other platforms
 * send no request. Connect results come back through plugin events that this component listens to
 * while enabled. On success it reports an action as complete; on failure it only logs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomTapJoyScript : MonoBehaviour
{
    private static string ENABLE_LOGGING_ANDROID = "enable_logging";

    private void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The thread is attached to the Java VM before the plugin's connect call runs on it.
            AndroidJNI.AttachCurrentThread();
        }

        Dictionary<string, object> connectFlags = new Dictionary<string, object>();

        if (Application.platform == RuntimePlatform.Android)
        {
            connectFlags.Add(ENABLE_LOGGING_ANDROID, true);

            TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", connectFlags);
        }
    }

    private void OnEnable()
    {
        // Again, you must be sure to remove your delegate when destroyed or scenes change
        TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
    }

    private void OnDisable()
    {
        // These events are reached through the plugin type, so leaving a handler attached would
        // keep calling into this component after it is disabled or destroyed.
        TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
        TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
    }

    public void HandleTapjoyConnectSuccess()
    {
        Debug.Log("C#: HandleTapjoyConnectSuccess");
        TapjoyPlugin.ActionComplete("YOUR_TAPJOY_ACTION_ID");    // This concludes our Gamer Signup offer
    }

    public void HandleTapjoyConnectFailed()
    {
        Debug.Log("C#: HandleTapjoyConnectFailed");
    }
}
