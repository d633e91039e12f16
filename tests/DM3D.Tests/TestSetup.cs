/*
 * Sets invariant culture when the test assembly loads, and runs test collections one at a time.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	[ModuleInitializer]
	internal static void InvariantCulture()
	{
		// The default covers threads that set no culture; the next line sets the already running
		// thread.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}
}
