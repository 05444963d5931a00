/*
 * Keeps a single music player alive across scene loads. Awake destroys any later copy and marks
 * the survivor DontDestroyOnLoad. play applies the sound setting. It starts the AudioSource only
 * once, tracked by the static _isPlaying flag, and not while StoreManager reports music playing.
 */
using UnityEngine;

public class AudioMusic : MonoBehaviour 
{
	private static AudioMusic _instance;

    public static bool _isPlaying = false;

    public static AudioMusic instance
    {
        get 
        {
            return _instance;
        }
    }

    private void Awake () 
    {
        if(_instance != null && _instance != this) 
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        _instance = this;

        DontDestroyOnLoad(this.gameObject);
    }
    
    public void play()
    {
		if(ProgressManager.soundEnabled)
		{
			GetComponent<AudioSource>().mute = false;
			GetComponent<AudioSource>().volume = 0.6f;
			if(!_isPlaying && !StoreManager.instance.isMusicPlaying())
			{
				GetComponent<AudioSource>().Play();
				_isPlaying = true;
			}
		}
		else
		{
			GetComponent<AudioSource>().mute = true;
			GetComponent<AudioSource>().volume = 0.0f;
		}
    }
}
