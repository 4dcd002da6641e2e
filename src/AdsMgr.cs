/*
 * Exposes ad hooks through a singleton. As written, every hook does nothing and incentivized ads
 * always report unavailable.
 */
using UnityEngine;


public class AdsMgr: Singleton<AdsMgr>, IEditorInitialized {
	public VRCamera m_VRCamera;
	float m_fLastTimeSession;
	float m_fLastTimeAd;
	float MIN_TIME_BETWEEN_ADS = 20;

	public void EditorInitialize(){
		
	}
	private void OnApplicationFocus(bool focusStatus) {
	}
	private void Update() {
	}

	/// <summary>
	/// Returns false unconditionally, so callers never see an incentivized ad as available.
	/// </summary>
	public bool IsIncentivizedAvailable() {
		return false;
	}

	private void Start() {
	}
	private void AddInterstitialListener() {
	}
		
	public enum e_adEvent {
		PLAY_VIDEO,
		GIVEUP,
	}
	public void AdEventOccurred(e_adEvent adEvent){ 

	}

}
