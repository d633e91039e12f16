/*
 * Keeps one persistent music player and stores the music and sound on/off settings through
 * AM_Code, with both defaulting to on. Static calls set _currentMusic, and UpdateClip on the
 * single instance then picks the matching clip: 0 for the menu, 1 for level music, and -1 or -2
 * for the level-end clips. While level music plays, Update fades the volume in and schedules
 * random ambient noises through Sound.
 */
using UnityEngine;

[System.Serializable]
public class SoundMusic : MonoBehaviour
{
	public Sound soundPrefab;
	public AudioClip[] locationMusic;
	public AudioSource _audio;	
	[System.NonSerialized] private static SoundMusic _this;
	public bool checkForInstance = true;
	
	[System.NonSerialized] private static string _keyMusic = "am_d3d_music";
	[System.NonSerialized] private static string _keySound = "am_d3d_sound";
	
	public static bool IsOnMusic() { return AM_Code.GetInt(_keyMusic, 1) != 0; }	
	public static bool IsOnSound() { return AM_Code.GetInt(_keySound, 1) != 0; }
	
	public static void ToggleMusic() {
		bool isOn = !IsOnMusic();
		AM_Code.SetInt(_keyMusic, isOn ? 1 : 0);
		SetMusic(isOn);
	}
	
	public static void ToggleSound() {
		bool isOn = !IsOnSound();
		AM_Code.SetInt(_keySound, isOn ? 1 : 0);
		SetSound(isOn);
		
		if(!isOn)
		{
			foreach(Sound s in FindObjectsOfType(typeof(Sound)))
				Destroy(s.gameObject);
		}
	}
	
	public virtual void Awake() {
		// Only the first instance becomes _this. A later instance is destroyed unless
		// checkForInstance is off; if it survives, static calls still go to the first instance.
		if(_this)
		{
			if(checkForInstance)
		    {
				Destroy(gameObject);
		        return;
		    }
		}
		else
			_this = this;
		
		DontDestroyOnLoad(gameObject);
	}
	
	public virtual void Start() {
		SetMusic(IsOnMusic());
	}

	private static void SetMusic(bool isON) {
		_this.UpdateClip();
	}

	private static void SetSound(bool isON) {
		_this.UpdateClip();
	}
	
	[System.NonSerialized] private static int _currentMusic = -1;
	public static void PlayMenuMusic()
	{
		if(!_this || _currentMusic == 0)
			return;
		
		_currentMusic = 0;
		_this.UpdateClip();
	}
	
	private float _pos;
	private float _fadeTime;
	
	private void UpdateClip() {
		AudioClip clip = null;
		
		if(IsOnMusic())
			if(_currentMusic >= 0)
			{
				// Values of 0 and above loop clip 0 or clip 1, and any value above 1 also gives
				// clip 1. Negative values play once: -1 plays clip 3 and -2 plays clip 2.
				clip = locationMusic[Mathf.Min(_currentMusic, 1)];
				_audio.loop = true;
			}
			else
			{
				clip = locationMusic[4 + _currentMusic];
				_audio.loop = false;
			}
		
		if(clip)
		{
			if(clip != _audio.clip)
				_audio.clip = clip;
			
			if(!_audio.isPlaying)
			{
				_audio.Play();
				
				if(_currentMusic == 1)
					_audio.time = _pos;
			}
		}
		else
			_audio.Stop();
	}
	
	public static void PlayLocationMusic(int location) {
		_currentMusic = 1;
		_this.UpdateClip();
	}
	
	public static void PlayLevelEnd(bool win) {
		_currentMusic = (win ? -1 : -2);
		_this._pos = _this._audio.time;
		_this._fadeTime = 1;
		_this.UpdateClip();
	}
	
	public virtual void OnApplicationPause(bool pause) {
		if(!IsOnMusic())
			return;
		
		if(pause)
		{
			_time = _audio.time;
			_audio.Stop();
		}
		else
		{
			_audio.Play();
			_audio.time = _time;
			_audio.Play();
		}
	}
	
	private float[] _noiseDelay = new float[] { 2, 0 };
	private int _prevId = -1;
	private float _time;
	
	public virtual void Update() {
		if(IsOnMusic() && _currentMusic == 1 && _fadeTime > 0)
		{
			// The volume rises from 0 to 1 over about 3.3 seconds, because _fadeTime starts at 1
			// and drops by 0.3 per second.
			_fadeTime = Mathf.Max(_fadeTime - Time.deltaTime*0.3f, 0);
			_audio.volume = 1 - _fadeTime;
		}		
		
		if(IsOnSound() && _currentMusic > 0)
		{
			for(int i = 0; i < 1; i++)
			{
				_noiseDelay[i] -= Time.deltaTime;
				if(_noiseDelay[i] < 0)
				{
					int id = 0;
					while(true)
					{
						// Each location owns five noise ids; for example, location 2 gives ids 10
						// to 14. The loop retries so the same noise is not played twice in a row.
						id = (int)(Random.value*5 + PlayerProgressDM3D.GetCurrentLocation()*5);
						if(id != _prevId)
							break;
					}
					
					_prevId = id;
					Sound snd = Sound.Noise(_prevId);
					snd.audio.panLevel = 0;
					// The next noise comes after 15 to 20 seconds.
					_noiseDelay[i] = Random.value*5 + 15;
				}
			}
		}
	}
}
