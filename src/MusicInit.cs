/*
 * Keeps the AudioSource on this object in step with the player's music setting, unmuting and
 * starting it when IsMusic is 1 and muting it otherwise.
 */
using UnityEngine;

public class MusicInit : MonoBehaviour {

    AudioSource music;
	// Use this for initialization
	void Start () {
	}
    public void Init(){

            music = music != null ? music : transform.GetComponent<AudioSource>();

            if (Common.basePlayerData.IsMusic==1)
            {
                music.mute = false;
                if (!music.isPlaying)   
                {
                    music.Play();
                }
            }
            else {
                // Any value other than 1 mutes, and a clip already playing keeps running silently.
                music.mute = true;
            }
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnApplicationPause() {
    }

    void OnApplicationKill() {
    }
}
