/*
 * Shows a message with a retry callback and slides the screen to position 0, while hiding slides
 * it to position 1 and clears the callback; a retry press runs the callback, then hides.
 */
using UnityEngine;
using SampleClassLibrary;

public class ErrorScreenHandler : MonoBehaviour
{

    [SerializeField] TextMesh errorTxt;

    /// <summary>
    /// Starts as a no-op, so a retry press before any error does nothing.
    /// </summary>
    System.Action retryCall = delegate {};

    public void ShowErrorScreen(string message, System.Action retryFunction)
    {
        errorTxt.text = message;
        retryCall = retryFunction;
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPosition(0);
    }

    public void HideErrorScreen()
    {
        retryCall = delegate {};
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPosition(1);
    }

    void ErrorRetryPressed()
    {
        // Runs before hiding, because hiding replaces the stored callback with a no-op.
        retryCall();
        HideErrorScreen();
    }
}
