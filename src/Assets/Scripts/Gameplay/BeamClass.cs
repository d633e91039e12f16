using UnityEngine;

[System.Serializable]
public partial class BeamClass : MonoBehaviour 
{
	//Ôëàã, ÷òî áàëêà óæå äîáàâëåíà â îáùèé ñïèñîê
	bool				isAdded = false;
	//Ôëàã, ÷òî áàëêó õîòÿ áû ðàç ïåðåðåçàëè
	bool				wasCut = false;
	
	public BEAM_TYPE	type;
	public float		width;
	
	//Äëèíà áàëêè, èçìåðÿåì Îò íåå ðàññòîÿíèå ê ñåðåäèíå áèòû
	//20-40-50-60-110	- Äëèíà áàëêè = 90 + 2 Øèðèíû áàëêè
	//80 10		- ðàñòîÿíèå îò (20)	äî ñåðåäèíû áèòû
	//10 30		- ðàñòîÿíèå îò (50)	äî ñåðåäèíû áèòû
	public float		startLength;
	public float		endLength;

	public int			index;
	
	public BombClass	bomb;
	
	public GameObject	startStrut;
	public GameObject	endStrut;
	
	BeamClass startBeam;
	BeamClass endBeam;
	
	//Ñïèñîê âñåõ áàëîê. static - òàê êàê äåéñòâóåò äëÿ âñåõ ýêçåìïëÿðîâ êëàññà, ïîÿâèòñÿ áåñêîíå÷íûé öèêë, åñëè óáðàòü static
	[System.NonSerialized] static public UnityScript.Lang.Array	allBeams = new UnityScript.Lang.Array();
	
	//Ìîæíî ëè ëîìàòü ýòó áàëêó. Íåóíè÷òîæèìûå áàëêè ìåøàþò ïðåðåçàòü (ëîâÿò âñïûøêó áîìáû)
	[System.NonSerialized] static bool _canBreak = false;
	
    //---------------------------------------
	public void Start () 
	{
        AddBeam();
	}
	
	//Äîáàâëÿåì áàëêó â ñïèñîê
    private void AddBeam()
    {
        if (isAdded)
            return;
        index = allBeams.Count;
        allBeams.Add(this);
        isAdded = true;//Óæå äîáàâèëè
    }

	//Óäàëÿåì áàëêó èç èãðû
	public virtual void Remove ()
	{
    	int		n;
		//Óäàëÿåì áàëêó èç îáùåãî ñïèñêà áàëîê
		for (n=0; n<allBeams.Count; n++)
			if (allBeams[n] == this)
			{
				allBeams.RemoveAt(n);//Óäàëèëè èç ñïèñêà
				break;
			}
		//Óäàëÿåì ýïîáèêå
		Destroy(gameObject);//Óäàëèëè èç âñåé èãðû
	}
	
	static float GetMass(BEAM_TYPE type, float length, float width, int strutCount)
	{
		//Ðàñ÷åò ìàññû riderbody áàëêè ïî ôîðìóëå (ïëîùàäü áàëêè(äëèíà íà øèðèíó) * ïîâåðõíîñòíàÿ ïëîòíîñòü) + (ïëîùàäü êóáèêà îêîíîê (óãîëîê øèðèíû áàëêè) * îáúåìíàÿ ïëîòíîñòü)
		float	mass = CONST.beamDensity[(int)type] * length * width * width;//Ïðèáàâëÿåì ìàññó áàëêè
		mass += strutCount * CONST.beamDensity[2] * width*width*width * 0.5f;//Ïðèáàâëÿåì ìàññó óãîëîê. óãîëîê 1, íî âåñèò, êàê 0.5 êóáèêà (òàê êàê åãî ñðåçàíà ïîëîâèíà)
		return mass;
	}

	static void SetupBeamRigidbody(Rigidbody beamRigidbody, float mass, Vector3 velocity, Vector3 angularVelocity)
	{
		beamRigidbody.mass = mass;
		beamRigidbody.velocity = velocity;
		beamRigidbody.angularVelocity = angularVelocity;	

		//Óìåíüøåííîå çàòóõàíèå
		beamRigidbody.drag = 0.5f;
		beamRigidbody.angularDrag = 0.5f;
		//Äîïîëíèòåëüíûå íàñòðîéêè ïîçâîëÿþùèå ïðîêà÷àòüñÿ ñêâîçü áåòîííûå áëîêè
		beamRigidbody.interpolation = RigidbodyInterpolation.Interpolate;	
		beamRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	}
	
	
	//Ñîçäàâàåì áàëêó íà êèíáæåêòå ÑÅÍÓ
	static public BeamClass CreateBeam(BeamParameter @params, Transform parent) 
	{
		//Ñîçäàåì äâå óãîëêè
		GameObject startStrut = null;
		GameObject endStrut = null;
		if (@params.isStrut)
		{
			LevelGame game = (LevelGame)UnityEngine.Object.FindObjectOfType(typeof(LevelGame));
			startStrut = (GameObject)UnityEngine.Object.Instantiate(game.triangleEndPrefab);
			endStrut = (GameObject)UnityEngine.Object.Instantiate(game.triangleEndPrefab);	
		}

		//Ïåðåìåííàÿ check äîáàâëÿåòñÿ äëÿ òîãî, ÷òîáû îíà âñåãäà áûëà ðàçíàÿ. Äâå áàëêè ñ îäèíàêîâûì Random.value îáúåäèíÿþòñÿ â îäíó.
		float check = Random.value;
		return CreateBeam(0 + check, @params.length + check, @params.width, @params.type, @params.position, @params.rotation, Vector3.zero, Vector3.zero, parent, startStrut, endStrut, 0, 0);
	}
	
	//Ñîçäàåì áàëêó íà îñíîâå äðóãîé
	static BeamClass CreateBeam(bool isStart, float lengthBeam, BeamClass parentBeam)
	{
		Vector3 pos = parentBeam.transform.position;//Êîîðäèíàòà öåíòðà ðîäèòåëüñêîé áàëêè
		Vector3 delta = parentBeam.transform.up * 0.5f * (parentBeam.endLength - parentBeam.startLength - lengthBeam);
		
		float startLength = parentBeam.startLength;
		float endLength = parentBeam.endLength;
		
		if (isStart)
		{
			endLength = startLength + lengthBeam;
			pos -= delta;
		}
		else	
		{
			startLength = endLength - lengthBeam;
			pos += delta;
		}
		return CreateBeam(startLength, endLength, parentBeam.width, parentBeam.type, pos,
			parentBeam.transform.rotation.eulerAngles, parentBeam.rigidbody.velocity,
			parentBeam.rigidbody.angularVelocity, parentBeam.transform.parent, isStart ? parentBeam.startStrut : null, isStart ? null : parentBeam.endStrut, 0, 0);
	}
	
	//Create the beam: mesh, material, box collider, rigidbody and the struts at its ends
	static BeamClass CreateBeam(float startLength, float endLength, float width, BEAM_TYPE type, Vector3 position, Vector3 rotation, Vector3 velocity, Vector3 angularVelocity, Transform parent, GameObject startStrut, GameObject endStrut, int unused1, int unused2)
	{
		GameObject obj = new GameObject();
		BeamClass beam = (BeamClass)obj.AddComponent(typeof(BeamClass));
		
		beam.type = type;
		beam.width = width;
		beam.startLength = startLength;
		beam.endLength = endLength;
		
		float beamLength = endLength - startLength;
		
		obj.name = "Beam_" + allBeams.Count.ToString("00");
		
		obj.transform.position = position;
		Quaternion beamRotation = obj.transform.rotation;
		beamRotation.eulerAngles = rotation;
		obj.transform.rotation = beamRotation;
		obj.transform.parent = parent;
		
		MeshFilter beamFilter = (MeshFilter)obj.AddComponent(typeof(MeshFilter));
		beamFilter.sharedMesh = (type == BEAM_TYPE.WOOD) ? CreateBeamClass.WoodMesh(startLength, endLength, width) : CreateBeamClass.SteelMesh(startLength, endLength, width);
		MeshRenderer beamRenderer = (MeshRenderer)obj.AddComponent(typeof(MeshRenderer));
		beamRenderer.sharedMaterial = LevelGame.GetMaterial((int)type);
		
		BoxCollider beamCollider = (BoxCollider)obj.AddComponent(typeof(BoxCollider));
		beamCollider.size = new Vector3(width, beamLength, width);
		beamCollider.material = LevelGame.GetPhysicMaterial((int)type);
		
		Rigidbody beamRigidbody = (Rigidbody)obj.AddComponent(typeof(Rigidbody));
		SetupBeamRigidbody(beamRigidbody, GetMass(type, beamLength, width, (startStrut?1:0) + (endStrut?1:0)), velocity, angularVelocity);
		
		beam.startStrut = startStrut;
		if (beam.startStrut)
		{
			beam.startStrut.transform.parent = obj.transform;
			beam.startStrut.transform.localPosition = new Vector3(0, -beamLength * 0.5f - 0.5f * width, 0);
			Quaternion startStrutRotation = beam.startStrut.transform.localRotation;
			startStrutRotation.eulerAngles = new Vector3(0, -180, 180);
			beam.startStrut.transform.localRotation = startStrutRotation;
			beam.startStrut.transform.localScale = new Vector3(width, width, width);
			if (beam.startStrut.renderer)
				beam.startStrut.renderer.sharedMaterial = LevelGame.GetMaterial((int)BEAM_TYPE.TNT);
		}
		
		beam.endStrut = endStrut;
		if (beam.endStrut)
		{
			beam.endStrut.transform.parent = obj.transform;
			beam.endStrut.transform.localPosition = new Vector3(0, beamLength * 0.5f + 0.5f * width, 0);
			Quaternion endStrutRotation = beam.endStrut.transform.localRotation;
			endStrutRotation.eulerAngles = Vector3.zero;
			beam.endStrut.transform.localRotation = endStrutRotation;
			beam.endStrut.transform.localScale = new Vector3(width, width, width);
			if (beam.endStrut.renderer)
				beam.endStrut.renderer.sharedMaterial = LevelGame.GetMaterial((int)BEAM_TYPE.TNT);
		}
		
		beam.AddBeam();
		return beam;
	}
	
	//Óñòàíàâëèâàåì ïîçèöèþ, ðàçìåð è øèíó. Èñïîëüçóåòñÿ äëÿ ïîñëå ïðåðåçàíèÿ.
	void SetupPositionAndPhysic(BeamClass parentBeam)
	{
		transform.position = parentBeam.transform.position - parentBeam.transform.up * 0.5f * (parentBeam.endLength + parentBeam.startLength - (endLength + startLength));
		transform.rotation = parentBeam.transform.rotation;
		
		rigidbody.velocity = parentBeam.rigidbody.velocity;
		rigidbody.angularVelocity = parentBeam.rigidbody.angularVelocity;
	}

	
	//Ñîçäàåì ñëîìàííóþ áàëêó
	static BeamClass CreateBendBeam(float bendPosition, int bendRotation, BeamClass parentBeam)
	{
		//Ñîçäàåì áàçîâûé îáúåêò äëÿ áàëêè
		GameObject obj = new GameObject();
		
		//Ñîçäàåì íîâóþ áàëêó
		BeamClass beam = (BeamClass)obj.AddComponent(typeof(BeamClass));
		
		//Çàïîëíÿåì ïàðàìåòðû
		beam.type = parentBeam.type;
		beam.width = parentBeam.width;
		//Äëÿ ñëîìàíûõ áàëîê ýòè ïàðàìåòðû ÷èñòî ôèêòèâíûå - íóæíû äëÿ ñîçäàíèÿ áàëîê. Îíè íå èñïîëüçóþòñÿ.
		beam.startLength = parentBeam.startLength;
		beam.endLength = parentBeam.endLength;
		
		float beamLength = beam.endLength - beam.startLength;
		
		obj.name = "Beam_" + allBeams.Count.ToString("00");
		
		//Óñòàíàâëèâàåì ïîçèöèþ è íàïðàâëåíèå
		obj.transform.position = parentBeam.transform.position;
		obj.transform.rotation = parentBeam.transform.rotation;
		obj.transform.parent = parentBeam.transform.parent;
		
		//Òåêñòóðà
		SkinnedMeshRenderer beamRenderer = (SkinnedMeshRenderer)obj.AddComponent(typeof(SkinnedMeshRenderer));
		beamRenderer.material = LevelGame.GetMaterial((int)beam.type);
		beamRenderer.updateWhenOffscreen = true;
		
		//Ñîçäàåì äåôîðìèðóþùèå êîñòè.
			
		//Ðàâíîì ëèòîìó ÷èñëó. Ñìîòðèò íà áàëêó ñâåðõó âíèç. Ðàñòåò ïðè ïåðåìåùåíèè ââåðõ.
		float startBoneDistance = (beamLength / 2) + bendPosition;
		
		GameObject startObj = new GameObject("Start Bone");
		startObj.transform.position = obj.transform.position;
		startObj.transform.rotation = obj.transform.rotation;
		startObj.transform.parent = obj.transform;
		startObj.transform.localPosition = new Vector3(0,  bendPosition / 2 - beamLength / 4, 0);

		BoxCollider startCollider = (BoxCollider)startObj.AddComponent(typeof(BoxCollider));
		startCollider.size = new Vector3(beam.width, startBoneDistance, beam.width);
		startCollider.material = LevelGame.GetPhysicMaterial((int)beam.type);
		
		//Ñîçäàåì ðèäåðáîäè è êîëëàéäåð äëÿ êîñìè
			
		//Ðàñ÷åò ìàññû riderbody áàëêè
		Rigidbody startRigidbody = (Rigidbody)startObj.AddComponent(typeof(Rigidbody));
		SetupBeamRigidbody(startRigidbody, GetMass(beam.type, startBoneDistance, beam.width, beam.startStrut?1:0), parentBeam.rigidbody.velocity, parentBeam.rigidbody.angularVelocity);//Íàñòðàèâàåì ðèäåðáîä
		
		
		//Ðàâíîìó ÷èñëó ïðîôèëåé áîëüøæå äëèíû ÷åì ïðîôèëåé íèæíåé êîñòè. Ñìîòðèò íà áàëêó ñâåðõó âíèç. Åùå áîëüøå ïðè ïåðåìåùåíèè ââåðõ.
		float endBoneDistance = beamLength / 2 - bendPosition;
		GameObject endObj = new GameObject("End Bone");
		endObj.transform.position = obj.transform.position;
		endObj.transform.rotation = obj.transform.rotation;
		endObj.transform.parent = obj.transform;
		endObj.transform.localPosition = new Vector3(0, bendPosition / 2 + beamLength / 4, 0);

		BoxCollider endCollider = (BoxCollider)endObj.AddComponent(typeof(BoxCollider));
		endCollider.size = new Vector3(beam.width, endBoneDistance, beam.width);
		endCollider.material = LevelGame.GetPhysicMaterial((int)beam.type);
				
		Rigidbody endRigidbody = (Rigidbody)endObj.AddComponent(typeof(Rigidbody));
		SetupBeamRigidbody(endRigidbody, GetMass(beam.type, endBoneDistance, beam.width, beam.endStrut?1:0), parentBeam.rigidbody.velocity, parentBeam.rigidbody.angularVelocity);//Íàñòðàèâàåì ðèäåðáîä
			
		//Ñîçäàåì ñâÿçü èç ñåðåäèíû áèòîé áàëêè (Y áàëêè ðàâíî 0)
		HingeJoint joint = (HingeJoint)startObj.AddComponent(typeof(HingeJoint));
		joint.connectedBody = endRigidbody;
		joint.anchor = CONST.bombRotationPosition[bendRotation] * beam.width / 2 + new Vector3(0, (startBoneDistance / 2), 0);//beam.width / 2 - ðàññòîÿíèå îò öåíòðà áàëêè äî êðàÿ. Çìåñùàåì íà ïîëîâèíó, òàê êàê ïåíäåëü ïîâîðà÷èâàåòñÿ íå íà 90 ãðàäóñîâ
		joint.axis = Vector3.Cross(Vector3.up, CONST.bombRotationPosition[bendRotation]);
		
		//Ðàçâîðîò áóôåðà â çàâèñèìîñòè îò ðàñïîëîæåíèÿ áîìáû.
		joint.useSpring = true;
		int spring = 100000;
		JointSpring _spring = joint.spring;
		_spring.spring = spring;
		joint.spring = _spring;
		
		float targetPosition = -CONST.bendAngle;
		JointSpring _springTarget = joint.spring;
		_springTarget.targetPosition = targetPosition;
		joint.spring = _springTarget;
		
		//Ìàòðèöà äëÿ ñêèíà
		Matrix4x4[] bindPoses = new Matrix4x4[2];
		bindPoses[0] = startObj.transform.worldToLocalMatrix * obj.transform.localToWorldMatrix;
		bindPoses[1] = endObj.transform.worldToLocalMatrix * obj.transform.localToWorldMatrix;
	
		//Ïðèñâàèâàåì ìåøó ðàíåå íàïèñàííîå (ñîçäàííîå) ñêðèïòîì CreateBeamClass
		beamRenderer.sharedMesh = CreateBeamClass.SteelBendMesh(beam.startLength, beam.endLength, bendPosition, beam.width);
		beamRenderer.sharedMesh.bindposes = bindPoses;
		beamRenderer.bones = new Transform[] {startObj.transform, endObj.transform};
		
		//Ñîçäàåì óãîëêè óïðî÷íåíèå ïîëîìàííóþ áàëêó
		//Óãîëêè â ñëîìàííîé áàëêå
		beam.startStrut = parentBeam.startStrut;
		if (beam.startStrut)
		{
			beam.startStrut.transform.parent = startObj.transform;
			beam.startStrut.transform.localPosition = new Vector3(0, -startBoneDistance * 0.5f - 0.5f * beam.width, 0);
			Quaternion startStrutRotation = beam.startStrut.transform.localRotation;
			startStrutRotation.eulerAngles = new Vector3(0, -180, 180);
			beam.startStrut.transform.localRotation = startStrutRotation;
			beam.startStrut.transform.localScale = new Vector3(beam.width, beam.width, beam.width);
		}
		
		beam.endStrut = parentBeam.endStrut;
		if (beam.endStrut)
		{
			beam.endStrut.transform.parent = endObj.transform;
			beam.endStrut.transform.localPosition = new Vector3(0, endBoneDistance * 0.5f + 0.5f * beam.width, 0);
			Quaternion endStrutRotation = beam.endStrut.transform.localRotation;
			endStrutRotation.eulerAngles = Vector3.zero;
			beam.endStrut.transform.localRotation = endStrutRotation;
			beam.endStrut.transform.localScale = new Vector3(beam.width, beam.width, beam.width);
		}
		
		beam.AddBeam();
		return beam;
	}
	
	//Ñîçäåì íåïîðåçàííóþ áàëêó ñòîëüêîé æå äëèíîé êàê áûëà ïîðåçàííàÿ óæå
	static public void PreCutAll()
	{
		foreach (BeamClass beam in allBeams.ToBuiltin(typeof(BeamClass)))
		{
			if (beam.bomb != null && BombClass.CanCutBeam(beam.bomb.type, beam.type))
			{
				beam.PreCut(beam.bomb.GetPosition(), CONST.minBeamLength);
			}
		}
	}
	
	//Ñîçäàåì áàëêè ðàâíûå ïîðåçàíûì, íî íå ðàâíûå èñõîäíûì (Ïîòîìó, ÷òî áåòîí ðàçðóøèëñÿ íåìíîãî). Íóæíî äëÿ áîìá - èíà÷å áîìáû íå âçðûâàþòñÿ
	void PreCut(float position, float d)
	{
		//Ïåðâàÿ áàëêà. Ñàìàÿ ðàñïðîñòðàíåííàÿ áàãà - endLength != startLength + lengthBeam (òàêîãî áûòü íå äîëæíî)
		startBeam = CreateBeam(true, (endLength - startLength)*0.5f + position - d, this);
		//Òóò óäàëÿåì è ïåðåçàäàåì áàëêó, ÷òîáû ëèøíèå ôèçè÷åñêèå ýôôåêòû, óñòàíîâëåííûå äâèãàòåëåì, çàâåëèñü ñíîâà. Ôèçè÷åñêèé äâèæîê äâèãàòüñÿ íå äîëæåí - çíàíèå ýòèõ àëãîðèòìîâ î÷åíü ïîìîãëî áû # Debug.Log(isSleeping());.
		if (startBeam)
		{
			startBeam.Remove();
			//Ñîçäàåì çàíîâî
			startBeam = CreateBeam(true, (endLength - startLength)*0.5f + position - d, this);
			startBeam.gameObject.active = false;
		}
		
		//Âòîðàÿ áàëêà. Ñàìàÿ ðàñïðîñòðàíåííàÿ áàãà - endLength != startLength + lengthBeam (òàêîãî áûòü íå äîëæíî)
		endBeam = CreateBeam(false, (endLength - startLength)*0.5f - position - d, this);
		//Òóò óäàëÿåì è ïåðåçàäàåì áàëêó, ÷òîáû ëèøíèå ôèçè÷åñêèå ýôôåêòû, óñòàíîâëåííûå äâèãàòåëåì, çàâåëèñü ñíîâà. Ôèçè÷åñêèé äâèæîê äâèãàòüñÿ íå äîëæåí - çíàíèå ýòèõ àëãîðèòìîâ î÷åíü ïîìîãëî áû # Debug.Log(isSleeping());.
		if (endBeam)
		{
			endBeam.Remove();
			//Ñîçäàåì çàíîâî
			endBeam = CreateBeam(false, (endLength - startLength)*0.5f - position - d, this);
			endBeam.gameObject.active = false;
		}
	}
	
	//Ïåðåçàåì áàëêó (òîãäà, êîãäà îíà íå îòìû÷èòü). Íîâûå áàëêè ñîçäàþòñÿ ðàíåå, ÷åì óäàëÿåòñÿ ñòàðàÿ, äëÿ áîìáû, êîòîðàÿ óæå çíàåò, ÷òî áàëêà ïåðåðåçàíà, íî ëåòèò òóíäà, ãäå íåò áàëîê. Èíà÷å íåò âùïûøêè. Íî íîâûå áàëêè ðàíöå ñòàðûõ äîëæíû óäàëèòüúñÿ (åñëè áîìáû óæå òàì íåò).
	public virtual BeamClass[] Cut(float position)
	{
		return Cut(position, false);
	}
	
	//Ïåðåçàåì áàëêó (òîãäà, êîãäà îíà íå îòìû÷èòü). Íîâûå áàëêè ñîçäàþòñÿ ðàíåå, ÷åì óäàëÿåòñÿ ñòàðàÿ, äëÿ áîìáû, êîòîðàÿ óæå çíàåò, ÷òî áàëêà ïåðåðåçàíà, íî ëåòèò òóíäà, ãäå íåò áàëîê. Èíà÷å íåò âùïûøêè. Íî íîâûå áàëêè ðàíöå ñòàðûõ äîëæíû óäàëèòüúñÿ (åñëè áîìáû óæå òàì íåò).
	public virtual BeamClass[] Cut(float position, bool isExplosion)
	{
		//È íîâûå áàëêè, è áîìáà áóäóò ñîçäàíû ðàáüøå êîíöà óíè÷òîæåíèÿ òåêóùåé áàëêè. Òàê, ÷òîáû íèêàêèõ âùïûøåê ó áîìáû äî åå "çàñúåäàíèÿ"
		float		d = 0;
		if (isExplosion)
			d = CONST.minBeamLength;
		
		if (!isExplosion)
			PreCut(position, d);
		
		//Óíè÷òîæàåì áàëêó ÷åðåç âçðûâ, åñëè : binb != null && shortBeam != null ñåé÷àñ && òî÷êà ðàçðóøåíèÿ áèòîé (longBeam) áàëêè èïîëîæåíèå áîìáû ïîðàñòîßíèå ìàëî íå ñóììèðîâàë, òàê êàê â íîðìå longBeam.startLength + shortBeam.lenth != longBeam.endLength, à lenth ìîæåò ðàñòè èç-çà íåïðàâèëüíîãî CONST.minBeamLength, è ïðîìàõíóëñÿ. Ñåé÷àñ òî÷íî, íåêîòîðûå Color32 ìîãóò áûòü â ñâîñòâå float, à íå byte. ÊÑÒÀÒÈ Ëèøíèå \"ïðîâåðêè \"íà òî, ÷òî â ñëîêÿííîé áàëêå åñòü áîìáà\")
		if (bomb && (bomb.transform.parent == transform) && Mathf.Abs(bomb.GetPosition() - position) < (d + CONST.minBeamLength * 1.5f))
		{	
			//Âîñïîëüçóåìñÿ òåì, ÷òî áàëêà áóäåò ñëîæåíà òàê, ÷òîáû äâå ñòàðûå òî÷êè ðàçðóøåíèÿ êàæäîé áîìáû (íîâîé êîðîòêîé è ñòàðîé) íå âëåçëè â íîâûå ñëârÿíóòûå (ñòàðóþ áîëüøóþ)
			bomb.Explode();
			return new BeamClass[] {startBeam, endBeam};
		}

		//Óíè÷òîæàåì èñõîäíóþ áàëêó è ðàñïîëàãàåì íîâûå áàëêè ñîîòâåòñòâåííî.
		if (startBeam)
		{
			startBeam.SetupPositionAndPhysic(this);
			startBeam.gameObject.active = true;
		}
		
		if (endBeam)
		{
			endBeam.SetupPositionAndPhysic(this);
			endBeam.gameObject.active = true;
		}
		
		Remove();
		
		GameObject fire = null;
		if (CONST.NO_WOOD_BURN == false)
		{
			if (type == BEAM_TYPE.WOOD)
			{
				if (startBeam)
				{
					fire = (CONST.NO_FIRE == false) ? Prefabs.CreateFire() : null;
					if (fire)
					{
						fire.transform.parent = startBeam.transform;
						fire.transform.localRotation = Quaternion.identity;
						fire.transform.localPosition = new Vector3(0, (endLength - startLength) * 0.25f + (position - d) * 0.5f, 0);
					}
					
					GameObject burn = Prefabs.CreateBurn();
					burn.transform.parent = startBeam.transform;
					Quaternion burnRotation = burn.transform.localRotation;
					burnRotation.eulerAngles = new Vector3(0, 0, 0);
					burn.transform.localRotation = burnRotation;
					burn.transform.localPosition = new Vector3(0, (endLength - startLength) * 0.25f + (position - d) * 0.5f, 0);
					burn.transform.localScale = new Vector3(width + 0.01f, width + 0.01f, width + 0.01f);
				}
				
				if (endBeam)
				{
					fire = (CONST.NO_FIRE == false) ? Prefabs.CreateFire() : null;
					if (fire)
					{
						fire.transform.parent = endBeam.transform;
						fire.transform.localRotation = Quaternion.identity;
						fire.transform.localPosition = new Vector3(0, -(endLength - startLength) * 0.25f + (position + d) * 0.5f, 0);
					}
					
					GameObject burn = Prefabs.CreateBurn();
					burn.transform.parent = endBeam.transform;
					Quaternion burnRotation = burn.transform.localRotation;
					burnRotation.eulerAngles = new Vector3(180, 0, 0);
					burn.transform.localRotation = burnRotation;
					burn.transform.localPosition = new Vector3(0, -(endLength - startLength) * 0.25f + (position + d) * 0.5f, 0);
					burn.transform.localScale = new Vector3(width + 0.01f, width + 0.01f, width + 0.01f);
				}
			}
		}
		return new BeamClass[] {startBeam, endBeam};
	}
	
	//Ñãèáàåì áàëêó, âîçâðàùàåìûé áèò (ñàìûé êîðîòêèé èç áàëêè ñ èíäåêñîì 0, ÷òîáû \"äåôîðèìðèâîâàòü\" åå â ïîëîñêó)
	public virtual BeamClass Bend(float bendPosition, int bendRotation)
	{
		BeamClass newBeam;
		newBeam = CreateBendBeam(bendPosition, bendRotation, this);

		Remove();
		return newBeam;
	}
	
	//Âûäåëÿíèå áàëîê. Âîçâðàùàåò ïîëîæåíèå (Vector2-ñâÿçöà èç äâóõ ôëîàòîâ âìåñòî òðåõüõ). x-ïîëîæåíèå, y - ïîëîæåíèå (îò 1 äî 4)
	public virtual Vector2 GetBombPositionAndRotation(Vector3 point)
	{
		Vector3 v =	transform.worldToLocalMatrix.MultiplyPoint3x4(point);
		
		float bombHalfWidth = (endLength - startLength)*0.5f - CONST.minBeamLength * 1.5f;
		float bombPosition = Mathf.Clamp(v.y, -bombHalfWidth, bombHalfWidth);
		
		int		bombRotation;	
        float   c1 = v.x + v.z;
		float	c2 = v.x - v.z;
		
		if (c1 > 0)
		{
			if (c2 > 0)
				bombRotation = 1;
			else
				bombRotation = 2;
		}
		else
		{
			if (c2 > 0)
				bombRotation = 4;
			else
				bombRotation = 3;
		}
		return new Vector2(bombPosition, bombRotation);	
	}
	
	//Ìîæíî ëè ïîìåñòèòü áîìáó â ýòó áàëêó. Òî÷êà çàäàíà êîîðäèíàòîé ìèðà, ïåðåäàâàåìîé â ôóíêöèþ.
	public virtual bool CanSetBombInPosition(Vector3 point)
	{
		Vector2 p = GetBombPositionAndRotation(point);
		
		Vector3	pos = new Vector3(0, p.x, 0);
		//Ñóììèðóåì è íîðìèðóåì íå íà (2, à íà 1.5, ÷òîáû áîìáû ñòàâèëèñü â ó÷àñòêè ñ âîçìåùåííîé òî÷êîé)
		pos += CONST.bombRotationPosition[(int)p.y] * ((width + BombClass.WIDTH)* 0.5f);
		
		//Äëÿ íàäåæíîñòè ïðèìåíÿåì ñðàçó òðè ïðîâåðêè (â úåíòðå, ÷óòü íèæå óãîëêà è ÷óòü âûøå óãóëêà)
		bool canSet = !Physics.CheckSphere(transform.TransformPoint(pos - new Vector3(0, 0.11f, 0)), 0.018f, 1);
		if (canSet)
			canSet = !Physics.CheckSphere(transform.TransformPoint(pos + new Vector3(0, 0.11f, 0)), 0.018f, 1);
		if (canSet)
			canSet = !Physics.CheckSphere(transform.TransformPoint(pos), 0.018f, 1);
		return canSet;
	}
	
	
	//Ñäåëàòü áàëêè (âñå, êðîìå âûáðàííîé), ïîäõîäÿùèå ëþ áîìáå ïðîçðà÷íûìè
	static public void HideUnsuitable(BeamClass visibleBeam)
	{
		foreach (BeamClass beam in allBeams)
		{
			if (beam.type == BEAM_TYPE.UNBREAKABLE || beam.bomb != null)
				if (beam != visibleBeam)
				{
					beam.renderer.sharedMaterial = LevelGame.GetTransparentMaterial((int)beam.type);//otherBeam
					foreach (Transform sub in beam.transform)
					{
						if (sub.GetComponent(typeof(BombClass)) == null)//Ïðîâåðêà íå âçîðâàòü ðàíåå òîé áîìáû
							sub.renderer.sharedMaterial = LevelGame.GetTransparentMaterial((int)BEAM_TYPE.TNT);
					}
				}
		}
	}
	
	//Âåðíóòü âñå áàëêè â íîðìàëüíîå ñîñòîÿíèå (íåïðîçðà÷íîå)
	static public void UnhideAll()
	{
		foreach (BeamClass beam in allBeams)
		{
			beam.renderer.sharedMaterial = LevelGame.GetMaterial((int)beam.type);
			foreach (Transform sub in beam.transform)
			{
				if (sub.GetComponent(typeof(BombClass)) == null)//Ïðîâåðêà íå âçîðâàòü ðàíåå òîé áîìáû
					sub.renderer.sharedMaterial = LevelGame.GetMaterial((int)BEAM_TYPE.TNT);
			}
		}
	}
	
	//Íàñòðîèòü ðèäåðáîäè íà çàìîðîæåííûé èëè ðàçìîðîæåííûé ðåæèì. Èíà÷å äèçàëü - áàëêè äâèãàþòñÿ âìåñòå ñ ìûøü.
	static void SetRigidbodyState(Rigidbody rb, bool canUpdate)
	{
		//Ìîæíî ïîäêëþ÷èòü áûñòðåå, ÷åì îòêëþ÷èòüñÿ
		if (!canUpdate && rb.isKinematic == false)
			rb.isKinematic = true;
		//Îòêëþ÷èòüñÿ è ïðåäâàðèòåëüíî ñëàäêî çàñíóòü. Âûçîâ Sleep() âàæåí, èíà÷å ñèëîþ "îòêëþ÷àåì?", òî åñòü, î÷åíü çàáèðàë êàëåíüêî.
		if (canUpdate && rb.isKinematic == true)
		{
			rb.isKinematic = false;
			rb.Sleep();
		}
	}
	
	//Èñïîëüçîâàòü ôóíêöèþ âûøå ê êàæäîé áàëêå
	static void SetRigidbodyStateAll(bool value)
	{
		foreach (BeamClass beam in allBeams)
		{
			Rigidbody rb = beam.rigidbody;
			if (rb)
				SetRigidbodyState(rb, value);
			else
			{
				foreach (Transform sub in beam.transform)
				{
					rb = sub.rigidbody;
					if (rb)
						SetRigidbodyState(rb, value);
				}
			}
		}
	}
	
	//Çàìîðîçèòü áàëêè, ÷òîáû îíè íå ðàçðóøàëèñü îò âçðûâîâ èëè ïåðåìåùåíèÿ áîìá
	static public void FreezeAll()
	{
		_canBreak = false;
		SetRigidbodyStateAll(false);
	}
	
	//Âûéòè èç "çàìîðîæåííîãî" ñîñòîÿíèÿ. Áàëêè ìîãóò óíè÷òîæàòüñÿ. Íóæíî äëÿ äàëüíåéøåãî èçìåíåíèÿ óðîâíÿ, à òî îíè îñòàíóòñÿ çàìîðîæåíûìè äëÿ íîâûõ áîìá è ñîêðóøèâøèõ èõ
	static public void UnfreezeAll()
	{
		_canBreak = true;
		SetRigidbodyStateAll(true);//Ðàçìîðîçèòü âñå áàëêè
	}
	
	//Ïðîâåðèòü áàëêó íà ñîí (åñëè áè èíäåêñîì 0)
	public virtual bool IsSleeping ()
	{
		if (rigidbody && rigidbody.IsSleeping())//Íîðìàëüíî - 1 áèò òîëüêî, à íà äåëå ðåíäåðèòñÿ åù¸ êóñîê
			return true;
		
		//Åñëè áàëêà äåôîðìèðîâàíà, òî íàäî ïîñìîòðåòü íà êîñòè
		foreach (Transform bone in transform)
			if (bone.rigidbody && bone.rigidbody.IsSleeping())
				return true;
		return false;
	}
	
	//Ïðîâåðèòü âñå áàëêè íà ñîí
	static public bool IsAllSleeping()
	{
		foreach (BeamClass beam in allBeams)
			if (!beam.IsSleeping())
				return false;
		return true;
	}
	
	//Ïîëó÷èòü öåíòð ââåñåííûõ áàëîê
	static public Vector3 GetCenter()
	{
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		foreach (BeamClass beam in allBeams)
		{
			//Ïîëó÷àåì ãàáàðèòû áàëêè
            Bounds	r = beam.renderer.bounds;
            
			bounds.min = new Vector3(Mathf.Min(bounds.min.x, r.min.x), Mathf.Min(bounds.min.y, r.min.y), Mathf.Min(bounds.min.z, r.min.z));
			bounds.max = new Vector3(Mathf.Max(bounds.max.x, r.max.x), Mathf.Max(bounds.max.y, r.max.y), Mathf.Max(bounds.max.z, r.max.z));
		}
		return bounds.center;
	}
	
	//Ïîëó÷àåì áàëêè, íàõîäÿùèåñÿ íà ïóòè ëó÷à. Êèíóòü áîìáà âåêòîð ó)
	static public Transform GetBeam(Ray ray, Transform currentTarget)
	{
		//Ðàññòîÿíèå äî áëèæàéøåãî îáúåêòà
		float			minDistance = 100.0f;
		
		Vector3			point = Vector3.zero;
		BeamClass 		newBeam = null;
		
		RaycastHit[] 	hits = Physics.RaycastAll(ray);		
		foreach(RaycastHit hit in hits)
		{		
			BeamClass beam = (BeamClass)hit.collider.GetComponent(typeof(BeamClass));
			
			//Îáúåêò ÿâëÿåòñÿ áàëêîé
			if (beam == null || beam.type >= BEAM_TYPE.UNBREAKABLE) 
				continue;
			
			//ßâëÿåòñÿ áëèæàéøèì
			if (hit.distance >= minDistance) 
				continue;
			
			//Çàïîëíÿåì íîâûå äàííûå
			minDistance = hit.distance;
			newBeam = beam;
			point = hit.point;
		}
		
		if (newBeam != null)
		{
			//Ñîçäàåì íîâóþ áîìáó
			if (newBeam.CanSetBombInPosition(point))
			{
				if (newBeam.bomb == null)
				{
					newBeam.bomb = BombClass.Create();
					if (newBeam.bomb != null)
						newBeam.bomb.AttachToBeam(newBeam, point);
				}
				else
					newBeam.bomb.SetPosition(point);
			}
			return newBeam.transform;
		}
		return null;
	}
}
