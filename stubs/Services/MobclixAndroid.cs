// Stand-in for MobclixAndroid (Mobclix ad banner Android plugin, not rebuilt): prints each call and keeps the banner's state.
using System;

public static class MobclixAndroid
{
	public static bool HasBanner { get; private set; }

	public static bool Hidden { get; private set; }

	public static int Creations { get; private set; }

	public static float X { get; private set; }

	public static float Y { get; private set; }

	public static void setRefreshTime(long seconds)
	{
		Console.WriteLine("MobclixAndroid: refresh time " + seconds);
	}

	public static void createBanner(Enum size, float x, float y)
	{
		Console.WriteLine("MobclixAndroid: create banner " + size + " at " + x + ", " + y);
		HasBanner = true;
		Hidden = false;
		Creations++;
		X = x;
		Y = y;
	}

	public static void hideBanner(bool hide)
	{
		Console.WriteLine("MobclixAndroid: hide banner " + hide);
		Hidden = hide;
	}

	public static void destroyBanner()
	{
		Console.WriteLine("MobclixAndroid: destroy banner");
		HasBanner = false;
		Hidden = false;
	}

	public static float getScreenDensity()
	{
		// Fixed at 1 in this stub, so nothing scales with density; on a real device the screen
		// density varies.
		return 1f;
	}
}
