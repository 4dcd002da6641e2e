/*
 * Wraps AudioSources set in the inspector as a singleton. Click, shopped and finish cues move
 * their source to the triggering object before playing. Collision hits scale volume by speed, and
 * the belt loop follows speed with both pitch and volume.
 */
using UnityEngine;
 

public class AudioMgr: Singleton<AudioMgr> {
    public AudioSource m_click;
    public AudioSource m_Done;
    public AudioSource m_Fail;

    
    public AudioSource m_belt;
    public AudioSource m_hit;
    public void MovingBelt(float fSpeed){
        if(m_belt.isPlaying == false) {
            m_belt.Play();
        }
        // Pitch is capped at 1.1: speed 1.5 gives 0.5+0.3=0.8, while speed 3 gives 1.3, clamped to
        // 1.1. Volume reaches 1 at speed 3.
        m_belt.pitch = Mathf.Min(1.1f, Mathf.Abs(fSpeed) /3 + 0.3f );
        m_belt.volume = Mathf.Min(1.0f, Mathf.Abs(fSpeed) / 3 );
    }
    
    public void StopBelt(){
        m_belt.Stop();

    }

    public void playClick(GameObject pointer) {

        m_click.transform.position = pointer.transform.position;
        m_click.Play();
    }
    public void StopClick() {
        m_click.Stop();
    }
    public void PlayBagHit( float speed, Vector3 position ) {
        // Speeds of 5 or more give full volume.
        m_hit.volume = Mathf.Clamp(Mathf.Abs(speed)/5,0,1);
        m_hit.transform.position = position;
        m_hit.Play();
    }
    public void playItemShopped( GameObject item ) {

        m_Done.transform.position = item.transform.position;
        m_Done.Play();
    }

    public void playFinishedOk( Transform cartPos){
        m_Done.transform.position = cartPos.position;
        m_Done.Play();

    }
    public void playTimeOut() {
        m_Fail.Play();
    }

    void Awake() {
        InitializeSingleton();
    }
}
