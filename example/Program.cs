// Western Gun without Unity: starts at the intro (or the scene named), then reads one command a line
// and prints the last frame after each: wait S, click X Y, hold X Y S, key NAME, type TEXT, objects.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Numbers format and parse with '.' whatever the machine's locale.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
Driver.Start(args.Length > 0 ? args[0] : "realsplash");
Console.Write(Driver.Screen());
string line;
while ((line = Console.ReadLine()) != null) {
	string[] w = line.Trim().Split(' ');
	// Only the sounds played by this command are kept.
	Engine.sounds.Clear();
	float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
	int need = w[0] switch { "wait" or "key" => 2, "click" => 3, "hold" => 4, _ => 1 };
	// Too few arguments, a non-number, or a key that is no KeyCode name gives the help line.
	bool ok = w.Length >= need && w.Skip(1).Take(need - 1).All(a => w[0] == "key"
		? Enum.TryParse<KeyCode>(a, out _) : float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
	switch (ok ? w[0] : "") {
	case "wait": Driver.Wait(F(1)); break;
	case "click": Driver.Click(F(1), F(2)); break;
	case "hold": Driver.Hold(F(1), F(2), F(3)); break;
	case "key": Driver.Key(w[1]); break;
	// Everything after "type " is typed, spaces included.
	case "type": Driver.Type(line.Trim().Length > 5 ? line.Trim().Substring(5) : ""); break;
	// Skips stepping and the screen print.
	case "objects": Console.Write(Driver.Objects()); continue;
	default: Console.WriteLine("commands: wait S, click X Y, hold X Y S, key Escape|Menu, type TEXT, objects"); continue;
	}
	Console.Write(Driver.Screen());
}
