// Stand-in for OpenFeint (the OpenFeint social dashboard, not rebuilt): prints that the dashboard opens.
using System;

public static class OpenFeint
{
	public static void LaunchDashboard()
	{
		Console.WriteLine("OpenFeint: dashboard");
	}
}
