using UnityEngine;
using System;
using GoogleMobileAds.Api;

[Serializable]
public class Admob : MonoBehaviour{
	public string strBannerIDAndroid = "YOUR_ADMOB_BANNER_ID";
	public string strInterstitialIDAndroid = "YOUR_ADMOB_INTERSTITIAL_ID";
	public string strBannerIDIOS = "YOUR_ADMOB_BANNER_ID";
	public string strInterstitialIDIOS = "YOUR_ADMOB_INTERSTITIAL_ID";

	public int nMinPlayCount = 5;
	public float fDisPlayPer = 0.6f;
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private string strBannerID;
	private string strInterstitialID;

	public void Start(){	
		TheWorld.GetInstance().admob = this;
		if(TheWorld.GetInstance().hero.bImAFriend){
			return;
		}
		#if UNITY_ANDROID
		strBannerID = strBannerIDAndroid;
		strInterstitialID = strInterstitialIDAndroid;
		#else
		strBannerID = strBannerIDIOS;
		strInterstitialID = strInterstitialIDIOS;
		#endif
		
		CreateBanner();
	}

	private AdRequest createAdRequest() {
		return new AdRequest.Builder().Build();
	}

	public void CreateBanner(){
		if(TheWorld.GetInstance().hero.bImAFriend){
			return;
		}
		bannerView = new BannerView(strBannerID, AdSize.SmartBanner, AdPosition.Top);
		bannerView.LoadAd(createAdRequest());
		bannerView.Hide();
		CreateInterstitial();
	}

	public void ShowBanner(){
		if(TheWorld.GetInstance().hero.bImAFriend){
			return;
		}
		bannerView.Show();
	}

	public void HideBanner(){
		bannerView.Hide();
	}

	public void CreateInterstitial(){
		if(TheWorld.GetInstance().hero.bImAFriend){
			return;
		}
		if(interstitial != null){
			interstitial.Destroy();
		}

		interstitial = new InterstitialAd(strInterstitialID);
		interstitial.LoadAd(createAdRequest());
	}

	public bool ShowInterstitial(){
		if(TheWorld.GetInstance().hero.bImAFriend){
			return false;
		}

		int nCurCount = PlayerPrefs.GetInt("playCount");
		if(nCurCount < nMinPlayCount){
			return false;
		}

		float fRand = UnityEngine.Random.Range(0f, 1f);
		if(fRand > fDisPlayPer){
			return false;
		}

		if(interstitial != null && interstitial.IsLoaded()){
			interstitial.Show();
			return true;
		}
		return false;
	}

	public void OnDestroy(){
		if(bannerView != null){
			bannerView.Destroy();
		}

		if(interstitial != null){
			interstitial.Destroy();
		}
	}
}
