// Stand-in for the maker's Android plugin (rating, ads, game services, billing), which is not here
// and whose services are not rebuilt: it holds the game services' saved states, as the server would
// hold them and as the host's part sets them, and answers through the handler that the game hands to
// its engine-side part PluginScript. PluginProps and AppOfTheDayU5 are that part's other pieces.
using System.Collections.Generic;
using UnityEngine;
using AndroidPlugin.GameServices.Achievements;

namespace AndroidPlugin {

	/// <summary>
	/// The plugin's events; the game overrides the ones it answers.
	/// </summary>
	public abstract class EventHandler {
		public virtual void Mmusia_onAsk4RateClickYes() {}
		public virtual void Mmusia_onAsk4RateClickNeverAgain() {}
		public virtual void Mmusia_onAsk4RateClickLater() {}
		public virtual void Mmusia_AppOfTheDayReady(string param) {}
		public virtual void GameServices_onSignInFailed() {}
		public virtual void GameServices_onSignInSucceeded() {}
		public virtual void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData) {}
		public virtual void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) {}
		public virtual void GameServices_onAchievementsLoaded(int statusCode, List<Achievement> data) {}
		public virtual void Inapp_onBillingSupported(string yesNo) {}
		public virtual void Adskit_onInterstitialAdLoaded(int index) {}
		public virtual void Adskit_onInterstitialAdClosed(int index) {}
	}
}

namespace AndroidPlugin.GameServices {

	public static class GameServices {

		public static class AppState {
			public const int STATUS_OK = 0;
			public const int STATUS_NO_DATA = 1;

			/// <summary>
			/// The states the game services hold, by key.
			/// </summary>
			public static Dictionary<int, byte[]> saved = new Dictionary<int, byte[]>();

			public static void load(int stateKey) {
				byte[] data;
				bool held = saved.TryGetValue(stateKey, out data);
				PluginScript.Instance.eventHandler.GameServices_onStateLoaded(held ? STATUS_OK : STATUS_NO_DATA, stateKey, data);
			}
		}
	}
}

namespace AndroidPlugin.GameServices.Achievements {

	public class Achievement {
		public string id;
		public int currentSteps;
	}
}

namespace AndroidPlugin.GameServices.Leaderboard {

	/// <summary>
	/// The plugin's leaderboards; the game names the namespace and calls none of it.
	/// </summary>
	public static class Leaderboards {
	}
}

namespace AndroidPlugin.AdsKit {

	/// <summary>
	/// The plugin's ads; the game names the namespace and calls none of it.
	/// </summary>
	public static class Ads {
	}
}

public class PluginProps {

	public class Achievement {
		public string idAndroid;
		public string idIOS;
	}
}

/// <summary>
/// The plugin's part in the scene: the achievements table, which the scene fills, and the game's
/// handler of the plugin's events.
/// </summary>
public class PluginScript : MonoBehaviour {
	public static PluginScript Instance;
	public List<PluginProps.Achievement> listAchievements = new List<PluginProps.Achievement>();
	public AndroidPlugin.EventHandler eventHandler;

	void Awake() {
		Instance = this;
	}
}

/// <summary>
/// Keeps the app of the day for the promotion panel.
/// </summary>
public class AppOfTheDayU5 : MonoBehaviour {
	public static AppOfTheDayU5 Instance;
	public string appOfTheDay;

	void Awake() {
		Instance = this;
	}

	public void AppOfTheDayReady(string param) {
		appOfTheDay = param;
	}
}
