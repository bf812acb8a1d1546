using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Setup {
	[ModuleInitializer]
	internal static void Init() { PlayerPrefs.path = Path.GetTempFileName(); }

	internal static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
}
