using UnityEngine;
using System;
using MiniJSON;
using GooglePlayGames;
#if UNITY_IOS
using System.Runtime.InteropServices;
#endif

#if UNITY_IOS
class IOSInit{
	[DllImport("__Internal")]
	public static extern void StartConnect2GC();
}
#endif

[System.Serializable]
public class GameCenter : MonoBehaviour{
	public string leaderboardId = "gogoflyTopScore";
	public string leaderboardId_Android = "YOUR_LEADERBOARD_ID";
	int m_nScore;
	
	public void Start(){
		TheWorld.GetInstance().gameCenter = this;
		#if UNITY_IOS
		IOSInit.StartConnect2GC();
		#else
		Init();
		#endif
	}

	public void ReportScore(long score){
		m_nScore = (int)score;
		#if !UNITY_IOS
		if(Social.localUser.authenticated){
			Social.ReportScore(score, leaderboardId_Android, HandleScoreReported);
		}else{
			PlayerPrefs.SetInt("CacheScore", m_nScore);
		}
		#endif
	}

	public void Init(){
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(HandleAuthenticated);
	}

	void HandleAuthenticated(bool success){
		Debug.Log("*** HandleAuthenticated: success = " + success);
	}
	
	public void HandleScoreReported(bool success){
		if(!success){
			PlayerPrefs.SetInt("CacheScore", m_nScore);
		}else{
			PlayerPrefs.SetInt("CacheScore", 0);
		}
	}
	
	public void ShowLeaderboard(){
		#if !UNITY_IOS
		if(Social.localUser.authenticated){
			Social.ShowLeaderboardUI();
		}
		#endif
	}

	public void OnDestry(){
	}
}
