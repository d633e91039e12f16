/*
 * Counts red and green zones in shared static totals and reacts when an object enters a zone
 * during the destruction phase. A red zone ends the level and paints the entering object and the
 * zone's objects red. A green zone activates the events on its objects, plays their audio, then
 * fades its circle out and destroys itself. Reset must run before any zone's Start, since Start
 * increments the shared counters.
 */
using UnityEngine;

[System.Serializable]
public class AcivatedStruct {
	public int greenCount;
	public int redCount;
	public int greenActivatedCount;
	public int redActivatedCount;	

	public AcivatedStruct() {
		greenCount = 0;
		redCount = 0;
		greenActivatedCount = 0;
		redActivatedCount = 0;
	}
	
	/// <summary>
	/// Prints the red total and the green progress; redActivatedCount is not included.
	/// </summary>
	public override string ToString() {
		string text = "AcivatedStruct:";
		text += " red = " + redCount.ToString();
		text += ", green = " + greenActivatedCount.ToString() + "/" + greenCount.ToString() + ".";
		return text;
	}		
}

[System.Serializable]
public class ZoneClass : MonoBehaviour {
	[System.NonSerialized] private static LevelGame _level;
	[System.NonSerialized] public static AcivatedStruct activatedCount;	
	public static void Reset() { activatedCount = new AcivatedStruct(); } 
	public UnityScript.Lang.Array objectsToDestroy = new UnityScript.Lang.Array();
	public ZONE_TYPE type = ZONE_TYPE.RED;
	[HideInInspector] public Renderer circleRenderer;
	private float _fadeOutTime = 0;
	
	public virtual void Awake() {
		_level = (LevelGame)FindObjectOfType(typeof(LevelGame));
	}
	
	public virtual void Start() {
		if(type == ZONE_TYPE.RED)
			activatedCount.redCount++;
		else
		if(type == ZONE_TYPE.GREEN)
			activatedCount.greenCount++;
	}


	public virtual void OnTriggerEnter(Collider other) {
		if(true == LevelGame.IsAeroBomb() || false == LevelGame.IsDestruction())
			return;
	
		if(type == ZONE_TYPE.RED)
		{
			activatedCount.redActivatedCount++;
			_level.EndLevel(true, other.transform);
			// A collider without its own renderer is coloured through its parent's renderer.
			if(other.renderer)
				other.renderer.material.color = Color.red;
			else
				other.transform.parent.renderer.material.color = Color.red;
				
			SetZoneObjectsRedColor();
		}
		else
		if(type == ZONE_TYPE.GREEN)
		{
			activatedCount.greenActivatedCount++;
			
			_fadeOutTime = 1;
			foreach(GameObject go in objectsToDestroy)
			{
				EventClass ec = go.GetComponent(typeof(EventClass)) as EventClass;
				if(ec != null)
					ec.Activate();
				
				if(SoundMusic.IsOnSound() && go.audio != null)
				{
					go.audio.Play();
				}
			}
		}
		
		// An out-of-range type matches neither branch on later triggers, so each zone reacts at
		// most once.
		type = (ZONE_TYPE)(-1);
	}

	private void SetZoneObjectsRedColor()
	{
		foreach(GameObject go in objectsToDestroy)
		{
			Material[] mats = go.renderer.materials;
			foreach(Material m in mats)
				m.color = Color.red;
			go.renderer.materials = mats;
		}
	}

	public static AcivatedStruct GetActivatedCount() { return activatedCount; }
	public virtual void Update()
	{
		if(_fadeOutTime > 0)
		{
			_fadeOutTime -= Time.deltaTime;			
			if(_fadeOutTime <=0)
				Destroy(gameObject);
			else
			{
				Color color = circleRenderer.material.color;
				// Alpha falls from 0.5 to 0 over the one-second fade.
				color.a = .5f*_fadeOutTime;
				circleRenderer.material.color = color;
			}
		}
	}
}
