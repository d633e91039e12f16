using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class LevelStatistic
{
	public STAR_COUNT starCount;

	public int points;

	public float heightValue;

	public int[] beamCount;

	public int[] bombCount;

	public int[] zoneCount;

	private bool initialized;

	public LevelStatistic()
	{
		if (!initialized)
		{
			this.starCount = STAR_COUNT.LOCKED;
			this.beamCount = new int[2];
			this.bombCount = new int[3];
			this.zoneCount = new int[3];
			initialized = true;
		}
		new LevelStatistic(STAR_COUNT.LOCKED, 0, 0, new int[2], new int[3], new int[3]);
	}
	public LevelStatistic(STAR_COUNT starCount, int points, float heightValue, int[] beamCount, int[] bombCount, int[] zoneCount)
	{
		if (!initialized)
		{
			this.starCount = STAR_COUNT.LOCKED;
			this.beamCount = new int[2];
			this.bombCount = new int[3];
			this.zoneCount = new int[3];
			initialized = true;
		}
		this.starCount = starCount;
		this.points = points;
		this.heightValue = heightValue;
		this.beamCount = beamCount;
		this.bombCount = bombCount;
		this.zoneCount = zoneCount;
	}
	public LevelStatistic(System.String data)
	{
		if (!initialized)
		{
			this.starCount = STAR_COUNT.LOCKED;
			this.beamCount = new int[2];
			this.bombCount = new int[3];
			this.zoneCount = new int[3];
			initialized = true;
		}
		System.String[] array = data.Split(new char[]
		{
			" "[0]
		});
		if (array.Length == 11)
		{
			this.starCount = (STAR_COUNT)UnityBuiltins.parseInt(array[0]);
			this.points = UnityBuiltins.parseInt(array[1]);
			this.heightValue = UnityBuiltins.parseFloat(array[2]);
			this.beamCount = new int[]{
	UnityBuiltins.parseInt(array[3]),
	UnityBuiltins.parseInt(array[4])
};
			this.bombCount = new int[]{
	UnityBuiltins.parseInt(array[5]),
	UnityBuiltins.parseInt(array[6]),
	UnityBuiltins.parseInt(array[7])
};
			this.zoneCount = new int[]{
	UnityBuiltins.parseInt(array[8]),
	UnityBuiltins.parseInt(array[9]),
	UnityBuiltins.parseInt(array[10])
};
		}
	}
	public virtual bool Update(LevelStatistic levelStatistic)
	{
		bool flag = false;
		if ((int)levelStatistic.starCount > (int)this.starCount)
		{
			this.starCount = levelStatistic.starCount;
		}
		if ((int)levelStatistic.starCount > 1)
		{
			if (levelStatistic.points > this.points)
			{
				this.points = levelStatistic.points;
				flag = true;
			}
			if (levelStatistic.heightValue < this.heightValue)
			{
				this.heightValue = levelStatistic.heightValue;
			}
			if ((int)levelStatistic.starCount < 5)
			{
				byte b = 0;
				while ((int)b < 2)
				{
					if (levelStatistic.beamCount[(int)b] > this.beamCount[(int)b])
					{
						this.beamCount[(int)b] = levelStatistic.beamCount[(int)b];
					}
					b = (byte)((int)b + 1);
				}
				b = 0;
				while ((int)b < 3)
				{
					if (levelStatistic.bombCount[(int)b] > this.bombCount[(int)b])
					{
						this.bombCount[(int)b] = levelStatistic.bombCount[(int)b];
					}
					b = (byte)((int)b + 1);
				}
				b = 0;
				while ((int)b < 3)
				{
					if (levelStatistic.zoneCount[(int)b] > this.zoneCount[(int)b])
					{
						this.zoneCount[(int)b] = levelStatistic.zoneCount[(int)b];
					}
					b = (byte)((int)b + 1);
				}
			}
		}
		return flag;
	}
	public override System.String ToString()
	{
		System.String text = string.Empty;
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(starCount.ToString("d"), " "));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(points.ToString(), " "));
		text = RuntimeServices.op_Addition(text, heightValue.ToString());
		for (byte b = 0; (int)b < 2; b = (byte)((int)b + 1))
		{
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(" ", beamCount[(int)b].ToString()));
		}
		for (byte b = 0; (int)b < 3; b = (byte)((int)b + 1))
		{
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(" ", bombCount[(int)b].ToString()));
		}
		for (byte b = 0; (int)b < 3; b = (byte)((int)b + 1))
		{
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(" ", zoneCount[(int)b].ToString()));
		}
		return text;
	}
}
