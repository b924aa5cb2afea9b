/*
 * Plays clips through a pool of 15 child AudioSources, which the first instance to wake builds in
 * Awake when it becomes Instance. An immediate play takes the first idle source; if all 15 are
 * busy, the clip is dropped. A delayed play is queued as a Sound entry, and Update plays it once
 * its real-time deadline passes. soundOn gates every public play method and stays false until
 * SetSoundEnabled(true) is called. Delayed plays need Start to have run, since the queue is
 * created there.
 */
using UnityEngine;

using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

    public static AudioManager Instance { get; private set; }
    private AudioSource[] _sources;

    private List<Sound> sounds;

    private float volume;
    private bool soundOn;
    
    void Awake () {

		if( Instance == null ) {
			Instance = this;

			// The pool size caps how many clips can sound at once.
			_sources = new AudioSource[15];
		
			for ( int i = 0; i < _sources.Length; i++ ){
				GameObject go = new GameObject ( string.Format ( "Source{0}", i ) );			
				go.transform.SetParent ( transform );
				_sources[ i ] = go.AddComponent<AudioSource>();
				// A spatialBlend of 0 makes each source 2D, so its position has no effect on what
				// is heard.
				_sources[ i ].spatialBlend = 0f;
			}
		}
	}

    public AudioClip tapSound;
    public AudioClip achievementSound;

    void Start()
    {
        sounds = new List<Sound>();
    }

    public void SetSoundEnabled(bool enabled)
    {
        soundOn = enabled;
    }

    public bool GetSoundEnabled()
    {
        return soundOn;
    }

	/// <summary>
	/// soundOn is checked only when the clip is queued. A delayed clip still plays if sound is
	/// turned off before its deadline, because Update plays it without checking again.
	/// </summary>
	public void PlaySound(AudioClip audioClip, float delay)
    {
        if (soundOn)
        {
            sounds.Add(new Sound(audioClip, delay));
        }
    }

    public void PlaySound(AudioClip audioClip)
    {
        if (soundOn)
        {
            // The first idle source wins; when none is idle, the request ends silently.
            for (int i = 0; i < _sources.Length; i++)
            {
                if (!_sources[i].isPlaying)
                {
                    _sources[i].clip = audioClip;
                    _sources[i].Play();
                    return;
                }
            }
        }
    }

    public void PlayTapSound()
    {
        if (soundOn)
        {
            for (int i = 0; i < _sources.Length; i++)
            {
                if (!_sources[i].isPlaying)
                {
                    _sources[i].clip = tapSound;
                    _sources[i].Play();
                    return;
                }
            }
        }
    }

    [System.Obsolete("Method was depricated")]
    public void PlayAchievementSound()
    {
        if (soundOn)
        {
            // This bypasses the pool and plays a one-off clip at the world origin.
            AudioSource.PlayClipAtPoint(achievementSound, Vector3.zero);
        }
    }

    private void PlaySoundUsingSources(AudioClip sound)
    {
        for (int i = 0; i < _sources.Length; i++)
        {
            if (!_sources[i].isPlaying)
            {
                _sources[i].clip = sound;
                _sources[i].Play();
                return;
            }
        }
    }

    /// <summary>
    /// At most one due sound plays per frame, because the loop stops after removing it. Two sounds
    /// due in the same frame play on consecutive frames. The break also keeps the removal from
    /// shifting the index past the next entry.
    /// </summary>
    void Update()
    {
        for ( int i = 0; i < sounds.Count; i++ ){
            Sound sound = sounds[i];
            if ( sound.Update () ){
                PlaySoundUsingSources(sound.clip);
            }
            if ( sound.IsComplete () ){
                sounds.Remove( sound );
                break;
            }
        }
    }

    /// <summary>
    /// A one-shot timer on unscaled real time. With a delay of 0.5 at time 10, playTime is 10.5.
    /// Update returns true exactly once, on its first call after 10.5, and the entry then counts as
    /// complete.
    /// </summary>
    private class Sound 
    {
        private bool complete;
		private float playTime;
		public AudioClip clip;
		
		public Sound (AudioClip sound, float delay)
        {
			clip = sound;
			complete = false;
			playTime = Time.realtimeSinceStartup + delay;
		}
		public bool IsComplete(){
			return complete;
		}
		public bool Update(){
			if ( !complete ){
				if ( Time.realtimeSinceStartup > playTime ){
					complete = true;
					return true;
				}
			}	
			return false;
		}
	}
}
