/*
 * Checks the menu side: the error screen and its retry, the rate-us answers, stored purchases and
 * currencies, and the Tapjoy and Play Games start-up per platform. Output captures console text,
 * which is how printed store links and plugin logs are seen. Application.platform is set to
 * Android to take device paths.
 */
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	static AnimateTweenUsingPositionArray Tween(GameObject g){
		var tween = g.AddComponent<AnimateTweenUsingPositionArray> ();
		tween.Positions = new [] { Vector3.zero, new Vector3 (0, -10, 0) };
		return tween;
	}

	[Fact]
	public void TheErrorScreenShowsAndRetriesOnce(){
		var screen = new GameObject ("ErrorScreen");
		var tween = Tween (screen);
		var text = screen.AddComponent<TextMesh> ();
		var handler = screen.AddComponent<ErrorScreenHandler> ();
		Field (handler, "errorTxt").SetValue (handler, text);
		int retries = 0;
		// A press before any error is shown must call nothing, since retries ends at 1.
		screen.SendMessage ("ErrorRetryPressed");
		handler.ShowErrorScreen ("No connection", () => retries++);
		Engine.Run (1);
		Assert.Equal ("No connection", text.text);
		Assert.Equal (tween.Positions [0], screen.transform.localPosition);
		// Two presses after one error retry once, and the screen then slides to the second
		// position.
		screen.SendMessage ("ErrorRetryPressed");
		screen.SendMessage ("ErrorRetryPressed");
		Engine.Run (1);
		Assert.Equal (1, retries);
		Assert.Equal (tween.Positions [1], screen.transform.localPosition);
	}

	[Fact]
	public void EachRateUsAnswerGivesInputBackAndMovesTheDialogAway(){
		var menu = new GameObject ("Menu").AddComponent<MainMenu> ();
		var dialog = new GameObject ("RateUs");
		var rate = dialog.AddComponent<RateUsScript> ();
		rate.self = Tween (dialog);
		Engine.Run (0.02f);
		// Each tuple holds an answer, whether HasRatedUs ends true, and whether OpenURL prints the
		// store link.
		var answers = new (System.Action, bool, bool)[] { (rate.OnYes, true, true), (rate.OnMayBe, false, false), (rate.OnDontShow, true, false) };
		foreach (var (answer, rated, opened) in answers) {
			// Blocking input and resetting the dialog first makes each answer undo both on its
			// own.
			menu.SetIgnoreInput (true);
			PreferenceManager.HasRatedUs = false;
			dialog.transform.localPosition = Vector3.zero;
			Assert.Equal (opened, Output (answer).Contains ("market://details"));
			Engine.Run (1);
			Assert.False (menu.IgnoreInput);
			Assert.Equal (rated, PreferenceManager.HasRatedUs);
			Assert.Equal (rate.self.Positions [1], dialog.transform.localPosition);
		}
	}

	[Fact]
	public void PurchasesAndCurrenciesAreStoredUnderTheirKeys(){
		ServerPreference.SetIsWeaponPurchased (3, true);
		ServerPreference.SetIsWeaponPurchased (4, false);
		Assert.True (ServerPreference.GetIsWeaponPurchased (3));
		Assert.False (ServerPreference.GetIsWeaponPurchased (4));
		// A never-set index reads false, because the in-memory PlayerPrefs gives 0 for missing
		// keys.
		Assert.False (ServerPreference.GetIsWeaponPurchased (99));
		ServerPreference.SetCash (500);
		ServerPreference.SetGold (7);
		ServerPreference.SetKP (3);
		ServerPreference.SetXP (40);
		var keys = new [] { ServerPreference.SERVER_CASH_AMOUNT, ServerPreference.SERVER_GOLD_AMOUNT, ServerPreference.SERVER_KP_AMOUNT, ServerPreference.SERVER_XP_AMOUNT };
		// Each setter must write its value as an int under its public key constant.
		Assert.Equal (new [] { 500, 7, 3, 40 }, keys.Select (PlayerPrefs.GetInt));
	}

	[Fact]
	public void TapjoyConnectsOnAndroidOnlyAndStopsListeningWhenDisabled(){
		// In the editor, the script prints nothing when it starts.
		Assert.Equal ("", Output (() => {
			new GameObject ("Tapjoy").AddComponent<CustomTapJoyScript> ();
			Engine.Run (0.02f);
		}));
		Engine.Reset ();
		Application.platform = RuntimePlatform.Android;
		var tapjoy = new GameObject ("Tapjoy").AddComponent<CustomTapJoyScript> ();
		var android = Output (() => Engine.Run (0.02f));
		Assert.Contains ("[enable_logging, True]", android);
		Assert.Contains ("action complete YOUR_TAPJOY_ACTION_ID", android);
		// Once disabled, the script no longer reports completed actions.
		tapjoy.enabled = false;
		Assert.DoesNotContain ("action complete", Output (() => TapjoyPlugin.RequestTapjoyConnect ("app", "key", new Dictionary<string, object> ())));
	}

	[Fact]
	public void TheEditorGetsADummyClientAndADeviceAnAndroidClient(){
		// The stub's default platform is the editor, so this call gets the dummy client.
		Assert.IsType<GooglePlayGames.BasicApi.DummyClient> (PlayGamesClientFactory.GetPlatformPlayGamesClient ());
		Application.platform = RuntimePlatform.Android;
		Assert.IsType<GooglePlayGames.Android.AndroidClient> (PlayGamesClientFactory.GetPlatformPlayGamesClient ());
	}
}
