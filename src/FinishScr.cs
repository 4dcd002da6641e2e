/*
 * Drives the end-of-level screen. On enable it stores the level's time if it is the first or a
 * lower one, then shows stars and the level number. Each frame it waits until the player stands
 * near the origin, then reveals the bag and clears the shelf props once. Disabling hides the bag
 * again.
 */
using UnityEngine;
using UnityEngine.UI;


public class FinishScr: MonoBehaviour, IEditorInitialized {
	public Sprite m_starActive;
	public Sprite m_starInactive;
	[HideInInspector]
	public GameObject m_player;//Evil to get the player like this
	[HideInInspector]
	public GameObject m_bag;
	[HideInInspector]
	public Image m_star1;
	[HideInInspector]
	public Image m_star2;
	[HideInInspector]
	public Image m_star3;

	public Text m_text1;
	public Text m_text2;
	[HideInInspector]
	public ShelveProps m_shelveProps;

    bool m_bPlayerInPlace = false;

	public void EditorInitialize(){
		
	}	
	void OnEnable() {
		float time = ConfigData.Get().m_ingame.GetComponent<PlayScr>().m_time;

		// A stored 0 means no time yet. Otherwise the new time replaces the stored one only when
		// it is smaller: stored 95 with time 80 saves 80.
		if(SaveData.Get().GetProgressionLevels( SaveData.Get().m_selectedLevel ) == 0 || 
			SaveData.Get().GetProgressionLevels( SaveData.Get().m_selectedLevel ) > time ) {
			SaveData.Get().SetProgressionLevels( SaveData.Get().m_selectedLevel, time );
			SaveData.Get().Save();
		}

        // Reset on every enable so the bag reveal and prop clearing happen once per visit.
        m_bPlayerInPlace = false;
		SetStars( SaveData.Get().GetStarLevels( SaveData.Get().m_selectedLevel ) );
		// Shown one-based, so selected level 0 displays 1.
		m_text1.text = "" + (SaveData.Get().m_selectedLevel+1);
		m_text2.text = "" + (SaveData.Get().m_selectedLevel+1);
	}


	public void SetStars( int nStars ){
		m_star1.sprite = nStars > 0 ? m_starActive : m_starInactive;
		m_star2.sprite = nStars > 1 ? m_starActive : m_starInactive;
		m_star3.sprite = nStars > 2 ? m_starActive : m_starInactive;
	}
	void OnDisable() {
		m_bag.SetActive( false );
	}

	void Update(){
        if(m_bPlayerInPlace == false){
            Vector3 nullY = m_player.transform.position;
            nullY.y = 0;
            // Only horizontal distance counts, so the camera height does not prevent the check
            // from passing.
            if( nullY.magnitude < 0.4f ) {
                m_bPlayerInPlace = true;
				m_bag.SetActive( true );
                m_shelveProps.DestroyItems();
            }
        }
	}
}
