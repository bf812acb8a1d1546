/*
 * Shared helpers for the tests. The module initializer points PlayerPrefs at a new temporary file
 * before any test runs, and the assembly attribute runs the tests one at a time.
 */
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Setup {
	[ModuleInitializer]
	internal static void Init() { PlayerPrefs.path = Path.GetTempFileName(); }

	internal static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();

	internal static object Get(object o, string field) =>
		o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

	/// <summary>
	/// Polls the condition with a zero wait between checks, at most 3000 times, then asserts it so
	/// that a timeout fails the test.
	/// </summary>
	internal static void Until(System.Func<bool> done) {
		for (int i = 0; i < 3000 && !done(); i++) Driver.Wait(0);
		Assert.True(done());
	}
}
