/*
 * Records the best result of a level: a star rating, points, a height value and three small count
 * arrays. ToString writes the record as eleven space-separated fields, and the string constructor
 * reads that form back, so both must keep the same order. Update merges a newer result into the
 * stored one, keeping the better value of each field.
 */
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
	/// <summary>
	/// The arrays are kept as given, not copied, so a later Update writes into the caller's arrays.
	/// </summary>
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
		// Field order is stars as a number, points, height, two beam counts, three bomb counts,
		// then three zone counts. Any other field count leaves the record locked with zeroed
		// counts.
		System.String[] fields = data.Split(new char[]
		{
			" "[0]
		});
		if (fields.Length == 11)
		{
			this.starCount = (STAR_COUNT)UnityBuiltins.parseInt(fields[0]);
			this.points = UnityBuiltins.parseInt(fields[1]);
			this.heightValue = UnityBuiltins.parseFloat(fields[2]);
			this.beamCount = new int[]{
	UnityBuiltins.parseInt(fields[3]),
	UnityBuiltins.parseInt(fields[4])
};
			this.bombCount = new int[]{
	UnityBuiltins.parseInt(fields[5]),
	UnityBuiltins.parseInt(fields[6]),
	UnityBuiltins.parseInt(fields[7])
};
			this.zoneCount = new int[]{
	UnityBuiltins.parseInt(fields[8]),
	UnityBuiltins.parseInt(fields[9]),
	UnityBuiltins.parseInt(fields[10])
};
		}
	}
	/// <summary>
	/// Returns true only when points went up. For example, with 500 points stored, an incoming 650
	/// with stars above SKIP sets 650 and returns true.
	/// </summary>
	public virtual bool Update(LevelStatistic levelStatistic)
	{
		bool pointsImproved = false;
		// Stars are merged first and on their own, so even a result at SKIP or below can raise the
		// rating.
		if ((int)levelStatistic.starCount > (int)this.starCount)
		{
			this.starCount = levelStatistic.starCount;
		}
		if ((int)levelStatistic.starCount > (int)STAR_COUNT.SKIP)
		{
			if (levelStatistic.points > this.points)
			{
				this.points = levelStatistic.points;
				pointsImproved = true;
			}
			// For height, the lower value is the one kept.
			if (levelStatistic.heightValue < this.heightValue)
			{
				this.heightValue = levelStatistic.heightValue;
			}
			// Counts are merged element by element, as maxima, only for results below SUPER.
			if ((int)levelStatistic.starCount < (int)STAR_COUNT.SUPER)
			{
				byte b = 0;
				while (b < 2)
				{
					if (levelStatistic.beamCount[b] > this.beamCount[b])
					{
						this.beamCount[b] = levelStatistic.beamCount[b];
					}
					b = (byte)(b + 1);
				}
				b = 0;
				while (b < 3)
				{
					if (levelStatistic.bombCount[b] > this.bombCount[b])
					{
						this.bombCount[b] = levelStatistic.bombCount[b];
					}
					b = (byte)(b + 1);
				}
				b = 0;
				while (b < 3)
				{
					if (levelStatistic.zoneCount[b] > this.zoneCount[b])
					{
						this.zoneCount[b] = levelStatistic.zoneCount[b];
					}
					b = (byte)(b + 1);
				}
			}
		}
		return pointsImproved;
	}
	public override System.String ToString()
	{
		System.String text = string.Empty;
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(starCount.ToString("d"), " "));
		text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(points.ToString(), " "));
		text = RuntimeServices.op_Addition(text, heightValue.ToString());
		for (byte b = 0; b < 2; b = (byte)(b + 1))
		{
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(" ", beamCount[b].ToString()));
		}
		for (byte b = 0; b < 3; b = (byte)(b + 1))
		{
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(" ", bombCount[b].ToString()));
		}
		for (byte b = 0; b < 3; b = (byte)(b + 1))
		{
			text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(" ", zoneCount[b].ToString()));
		}
		return text;
	}
}
