/*
 * Plays one-shot sound effects by cloning the Sound prefab held by the scene's SoundMusic,
 * positioning the clone and starting a clip on it. Static helpers map game events to fixed clip
 * indices, and Create returns null instead of a clone while the sound setting is off. Each clone's
 * Start waits for its clip's length and then destroys the clone.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Sound : MonoBehaviour
{
	[System.NonSerialized] private static Sound soundPrefab;
	public AudioClip[] explosionClip;
	public AudioClip[] setBombClip;
	public AudioClip[] menuClip;
	public AudioClip[] noiseClip;
	
	public virtual void Awake() {
	}
	
	private static Sound GetSoundPrefab() {
		if(soundPrefab == null)
			soundPrefab = (FindObjectOfType(typeof(SoundMusic)) as SoundMusic).soundPrefab;
		
		return soundPrefab;
	}
	
	private static Sound Create(Vector3 position, AudioClip clip) {
		if(!SoundMusic.IsOnSound())	
			return null;
		
		Sound snd = (Sound)Instantiate(GetSoundPrefab());		
		snd.transform.position = position;
		snd.audio.clip = clip;
		snd.audio.Play();
		
		return snd;
	}

	public static Sound Explode(Vector3 position, BOMB_TYPE bombType) {
		if(!SoundMusic.IsOnSound())	
			return null;
		
		// Ordinary bombs pick one of the first three explosion clips at random; nuclear bombs
		// always use the fourth.
		AudioClip clip = (bombType != BOMB_TYPE.NUCLEAR ? GetSoundPrefab().explosionClip[(int)(Random.value*3)] : GetSoundPrefab().explosionClip[3]);
		Sound snd = Create(position, clip);
		snd.gameObject.name = "nsnd";
		return snd;
	}

	public static Sound SetBomb(bool canSet) {
		Sound snd = Create(Vector3.zero, GetSoundPrefab().setBombClip[(canSet ? 0 : 1)]);
		// A pan level of zero plays the clip without 3D positioning.
		if(snd != null)
			snd.audio.panLevel = 0;
		return snd;
	}

	public static Sound SelectBomb() {
		return Create(Vector3.zero, GetSoundPrefab().setBombClip[2]);
	}

	public static Sound DelayBomb() {
		return Create(Vector3.zero, GetSoundPrefab().setBombClip[3]);
	}
	
	public static Sound BombBox(bool open) {
		return Create(Vector3.zero, GetSoundPrefab().menuClip[(open ? 0 : 1)]);
	}
	
	public static Sound Menu(bool open)
	{
		return Create(Vector3.zero, GetSoundPrefab().menuClip[(open ? 2 : 3)]);
	}
	
	public static Sound Noise(int id)
	{
		// Ids above 14 fall back to clip 14, so noiseClip needs at least 15 entries.
		return Create(Vector3.zero, GetSoundPrefab().noiseClip[Mathf.Min(id, 14)]);
	}
	
	public virtual IEnumerator Start() {
		// Instantiate does not run Start at once, so the clip that Create assigns is already in
		// place when its length is read here.
		yield return new WaitForSeconds(audio.clip.length);
		Destroy(gameObject);
	}
}
