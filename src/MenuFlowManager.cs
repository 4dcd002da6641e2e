/*
 * Moves between the level menu, pre-play, in-game, replay and finish screens by toggling the
 * GameObjects held in ConfigData, logging each change to Analytics with the selected level. Each
 * method hides the screen it leaves and shows the next. MenuFromGame also logs an exit event and
 * clears the cart's items.
 */
using UnityEngine;

public class MenuFlowManager: Singleton<MenuFlowManager> {
	void Start(){
		// The singleton is registered in Start, so calls through Get() made before then do not go
		// through this call.
		InitializeSingleton();
	}

	public void PreplayFromMenu(){
		ConfigData.Get().m_scrLevelMenu.SetActive(false);//Hide
		// Continues straight into play, so the pre-play screen is never shown on this path.
		PlayFromPrePlay();

	}
	public void PlayFromPrePlay(){

		ConfigData.Get().m_scrPlay.SetActive(false);//Hide
		ConfigData.Get().m_ingame.SetActive(true);
		Analytics.Get().LogScreenLevel(Analytics.screens_e.PLAY,SaveData.Get().m_selectedLevel);
	}
	public void PlayFromRrePlay(){
		ConfigData.Get().m_scrReplay.SetActive(false);//Hide
		ConfigData.Get().m_ingame.SetActive(true);
		Analytics.Get().LogScreenLevel(Analytics.screens_e.PLAY,SaveData.Get().m_selectedLevel);
	}
	public void PlayAgainFromFinish(){
		ConfigData.Get().m_scrFinish.SetActive(false);
		ConfigData.Get().m_scrReplay.SetActive(false);
		ConfigData.Get().m_ingame.SetActive(true);
		Analytics.Get().LogScreenLevel(Analytics.screens_e.PLAY,SaveData.Get().m_selectedLevel);
	}
	public void ReplayFromPlay(){
		ConfigData.Get().m_scrReplay.SetActive(true);
		ConfigData.Get().m_ingame.SetActive(false);
		Analytics.Get().LogScreenLevel(Analytics.screens_e.REPLAY, SaveData.Get().m_selectedLevel);
	}
	
	public void FinishFromPlay(){
		ConfigData.Get().m_ingame.SetActive(false);
		ConfigData.Get().m_scrFinish.SetActive(true);
		Analytics.Get().LogScreenLevel(Analytics.screens_e.GAME_OVER, SaveData.Get().m_selectedLevel);
	}
	
	public void MenuFromGame(){
		// An active replay screen at this moment is read as giving up, which selects the Fail
		// rather than Ok exit event. The flag must be read before the replay screen is hidden
		// below.
		bool givenUp = ConfigData.Get().m_scrReplay.activeSelf;
		Analytics.Get().LogExit( givenUp, SaveData.Get().m_selectedLevel, SaveData.Get().GetStarLevels(SaveData.Get().m_selectedLevel));
		Analytics.Get().LogScreen(Analytics.screens_e.MAIN_MENU);

        ConfigData.Get().m_scrLevelMenu.SetActive(true);
        ConfigData.Get().m_scrFinish.SetActive(false);
        ConfigData.Get().m_scrReplay.SetActive(false);
        ConfigData.Get().m_cart.DestroyCartItems();
	}
	
	public void MenuFromPreplay(){
		ConfigData.Get().m_scrLevelMenu.SetActive(true);
		ConfigData.Get().m_scrPlay.SetActive(false);//Hide
	}



}
