using UnityEngine;
using System.Collections.Generic;
using System;

using AndroidPlugin;
using AndroidPlugin.AdsKit;
using AndroidPlugin.GameServices;
using AndroidPlugin.GameServices.Achievements;
using AndroidPlugin.GameServices.Leaderboard;

public class MyEventHandler : AndroidPlugin.EventHandler
{
	
	/// <summary>
	/// Keyed by the iOS id of each achievement; filled from the Android achievement list, so the
	/// same key works on both platforms.
	/// </summary>
	public static Dictionary<string, int> achievements_step = new Dictionary<string, int>(); 
	
	public override void Mmusia_onAsk4RateClickYes(){}
	public override void Mmusia_onAsk4RateClickNeverAgain(){}
	public override void Mmusia_onAsk4RateClickLater(){}
	public override void Mmusia_AppOfTheDayReady(string param)
	{
		AppOfTheDayU5.Instance.AppOfTheDayReady(param);
	}
	
	public override void GameServices_onSignInFailed(){}
	/// <summary>
	/// Signing in immediately requests cloud state key 0; its result arrives in
	/// GameServices_onStateLoaded.
	/// </summary>
	public override void GameServices_onSignInSucceeded(){
		GameServices.AppState.load(0);
	}
	
	/// <summary>
	/// Called when a conflict occurs during the loading of a state.
	/// </summary>
	/// <param name="stateKey">State key.</param>
	/// <param name="resolvedVersion">Resolved version.</param>
	/// <param name="localData">Local data.</param>
	/// <param name="serverData">Server data.</param>
	public override void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData){
	}
	
	/// <summary>
	/// Receives the loaded state
	/// </summary>
	/// <param name="statusCode">Whether the loading was successful or not, it is worth calling AppState.SummariseStatus on this value if you just want a quick check.</param>
	/// <param name="stateKey">The key of the state, use the AppState.Key field to check this against a particular value.</param>
	/// <param name="data">Loaded data.</param>
	public override void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data){
		// The data is passed on whatever statusCode reports, so the receiver sees failed loads
		// too.
		ManagerVars.instance.snapshotLoaded(data);
	}
	
	
	/// <summary>
	/// Raises the game services on achievements loaded event.
	/// </summary>
	/// <param name="statusCode">Status code.</param>
	/// <param name="data">Data.</param>
	public override void GameServices_onAchievementsLoaded(int statusCode, List<Achievement> data){
		foreach (Achievement achievement in data)
		{
			// Maps the Android id to the shared entry; an achievement with no entry is skipped, so
			// the others still get their step counts.
			PluginProps.Achievement ach = PluginScript.Instance.listAchievements.Find(x => x.idAndroid.Equals(achievement.id));
			if (ach == null){
				continue;
			}
			string idAchIOS = ach.idIOS;
			
			// Repeated loads overwrite the step count instead of calling Add, which would throw on
			// a duplicate key.
			if (achievements_step.ContainsKey(idAchIOS)){
				achievements_step[idAchIOS] = achievement.currentSteps; 
			}else{
				achievements_step.Add(idAchIOS, achievement.currentSteps); 
			}
				
		}
	}
	
	
	/// <summary>
	/// Raises the inapp billing supported event.
	/// </summary>
	/// <param name="yesNo">Yes no.</param>
	public override void Inapp_onBillingSupported(string yesNo){		
	}	
	
	/// <summary>
	/// Raises the adskit interstitial ad loaded event.
	/// </summary>
	/// <param name="index">Index.</param>
	public override void Adskit_onInterstitialAdLoaded(int index){
	}
	
	/// <summary>
	/// Raises the adskit interstitial ad closed event.
	/// </summary>
	/// <param name="index">Index.</param>
	public override void Adskit_onInterstitialAdClosed(int index){
	}
}
