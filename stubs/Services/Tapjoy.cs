// Stand-in for the Tapjoy offer wall's Java connection (ad service, not rebuilt): no offers are shown, so the balance of tap points grows only by a test's own Earn.
using System;
using UnityEngine;

public class TapjoyConnect : AndroidJavaObject
{
	public static readonly TapjoyConnect Instance = new TapjoyConnect();
	private int points;
	private string answer = "";

	public static void Earn(int value)
	{
		Instance.points += value;
	}

	public override void Call(string methodName, params object[] args)
	{
		Console.WriteLine("Tapjoy: " + methodName);
		if (methodName == "getTapPoints")
			answer = "GetTapPointsData";
		else if (methodName == "spendTapPoints")
		{
			int value = (int)args[0];
			answer = value <= points ? "SpendTapPointsData" : "SpendTapPointsDataFail";
			if (value <= points)
				points -= value;
		}
	}

	public override T Call<T>(string methodName, params object[] args)
	{
		if (methodName == "getTapPointsTotal")
			return (T)(object)points;
		if (methodName != "didReceive" + answer)
			return default(T);
		answer = "";
		return (T)(object)true;
	}
}
