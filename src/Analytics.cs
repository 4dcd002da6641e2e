using UnityEngine;
 


public class Analytics : Singleton<Analytics> {
	public enum screens_e{
		MAIN_MENU,
		REPLAY,
		PLAY,
		GAME_OVER,

	};
    // Object to hold our Google Analytics V3 code
    GoogleAnalyticsV3 googleAnalytics;

    void Awake()
    {
        // Call DDOL
        InitializeSingleton();

        // Needed to initialize the binding from Google Analytics V3 GameManager 
        googleAnalytics = gameObject.GetComponent<GoogleAnalyticsV3>();
        
        // Informs Google Analytics V3 that we've started a new session
        googleAnalytics.StartSession();
    }
 
    void OnDestroy()
    {
        // Make sure any events waiting are dispatched
        googleAnalytics.DispatchHits();
 
        // Informs Google Analytics V3 that we're done with the session
        googleAnalytics.StopSession();
    }
	void Update () {
	}

	public void LogScreen( screens_e screen){
        if (googleAnalytics) {
            googleAnalytics.LogScreen(screen.ToString());
        }
	}


	public void LogScreenLevel( screens_e screen, int level){
        if (googleAnalytics) {
            // The level number is appended, so the screen name reads like "PLAY 3" with the
            // 0-based level.
            googleAnalytics.LogScreen(screen.ToString()+" " + level);
        }

	}
	public void LogExit( bool givenUp, int level, int nStars){
        if (googleAnalytics) {
			// Category is Exit_Fail or Exit_Ok, and the star count goes both in the label and in
			// the value.
			googleAnalytics.LogEvent(
				"Exit_" + (givenUp? "Fail":"Ok"),
				"ELevel"+level,
				"progress"+nStars,
				nStars);
        }

	}
}
