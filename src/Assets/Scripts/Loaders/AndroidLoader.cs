/*
 * Shows a sequence of splash images, fading each one in, holding it, then fading it out, and
 * finally loads a scene additively and destroys itself. Start replaces the inspector textures with
 * three PNGs read from StreamingAssets plus one inspector texture, and Update does nothing until
 * this is done. Update counts a timer down through each image's cycle, and a touch shortens the
 * current image. The last image also fades in the logo and the text.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AndroidLoader : MonoBehaviour
{
	public float displayTime = 2.0f;
	
	public float fadeTime = 1.0f;
	
	public float minFadeTime = 0.5f;
	
	public string sceneName;
	
	public GameObject logo;
	
	public GameObject dirt;
	
	public GameObject text;
	
	public Texture[] _splashTextures;
	
	/// <summary>
	/// Counts down through one cycle of fadeTime*2+displayTime; with fade 1 and display 2 it runs
	/// 4→3 fade-in, 3→1 hold, then 1→0 fade-out.
	/// </summary>
	private float _time;

	private int _currentTexture;

	private float _aspect;
	
	private bool _canShow = true;
	
	private bool _clickFlag;

	public virtual void Awake()
	{
	    _time = fadeTime * 2 + displayTime;
		logo.active = false;
		text.active = false;
	}

	public virtual IEnumerator Start()
	{
		_canShow = false;
		// Read before the array is replaced, so the inspector array needs at least three entries;
		// this texture goes in the last slot.
		Texture builtInSplash = _splashTextures[2];
		_splashTextures = new Texture[4];
		WWW www = new WWW("file://" + Application.dataPath + "/StreamingAssets/00.png");
		yield return www;

		// A failed load is only logged and leaves its slot null, which SetNextTexture then skips.
		if (www.error == null)
		    _splashTextures[0] = www.texture;
		else
		 	Debug.Log(www.error);

		www = new WWW("file://" + Application.dataPath + "/StreamingAssets/01.png");
		yield return www;

		if (www.error == null)
		    _splashTextures[1] = www.texture;
		else
		 	Debug.Log(www.error);
		
		www = new WWW("file://" + Application.dataPath + "/StreamingAssets/02.png");
		yield return www;

		if (www.error == null)
		    _splashTextures[2] = www.texture;
		else
		 	Debug.Log(www.error);
		
		_canShow = true;

		_splashTextures[3] = builtInSplash;
		StartShow();
	}

	public virtual void StartShow()
	{
		_aspect = 1f * Screen.width / Screen.height;
		_currentTexture = 0;

		var orthoScale = 1f * Screen.width / 1024;
		var width = logo.guiTexture.pixelInset.width * orthoScale;
		var height = logo.guiTexture.pixelInset.height * orthoScale;

		logo.guiTexture.pixelInset = new Rect(logo.guiTexture.pixelInset.x, logo.guiTexture.pixelInset.y, width, height);

		// SetNextTexture increments first, so the first image shown is the one at index 1.
		SetNextTexture();
	}

	public virtual void Update()
	{
		if (!_canShow)
			return;

		// Touches on the last image are ignored; the flag stays set until Click clears it or the
		// next image resets it.
		if (_clickFlag && _currentTexture < _splashTextures.Length - 1)
			Click();
		
		_time -= Time.deltaTime;
		InputUpdate(Time.deltaTime);
		
		if (_time <= 0)
		{
			_time = fadeTime * 2 + displayTime;
			SetNextTexture();
		}
		
		if (_time > fadeTime + displayTime)
		{
			guiTexture.color = new Color( 0.5f, 0.5f, 0.5f, 0.5f * (fadeTime * 2 + displayTime - _time) / fadeTime);
			if (_currentTexture == _splashTextures.Length - 1)
			{
				logo.guiTexture.color = guiTexture.color;
				text.guiText.material.color = new Color(1, 0.9647059f, 0, (fadeTime * 2 + displayTime - _time) / fadeTime);
			}
		}
		else if (_time > fadeTime)
		{
			// The last image stops at its hold phase: the scene load starts there, and disabling
			// the component stops further Update calls.
			if (_currentTexture == _splashTextures.Length - 1)
			{
				StartCoroutine(LoadApplication());
				enabled = false;
			}
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
		else
			guiTexture.color = new Color(0.5f, 0.5f, 0.5f, 0.5f * _time / fadeTime);
	}

	private void SetNextTexture()
	{
		_currentTexture++;
		if (_currentTexture == _splashTextures.Length - 1)
		{
			logo.active = true;
			text.active = true;
		}
		
		if (_currentTexture >= _splashTextures.Length)
		{
			StartCoroutine(LoadApplication());
		}
		else
		{
			var tex = _splashTextures[_currentTexture];
			// Null slots are skipped by recursing to the next index.
			if (!tex)
			{
				SetNextTexture();
				return;
			}
			
			guiTexture.texture = tex;
				
			var texAspect 			= 1f * tex.width / tex.height;
		
			// The last image covers the screen and may be cropped, while the others fit inside it.
			// On a 1280x800 screen, a 1024x1024 image becomes 800x800 for the others and 1280x1280
			// for the last.
			var cof                 = _currentTexture == _splashTextures.Length - 1 ? 1f : -1f;
			
			var width = 0f;
			
			var height = 0f;
			
			if (texAspect * cof < _aspect * cof)
			{
				width = Screen.width;
					
				height = 1f * Screen.width / tex.width * tex.height;
			}
			else
			{
				height = Screen.height;
					
				width = 1f * Screen.height / tex.height * tex.width;
			}
				
			guiTexture.pixelInset = new Rect(-width * 0.5f, -height * 0.5f, width, height);
			
			guiTexture.color    = new Color(0.5f, 0.5f, 0.5f, 0);
		}
		
		_clickFlag = false;
	}

	private IEnumerator LoadApplication()
	{
	    for (int i = 0; i < _splashTextures.Length; i++)
	        _splashTextures[i] = null;
	    _splashTextures = null;
		AsyncOperation async = Application.LoadLevelAdditiveAsync(sceneName);
		yield return async;
	    
	    Destroy(gameObject);
	    Destroy(dirt);
        Destroy(logo);
        Destroy(text);
	}

	private void Click()
	{
		// A touch in the first minFadeTime of a fade-in leaves the flag set, so Update retries it
		// on later frames.
		if (_time > fadeTime * 2 + displayTime - minFadeTime)
			return;
		
		if (_time > fadeTime + displayTime)
		{
			// Mirrors the fade-in into the fade-out at the same alpha: with a cycle of 4 and a
			// fade of 1, _time 3.2 becomes 0.8, and both give alpha 0.4.
			_time = fadeTime * 2 + displayTime - _time;
			_clickFlag = false;
		}
		else if (_time > fadeTime)
		{
			// During the hold, jumps straight to the start of the fade-out.
			_time = fadeTime;
			_clickFlag = false;
		}
	}

	private void InputUpdate(float deltaTime)
	{
		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
				_clickFlag = true;
		}
	}

	
}
