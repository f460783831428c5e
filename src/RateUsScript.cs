/*
 * Handles the three buttons of a rating prompt: each handler re-enables menu input and tweens the
 * prompt to position 1, and two of them also set HasRatedUs.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour
{
    public AnimateTweenUsingPositionArray self;

    private MainMenu menu;

    private void Start()
    {
        menu = FindObjectOfType<MainMenu>();
    }

    public void OnYes()
    {
        menu.SetIgnoreInput(false);
        Application.OpenURL("market://details?id=com.example.game");
        PreferenceManager.HasRatedUs = true;
        self.MoveToPosition(1, false, 0f);
    }

    public void OnMayBe()
    {
        menu.SetIgnoreInput(false);
        // Unlike OnYes and OnDontShow, this handler leaves HasRatedUs unchanged.
        self.MoveToPosition(1, false, 0f);
    }

    public void OnDontShow()
    {
        menu.SetIgnoreInput(false);
        PreferenceManager.HasRatedUs = true;
        self.MoveToPosition(1, false, 0f);
    }
}
