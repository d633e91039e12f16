/*
 * Holds static progress data for the current user: leaderboards, achievements and blobs, saved
 * under a PlayerPrefs key prefix plus the user id. Awake sets up a persistent first instance and
 * calls the overridable instance Init. The static Init(prefix, ...) must run before any other
 * static accessor, because it sets the prefix, reads the stored user id and loads every item.
 * Accessors index the arrays by int id. Score and achievement updates mark the item as not
 * submitted and save it.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProgress : MonoBehaviour{
	 protected static PlayerProgress _this;

	 protected static string USER_ID_KEY = "uid";
	 protected static string _current_user_id = string.Empty;
	 
	 protected static Leaderboard[] _leaderboards = new Leaderboard[(0)];
	 
	 protected static Achievement[] _achievements = new Achievement[(0)];
	 
	 protected static Blob[] _blobs = new	Blob[(0)];
	 
	 public bool checkForInstance = true;
	 protected static string PLAYER_PREFS_PREFIX;
	 private	static PLAYER_PROGRESS_STATE _state = PLAYER_PROGRESS_STATE.OFFLINE;
	 private static bool _mustDownload;
	 private static bool _mustUpload;
	 private static bool _isProcessing;
	 private static int _current;
	 
	 public virtual  void Awake()
	{
		// Unity's object-to-bool check treats a destroyed instance as absent, so a new object can
		// take over.
		if(!_this)
		{
			_this = this;
		}
		else
		{
			// With checkForInstance false, a second object also survives and runs Init, while
			// _this still points to the first.
			if(checkForInstance)
			{
				Destroy(gameObject);
				return ;
			}
		}
		DontDestroyOnLoad(gameObject);
		Init();
	}

	public virtual void Init()
	{
	}
	
	public  static string GetKeyPefix()
	{
		// For example, prefix "dm" and user id "42" give "dm42_". Before the static Init runs, the
		// prefix is null, which string concatenation treats as empty.
		return (((PLAYER_PREFS_PREFIX + _current_user_id) + "_"));
	}
		
	public  static void Init(string prefix, Leaderboard[] leaderboards, Achievement[] achievements, Blob[] blobs)
	{
		PLAYER_PREFS_PREFIX = prefix;
		// The user id is read from the prefix plus "uid" and falls back to empty when none is
		// stored.
		_current_user_id = PlayerPrefs.GetString((PLAYER_PREFS_PREFIX + USER_ID_KEY), (string.Empty));
		_leaderboards = leaderboards;
		_achievements = achievements;
		_blobs = blobs;
		// Load goes through achievements, then leaderboards, then blobs, calling Load on each
		// item.
		Load();
	}
	 
	private static void  Load()
	{
		foreach(Achievement achievement in _achievements){
			achievement.Load();
		}
		foreach(Leaderboard leaderboard in _leaderboards){
			leaderboard.Load();
		}
		foreach(Blob blob in _blobs){
			blob.Load();
		}
	}
	
	public  static void NewHighScore(int leaderboard, long value)
	{
		// Only a strictly higher value replaces the score, so repeating the same score does not
		// re-save it or mark it unsubmitted. There is no bounds check, so a bad index throws.
		if((value > _leaderboards[leaderboard].score))
		{
			_leaderboards[leaderboard].score = value;
			_leaderboards[leaderboard].isSubmit = false;
			_leaderboards[leaderboard].Save();
		}
	}

	public static int GetScore(int id)
	{
		// The cast truncates the stored long score to int.
		return (int)_leaderboards[id].score;
	}

	public static int GetTotalScore()
	{
	    int result = 0;
	    for (int i = 0; i < _leaderboards.Length; i++)
	    {
	        result += GetScore(i);
	    }
	    return result;
	}

	public  static bool UnlockAchievement(int achievement)
	{
		// Returns true only on the first unlock. Later calls change nothing and return false.
		if(!(_achievements[achievement].isUnlock))
		{
			_achievements[achievement].isUnlock = true;
			_achievements[achievement].isSubmit = false;
			_achievements[achievement].Save();
			return true;
		}
		return (false);
	}
	
	public  static bool IsUnlockAchievement(int achievement)
	{
		// Only the upper bound is checked, so a negative index still reaches the array access and
		// throws.
		if((achievement > (_achievements.Length - 1)))
		{
			return (false);
		}
		return _achievements[achievement].isUnlock;
	}
	
	public  static string GetAchievementTitle(int achievement)
	{
		if((achievement > (_achievements.Length - 1)))
		{
			return (string.Empty);
		}
		return _achievements[achievement].title;
	}
	 
	public  static string GetAchievementDescription(int achievement)
	{
		if((achievement > (_achievements.Length - 1)))
		{
			return (string.Empty);
		}
		return _achievements[achievement].description;
	}

	public  static void SetBlobValue(int id1, int id2, string value)
	{
		_blobs[id1].SetValue(id2, value);
	}
	
	public  static void SetBlobValueInt(int id1, int id2, int value)
	{
		// Values are stored as strings. The int and float helpers write with ToString and read
		// back through parseInt and parseFloat.
		SetBlobValue(id1, id2, value.ToString());
	}

	public  static void SetBlobValueFloat(int id1, int id2, float value)
	{
		SetBlobValue(id1, id2, value.ToString());
	}

	public  static string GetBlobValue(int id1, int id2)
	{
		return _blobs[id1].GetValue(id2);
	}

	public  static int GetBlobValueInt(int id1, int id2)
	{
		return UnityScript.Lang.UnityBuiltins.parseInt(GetBlobValue(id1, id2));
	}

	public  static float GetBlobValueFloat(int id1, int id2)
	{
		return UnityScript.Lang.UnityBuiltins.parseFloat(GetBlobValue(id1, id2));
	}
}
