using UnityEngine;

[System.Serializable]
public partial class BeamClass : MonoBehaviour 
{
	//Флаг, что балка уже добавлена в общий список
	bool				isAdded = false;
	//Флаг, что балку хотя бы раз перерезали
	bool				wasCut = false;
	
	public BEAM_TYPE	type;
	public float		width;
	
	//Длина балки, измеряем От нее расстояние к середине биты
	//20-40-50-60-110	- Длина балки = 90 + 2 Ширины балки
	//80 10		- растояние от (20)	до середины биты
	//10 30		- растояние от (50)	до середины биты
	public float		startLength;
	public float		endLength;

	public int			index;
	
	public BombClass	bomb;
	
	public GameObject	startStrut;
	public GameObject	endStrut;
	
	BeamClass startBeam;
	BeamClass endBeam;
	
	//Список всех балок. static - так как действует для всех экземпляров класса, появится бесконечный цикл, если убрать static
	[System.NonSerialized] static public UnityScript.Lang.Array	allBeams = new UnityScript.Lang.Array();
	
	//Можно ли ломать эту балку. Неуничтожимые балки мешают пререзать (ловят вспышку бомбы)
	[System.NonSerialized] static bool _canBreak = false;
	
    //---------------------------------------
	public void Start () 
	{
        AddBeam();
	}
	
	//Добавляем балку в список
    private void AddBeam()
    {
        // Beams built by CreateBeam are added immediately, so this guard stops Start from adding
        // them a second time.
        if (isAdded)
            return;
        // index is the list size at insertion time and is not renumbered when beams are removed.
        index = allBeams.Count;
        allBeams.Add(this);
        isAdded = true;//Уже добавили
    }

	//Удаляем балку из игры
	public virtual void Remove ()
	{
    	int		n;
		//Удаляем балку из общего списка балок
		for (n=0; n<allBeams.Count; n++)
			if (allBeams[n] == this)
			{
				// Only the first matching entry is removed. Destroy itself takes effect at the end
				// of the frame.
				allBeams.RemoveAt(n);//Удалили из списка
				break;
			}
		//Удаляем эпобике
		Destroy(gameObject);//Удалили из всей игры
	}
	
	static float GetMass(BEAM_TYPE type, float length, float width, int strutCount)
	{
		//Расчет массы riderbody балки по формуле (площадь балки(длина на ширину) * поверхностная плотность) + (площадь кубика оконок (уголок ширины балки) * объемная плотность)
		float	mass = CONST.beamDensity[(int)type] * length * width * width;//Прибавляем массу балки
		mass += strutCount * CONST.beamDensity[2] * width*width*width * 0.5f;//Прибавляем массу уголок. уголок 1, но весит, как 0.5 кубика (так как его срезана половина)
		return mass;
	}

	static void SetupBeamRigidbody(Rigidbody beamRigidbody, float mass, Vector3 velocity, Vector3 angularVelocity)
	{
		beamRigidbody.mass = mass;
		beamRigidbody.velocity = velocity;
		beamRigidbody.angularVelocity = angularVelocity;	

		//Уменьшенное затухание
		beamRigidbody.drag = 0.5f;
		beamRigidbody.angularDrag = 0.5f;
		//Дополнительные настройки позволяющие прокачаться сквозь бетонные блоки
		beamRigidbody.interpolation = RigidbodyInterpolation.Interpolate;	
		// Continuous detection and interpolation apply to every beam and bone body set up here.
		beamRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
	}
	
	
	//Создаваем балку на кинбжекте СЕНУ
	static public BeamClass CreateBeam(BeamParameter @params, Transform parent) 
	{
		//Создаем две уголки
		GameObject startStrut = null;
		GameObject endStrut = null;
		// Only fresh beams get new struts. Pieces made from a parent reuse the parent's strut at
		// their outer end.
		if (@params.isStrut)
		{
			LevelGame game = (LevelGame)UnityEngine.Object.FindObjectOfType(typeof(LevelGame));
			startStrut = (GameObject)UnityEngine.Object.Instantiate(game.triangleEndPrefab);
			endStrut = (GameObject)UnityEngine.Object.Instantiate(game.triangleEndPrefab);	
		}

		//Переменная check добавляется для того, чтобы она всегда была разная. Две балки с одинаковым Random.value объединяются в одну.
		float check = Random.value;
		// The random offset is added to both ends, so the length is unchanged. Length 2 with check
		// 0.3 gives 0.3 to 2.3.
		return CreateBeam(0 + check, @params.length + check, @params.width, @params.type, @params.position, @params.rotation, Vector3.zero, Vector3.zero, parent, startStrut, endStrut, 0, 0);
	}
	
	//Создаем балку на основе другой
	static BeamClass CreateBeam(bool isStart, float lengthBeam, BeamClass parentBeam)
	{
		Vector3 pos = parentBeam.transform.position;//Координата центра родительской балки
		// The piece keeps the parent's outer end, so its centre shifts by half the length
		// difference. Parent 0..4 with a start piece of 1.5 becomes 0..1.5, moved 1.25 down along
		// local up.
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
		// A start piece takes only the start strut and an end piece only the end strut.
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
		
		// The name uses the count before this beam is added, padded to two digits.
		obj.name = "Beam_" + allBeams.Count.ToString("00");
		
		obj.transform.position = position;
		Quaternion beamRotation = obj.transform.rotation;
		// Rotation is given as Euler angles in degrees.
		beamRotation.eulerAngles = rotation;
		obj.transform.rotation = beamRotation;
		// Parenting after positioning keeps the world pose already set.
		obj.transform.parent = parent;
		
		MeshFilter beamFilter = (MeshFilter)obj.AddComponent(typeof(MeshFilter));
		// Only WOOD gets the wood mesh. Every other type uses the steel mesh.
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
			// The strut sits half a width past the beam end. Length 2 and width 0.1 put it at y =
			// -1.05.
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
		
		// Listed immediately, so later code in the same frame sees the new beam.
		beam.AddBeam();
		return beam;
	}
	
	//Устанавливаем позицию, размер и шину. Используется для после пререзания.
	void SetupPositionAndPhysic(BeamClass parentBeam)
	{
		// Shifts by the difference of the two midpoints in length units. Parent 0..4 (mid 2) and
		// piece 0..1.5 (mid 0.75) give a shift of 1.25 toward the start.
		transform.position = parentBeam.transform.position - parentBeam.transform.up * 0.5f * (parentBeam.endLength + parentBeam.startLength - (endLength + startLength));
		transform.rotation = parentBeam.transform.rotation;
		
		rigidbody.velocity = parentBeam.rigidbody.velocity;
		rigidbody.angularVelocity = parentBeam.rigidbody.angularVelocity;
	}

	
	//Создаем сломанную балку
	static BeamClass CreateBendBeam(float bendPosition, int bendRotation, BeamClass parentBeam)
	{
		//Создаем базовый объект для балки
		GameObject obj = new GameObject();
		
		//Создаем новую балку
		BeamClass beam = (BeamClass)obj.AddComponent(typeof(BeamClass));
		
		//Заполняем параметры
		beam.type = parentBeam.type;
		beam.width = parentBeam.width;
		//Для сломаных балок эти параметры чисто фиктивные - нужны для создания балок. Они не используются.
		beam.startLength = parentBeam.startLength;
		beam.endLength = parentBeam.endLength;
		
		float beamLength = beam.endLength - beam.startLength;
		
		obj.name = "Beam_" + allBeams.Count.ToString("00");
		
		//Устанавливаем позицию и направление
		obj.transform.position = parentBeam.transform.position;
		obj.transform.rotation = parentBeam.transform.rotation;
		obj.transform.parent = parentBeam.transform.parent;
		
		//Текстура
		SkinnedMeshRenderer beamRenderer = (SkinnedMeshRenderer)obj.AddComponent(typeof(SkinnedMeshRenderer));
		beamRenderer.material = LevelGame.GetMaterial((int)beam.type);
		beamRenderer.updateWhenOffscreen = true;
		
		//Создаем деформирующие кости.
			
		//Равном литому числу. Смотрит на балку сверху вниз. Растет при перемещении вверх.
		float startBoneDistance = (beamLength / 2) + bendPosition;
		
		GameObject startObj = new GameObject("Start Bone");
		startObj.transform.position = obj.transform.position;
		startObj.transform.rotation = obj.transform.rotation;
		startObj.transform.parent = obj.transform;
		startObj.transform.localPosition = new Vector3(0,  bendPosition / 2 - beamLength / 4, 0);

		BoxCollider startCollider = (BoxCollider)startObj.AddComponent(typeof(BoxCollider));
		startCollider.size = new Vector3(beam.width, startBoneDistance, beam.width);
		startCollider.material = LevelGame.GetPhysicMaterial((int)beam.type);
		
		//Создаем ридербоди и коллайдер для косми
			
		//Расчет массы riderbody балки
		Rigidbody startRigidbody = (Rigidbody)startObj.AddComponent(typeof(Rigidbody));
		SetupBeamRigidbody(startRigidbody, GetMass(beam.type, startBoneDistance, beam.width, parentBeam.startStrut?1:0), parentBeam.rigidbody.velocity, parentBeam.rigidbody.angularVelocity);//Настраиваем ридербод
		
		
		//Равному числу профилей большже длины чем профилей нижней кости. Смотрит на балку сверху вниз. Еще больше при перемещении вверх.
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
		SetupBeamRigidbody(endRigidbody, GetMass(beam.type, endBoneDistance, beam.width, parentBeam.endStrut?1:0), parentBeam.rigidbody.velocity, parentBeam.rigidbody.angularVelocity);//Настраиваем ридербод
			
		//Создаем связь из середины битой балки (Y балки равно 0)
		HingeJoint joint = (HingeJoint)startObj.AddComponent(typeof(HingeJoint));
		joint.connectedBody = endRigidbody;
		// The anchor is in start-bone space: at the bend point (half the bone up), moved half a
		// width toward the bomb side. The axis is perpendicular to both the beam and that side.
		joint.anchor = CONST.bombRotationPosition[bendRotation] * beam.width / 2 + new Vector3(0, (startBoneDistance / 2), 0);//beam.width / 2 - расстояние от центра балки до края. Змесщаем на половину, так как пендель поворачивается не на 90 градусов
		joint.axis = Vector3.Cross(Vector3.up, CONST.bombRotationPosition[bendRotation]);
		
		//Разворот буфера в зависимости от расположения бомбы.
		joint.useSpring = true;
		// JointSpring is a struct, so it must be copied, changed and assigned back, or the change
		// is lost.
		JointSpring _spring = joint.spring;
		_spring.spring = 100000;
		joint.spring = _spring;
		
		float targetPosition = -CONST.bendAngle;
		JointSpring _springTarget = joint.spring;
		_springTarget.targetPosition = targetPosition;
		joint.spring = _springTarget;
		
		//Матрица для скина
		Matrix4x4[] bindPoses = new Matrix4x4[2];
		// Bind poses are taken after the bones are placed, so the undeformed mesh matches them
		// exactly.
		bindPoses[0] = startObj.transform.worldToLocalMatrix * obj.transform.localToWorldMatrix;
		bindPoses[1] = endObj.transform.worldToLocalMatrix * obj.transform.localToWorldMatrix;
	
		//Присваиваем мешу ранее написанное (созданное) скриптом CreateBeamClass
		beamRenderer.sharedMesh = CreateBeamClass.SteelBendMesh(beam.startLength, beam.endLength, bendPosition, beam.width);
		beamRenderer.sharedMesh.bindposes = bindPoses;
		beamRenderer.bones = new Transform[] {startObj.transform, endObj.transform};
		
		//Создаем уголки упрочнение поломанную балку
		//Уголки в сломанной балке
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
	
	//Создем непорезанную балку столькой же длиной как была порезанная уже
	static public void PreCutAll()
	{
		// Iterates over a copy because PreCut adds and removes beams in allBeams.
		foreach (BeamClass beam in allBeams.ToBuiltin(typeof(BeamClass)))
		{
			if (beam.bomb != null && BombClass.CanCutBeam(beam.bomb.type, beam.type))
			{
				beam.PreCut(beam.bomb.GetPosition(), CONST.minBeamLength);
			}
		}
	}
	
	//Создаем балки равные порезаным, но не равные исходным (Потому, что бетон разрушился немного). Нужно для бомб - иначе бомбы не взрываются
	void PreCut(float position, float d)
	{
		//Первая балка. Самая распространенная бага - endLength != startLength + lengthBeam (такого быть не должно)
		startBeam = CreateBeam(true, (endLength - startLength)*0.5f + position - d, this);
		//Тут удаляем и перезадаем балку, чтобы лишние физические эффекты, установленные двигателем, завелись снова. Физический движок двигаться не должен - знание этих алгоритмов очень помогло бы # Debug.Log(isSleeping());.
		if (startBeam)
		{
			startBeam.Remove();
			//Создаем заново
			startBeam = CreateBeam(true, (endLength - startLength)*0.5f + position - d, this);
			// Pieces stay inactive until Cut places and activates them, or until the bomb explodes
			// instead.
			startBeam.gameObject.active = false;
		}
		
		//Вторая балка. Самая распространенная бага - endLength != startLength + lengthBeam (такого быть не должно)
		endBeam = CreateBeam(false, (endLength - startLength)*0.5f - position - d, this);
		//Тут удаляем и перезадаем балку, чтобы лишние физические эффекты, установленные двигателем, завелись снова. Физический движок двигаться не должен - знание этих алгоритмов очень помогло бы # Debug.Log(isSleeping());.
		if (endBeam)
		{
			endBeam.Remove();
			//Создаем заново
			endBeam = CreateBeam(false, (endLength - startLength)*0.5f - position - d, this);
			endBeam.gameObject.active = false;
		}
	}
	
	//Перезаем балку (тогда, когда она не отмычить). Новые балки создаются ранее, чем удаляется старая, для бомбы, которая уже знает, что балка перерезана, но летит тунда, где нет балок. Иначе нет вщпышки. Но новые балки ранце старых должны удалитьъся (если бомбы уже там нет).
	public virtual BeamClass[] Cut(float position)
	{
		return Cut(position, false);
	}
	
	//Перезаем балку (тогда, когда она не отмычить). Новые балки создаются ранее, чем удаляется старая, для бомбы, которая уже знает, что балка перерезана, но летит тунда, где нет балок. Иначе нет вщпышки. Но новые балки ранце старых должны удалитьъся (если бомбы уже там нет).
	public virtual BeamClass[] Cut(float position, bool isExplosion)
	{
		//И новые балки, и бомба будут созданы рабьше конца уничтожения текущей балки. Так, чтобы никаких вщпышек у бомбы до ее "засъедания"
		float		d = 0;
		if (isExplosion)
			d = CONST.minBeamLength;
		
		// On explosion the pieces come from the earlier PreCutAll with a minBeamLength gap.
		// Otherwise they are built here with no gap.
		if (!isExplosion)
			PreCut(position, d);
		
		//Уничтожаем балку через взрыв, если : binb != null && shortBeam != null сейчас && точка разрушения битой (longBeam) балки иположение бомбы порастоЯние мало не суммировал, так как в норме longBeam.startLength + shortBeam.lenth != longBeam.endLength, а lenth может расти из-за неправильного CONST.minBeamLength, и промахнулся. Сейчас точно, некоторые Color32 могут быть в свостве float, а не byte. КСТАТИ Лишние \"проверки \"на то, что в слокянной балке есть бомба\")
		if (bomb && (bomb.transform.parent == transform) && Mathf.Abs(bomb.GetPosition() - position) < (d + CONST.minBeamLength * 1.5f))
		{	
			//Воспользуемся тем, что балка будет сложена так, чтобы две старые точки разрушения каждой бомбы (новой короткой и старой) не влезли в новые слвrянутые (старую большую)
			bomb.Explode();
			return new BeamClass[] {startBeam, endBeam};
		}

		//Уничтожаем исходную балку и располагаем новые балки соответственно.
		if (startBeam)
		{
			// Pieces copy this beam's pose and velocity before Remove destroys it.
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
						// This is half the start piece's length, which puts it at its cut end.
						// Length 4, position 0.5 and d 0 give 1.25.
						fire.transform.localPosition = new Vector3(0, (endLength - startLength) * 0.25f + (position - d) * 0.5f, 0);
					}
					
					GameObject burn = Prefabs.CreateBurn();
					burn.transform.parent = startBeam.transform;
					Quaternion burnRotation = burn.transform.localRotation;
					burnRotation.eulerAngles = new Vector3(0, 0, 0);
					burn.transform.localRotation = burnRotation;
					burn.transform.localPosition = new Vector3(0, (endLength - startLength) * 0.25f + (position - d) * 0.5f, 0);
					// 0.01 larger than the beam so the burn mark sits just outside its faces.
					burn.transform.localScale = new Vector3(width + 0.01f, width + 0.01f, width + 0.01f);
				}
				
				if (endBeam)
				{
					fire = (CONST.NO_FIRE == false) ? Prefabs.CreateFire() : null;
					if (fire)
					{
						fire.transform.parent = endBeam.transform;
						fire.transform.localRotation = Quaternion.identity;
						// Minus half the end piece's length, which is its cut end.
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
	
	//Сгибаем балку, возвращаемый бит (самый короткий из балки с индексом 0, чтобы \"дефоримривовать\" ее в полоску)
	public virtual BeamClass Bend(float bendPosition, int bendRotation)
	{
		BeamClass newBeam;
		// Built before Remove so the struts are moved onto the new bones first.
		newBeam = CreateBendBeam(bendPosition, bendRotation, this);

		Remove();
		return newBeam;
	}
	
	//Выделяние балок. Возвращает положение (Vector2-связца из двух флоатов вместо трехьх). x-положение, y - положение (от 1 до 4)
	public virtual Vector2 GetBombPositionAndRotation(Vector3 point)
	{
		Vector3 localPoint =	transform.worldToLocalMatrix.MultiplyPoint3x4(point);
		
		float bombHalfWidth = (endLength - startLength)*0.5f - CONST.minBeamLength * 1.5f;
		// Keeps the bomb 1.5 × minBeamLength from each end. Length 4 with a minimum of 0.1 allows
		// -1.85 to 1.85.
		float bombPosition = Mathf.Clamp(localPoint.y, -bombHalfWidth, bombHalfWidth);
		
		int		bombRotation;	
        // The diagonals split the cross-section into four sectors around the local axes: +x gives
        // 1, +z gives 2, -x gives 3 and -z gives 4. These values index bombRotationPosition.
        float   c1 = localPoint.x + localPoint.z;
		float	c2 = localPoint.x - localPoint.z;
		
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
	
	//Можно ли поместить бомбу в эту балку. Точка задана координатой мира, передаваемой в функцию.
	public virtual bool CanSetBombInPosition(Vector3 point)
	{
		// y carries the side index 1 to 4 as a float.
		Vector2 positionAndRotation = GetBombPositionAndRotation(point);
		
		Vector3	pos = new Vector3(0, positionAndRotation.x, 0);
		//Суммируем и нормируем не на (2, а на 1.5, чтобы бомбы ставились в участки с возмещенной точкой)
		pos += CONST.bombRotationPosition[(int)positionAndRotation.y] * ((width + BombClass.WIDTH)* 0.5f);
		
		//Для надежности применяем сразу три проверки (в ъентре, чуть ниже уголка и чуть выше угулка)
		bool canSet = !Physics.CheckSphere(transform.TransformPoint(pos - new Vector3(0, 0.11f, 0)), 0.018f, 1);
		if (canSet)
			canSet = !Physics.CheckSphere(transform.TransformPoint(pos + new Vector3(0, 0.11f, 0)), 0.018f, 1);
		if (canSet)
			canSet = !Physics.CheckSphere(transform.TransformPoint(pos), 0.018f, 1);
		return canSet;
	}
	
	
	//Сделать балки (все, кроме выбранной), подходящие лю бомбе прозрачными
	static public void HideUnsuitable(BeamClass visibleBeam)
	{
		foreach (BeamClass beam in allBeams)
		{
			// Unbreakable beams and beams already holding a bomb turn transparent, except
			// visibleBeam. Their non-bomb children get the transparent TNT material.
			if (beam.type == BEAM_TYPE.UNBREAKABLE || beam.bomb != null)
				if (beam != visibleBeam)
				{
					beam.renderer.sharedMaterial = LevelGame.GetTransparentMaterial((int)beam.type);//otherBeam
					foreach (Transform sub in beam.transform)
					{
						if (sub.GetComponent(typeof(BombClass)) == null)//Проверка не взорвать ранее той бомбы
							sub.renderer.sharedMaterial = LevelGame.GetTransparentMaterial((int)BEAM_TYPE.TNT);
					}
				}
		}
	}
	
	//Вернуть все балки в нормальное состояние (непрозрачное)
	static public void UnhideAll()
	{
		foreach (BeamClass beam in allBeams)
		{
			beam.renderer.sharedMaterial = LevelGame.GetMaterial((int)beam.type);
			foreach (Transform sub in beam.transform)
			{
				if (sub.GetComponent(typeof(BombClass)) == null)//Проверка не взорвать ранее той бомбы
					sub.renderer.sharedMaterial = LevelGame.GetMaterial((int)BEAM_TYPE.TNT);
			}
		}
	}
	
	//Настроить ридербоди на замороженный или размороженный режим. Иначе дизаль - балки двигаются вместе с мышь.
	static void SetRigidbodyState(Rigidbody rb, bool canUpdate)
	{
		//Можно подключить быстрее, чем отключиться
		if (!canUpdate && rb.isKinematic == false)
			rb.isKinematic = true;
		//Отключиться и предварительно сладко заснуть. Вызов Sleep() важен, иначе силою "отключаем?", то есть, очень забирал каленько.
		if (canUpdate && rb.isKinematic == true)
		{
			rb.isKinematic = false;
			rb.Sleep();
		}
	}
	
	//Использовать функцию выше к каждой балке
	static void SetRigidbodyStateAll(bool value)
	{
		foreach (BeamClass beam in allBeams)
		{
			Rigidbody rb = beam.rigidbody;
			// Bent beams have no body on the root, so their bones carry the rigidbodies.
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
	
	//Заморозить балки, чтобы они не разрушались от взрывов или перемещения бомб
	static public void FreezeAll()
	{
		_canBreak = false;
		SetRigidbodyStateAll(false);
	}
	
	//Выйти из "замороженного" состояния. Балки могут уничтожаться. Нужно для дальнейшего изменения уровня, а то они останутся заморожеными для новых бомб и сокрушивших их
	static public void UnfreezeAll()
	{
		_canBreak = true;
		SetRigidbodyStateAll(true);//Разморозить все балки
	}
	
	//Проверить балку на сон (если би индексом 0)
	public virtual bool IsSleeping ()
	{
		// For a bent beam, one sleeping bone is enough to count as sleeping.
		if (rigidbody && rigidbody.IsSleeping())//Нормально - 1 бит только, а на деле рендерится ещё кусок
			return true;
		
		//Если балка деформирована, то надо посмотреть на кости
		foreach (Transform bone in transform)
			if (bone.rigidbody && bone.rigidbody.IsSleeping())
				return true;
		return false;
	}
	
	//Проверить все балки на сон
	static public bool IsAllSleeping()
	{
		// An empty list counts as all sleeping.
		foreach (BeamClass beam in allBeams)
			if (!beam.IsSleeping())
				return false;
		return true;
	}
	
	//Получить центр ввесенных балок
	static public Vector3 GetCenter()
	{
		// Starts from the first beam's bounds so the union is not stretched to the origin. An
		// empty list returns zero.
		Bounds bounds = (allBeams.length > 0) ? ((BeamClass)allBeams[0]).renderer.bounds : new Bounds(Vector3.zero, Vector3.zero);
		foreach (BeamClass beam in allBeams)
		{
			//Получаем габариты балки
            Bounds	r = beam.renderer.bounds;
            
			bounds.min = new Vector3(Mathf.Min(bounds.min.x, r.min.x), Mathf.Min(bounds.min.y, r.min.y), Mathf.Min(bounds.min.z, r.min.z));
			bounds.max = new Vector3(Mathf.Max(bounds.max.x, r.max.x), Mathf.Max(bounds.max.y, r.max.y), Mathf.Max(bounds.max.z, r.max.z));
		}
		return bounds.center;
	}
	
	//Получаем балки, находящиеся на пути луча. Кинуть бомба вектор у)
	static public Transform GetBeam(Ray ray, Transform currentTarget)
	{
		//Расстояние до ближайшего объекта
		float			minDistance = 100.0f;
		
		Vector3			point = Vector3.zero;
		BeamClass 		newBeam = null;
		
		// RaycastAll returns hits in no set order, so the nearest one is found by hand.
		RaycastHit[] 	hits = Physics.RaycastAll(ray);		
		foreach(RaycastHit hit in hits)
		{		
			BeamClass beam = (BeamClass)hit.collider.GetComponent(typeof(BeamClass));
			
			//Объект является балкой
			if (beam == null || beam.type >= BEAM_TYPE.UNBREAKABLE) 
				continue;
			
			//Является ближайшим
			if (hit.distance >= minDistance) 
				continue;
			
			//Заполняем новые данные
			minDistance = hit.distance;
			newBeam = beam;
			point = hit.point;
		}
		
		// The nearest breakable beam is returned even when the bomb cannot go there. A new bomb is
		// created only if the beam has none; otherwise the existing one is moved.
		if (newBeam != null)
		{
			//Создаем новую бомбу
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
