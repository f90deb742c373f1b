// The typed commands of the start (see DESIGN.md "The start"), one a line:
//   tap PATH              a click on the active object at PATH (Button.onClick, Toggle, InputField focus)
//   press Type.Method [ARG]  calls the public handler that the missing scene wires to a button; ARG is an
//                         int, float, bool or string, or the PATH of a GameObject
//   type PATH TEXT        sets an InputField's text (onValueChanged, onEndEdit)
//   key back | key enter  Input.GetKeyDown(Escape / Return) in the next frame
//   wait SECONDS          runs frames for that long
//   dump                  prints the active objects
//   quit                  OnApplicationQuit, then the end
// PATH is a hierarchy path with '/', from a root object ("/Canvas/ScreenMain") or relative ("ScreenMain/Logo"),
// or the name of one active object; where it names several, [N] takes the N-th ("list/Row(Clone)[2]").
// A name that holds '/' (the app names some objects after a file path) is taken whole when no path matches.
// Problems are reported on a line starting with "ERROR:".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class PlayerCommands {
	// Runs one frame, then the command, as the program takes one command between frames; false when the
	// program is to end (quit). Nothing more runs once the app has called Application.Quit.
	public static bool Run(string line, TextWriter output) {
		EngineLoop.RunFrame();
		string text = line.Trim();
		if (text.Length == 0 || EngineLoop.QuitRequested) {
			return true;
		}
		string rest;
		string command = Split(text, out rest);
		switch (command) {
		case "tap":
			Tap(rest, output);
			break;
		case "press":
			Press(rest, output);
			break;
		case "type":
			string typed;
			string path = Split(rest, out typed);
			GameObject field = Find(path, output);
			if (field != null && !UIInput.Type(field, typed)) {
				output.WriteLine("ERROR: no InputField that takes text at " + path);
			}
			break;
		case "key":
			if (rest == "back") {
				EngineLoop.PressKey(KeyCode.Escape);
			} else if (rest == "enter") {
				EngineLoop.PressKey(KeyCode.Return);
			} else {
				output.WriteLine("ERROR: key back or key enter, not: " + rest);
			}
			break;
		case "wait":
			float seconds;
			if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				Wait(seconds);
			} else {
				output.WriteLine("ERROR: wait SECONDS, not: " + rest);
			}
			break;
		case "dump":
			Dump(output);
			break;
		case "quit":
			EngineLoop.SendApplicationQuit();
			return false;
		default:
			output.WriteLine("ERROR: unknown command: " + text);
			break;
		}
		return true;
	}

	// Runs frames for that many seconds of real time.
	public static void Wait(float seconds) {
		EngineLoop.RunFor(seconds);
	}

	static string Split(string text, out string rest) {
		int space = text.IndexOf(' ');
		if (space < 0) {
			rest = "";
			return text;
		}
		rest = text.Substring(space + 1).Trim();
		return text.Substring(0, space);
	}

	static void Tap(string path, TextWriter output) {
		GameObject target = Find(path, output);
		if (target != null && !UIInput.Click(target)) {
			output.WriteLine("ERROR: nothing at " + path + " takes a click");
		}
	}

	// The active object at the path; null (and an error line) when there is none or more than one. A path
	// that names several ends in [N] to take the N-th of them (from 0, in dump order).
	public static GameObject Find(string path, TextWriter output) {
		int pick = -1;
		string text = path;
		int open = path.LastIndexOf('[');
		if (open > 0 && path.EndsWith("]") && int.TryParse(path.Substring(open + 1, path.Length - open - 2), out pick)) {
			text = path.Substring(0, open);
		}
		bool fromRoot = text.StartsWith("/");
		string[] parts = text.Trim('/').Split('/');
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in ActiveObjects()) {
			if (Matches(go, parts, fromRoot)) {
				found.Add(go);
			}
		}
		if (found.Count == 0) {
			found = ActiveObjects().FindAll(go => go.name == text);
		}
		if (pick >= 0) {
			if (pick < found.Count) {
				return found[pick];
			}
			output.WriteLine("ERROR: " + text + " names " + found.Count + " active objects, no [" + pick + "]");
			return null;
		}
		if (found.Count > 1) {
			List<GameObject> full = found.FindAll(go => Matches(go, parts, true));
			if (full.Count == 1) {
				return full[0];
			}
		}
		if (found.Count == 1) {
			return found[0];
		}
		if (found.Count == 0) {
			output.WriteLine("ERROR: no active object at " + path);
		} else {
			output.WriteLine("ERROR: " + path + " names " + found.Count + " active objects (take one with [N]): " + string.Join(", ", found.ConvertAll(PathOf).ToArray()));
		}
		return null;
	}

	static bool Matches(GameObject go, string[] parts, bool fromRoot) {
		Transform t = go.transform;
		for (int i = parts.Length - 1; i >= 0; i--) {
			if (t == null || t.name != parts[i]) {
				return false;
			}
			t = t.parent;
		}
		return !fromRoot || t == null;
	}

	static string PathOf(GameObject go) {
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			path = t.name + "/" + path;
		}
		return "/" + path;
	}

	static List<GameObject> ActiveObjects() {
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject root in EngineLoop.RootObjects) {
			Collect(root.transform, list);
		}
		return list;
	}

	static void Collect(Transform t, List<GameObject> list) {
		if (!t.gameObject.activeInHierarchy) {
			return;
		}
		list.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) {
			Collect(t.GetChild(i), list);
		}
	}

	// press Type.Method [ARG]: the method on the live component of that type (an active one first).
	static void Press(string rest, TextWriter output) {
		string arg;
		string target = Split(rest, out arg);
		int dot = target.LastIndexOf('.');
		if (dot <= 0) {
			output.WriteLine("ERROR: press Type.Method [ARG], not: " + rest);
			return;
		}
		string typeName = target.Substring(0, dot);
		string methodName = target.Substring(dot + 1);
		Component component = null;
		foreach (GameObject root in EngineLoop.RootObjects) {
			foreach (Component c in root.GetComponentsInChildren<Component>(true)) {
				if (c.GetType().Name == typeName && (component == null || !component.gameObject.activeInHierarchy && c.gameObject.activeInHierarchy)) {
					component = c;
				}
			}
		}
		if (component == null) {
			output.WriteLine("ERROR: no " + typeName + " in the scene");
			return;
		}
		int given = arg.Length == 0 ? 0 : 1;
		foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != methodName || ps.Length < given || (ps.Length > given && !ps[given].IsOptional)) {
				continue;
			}
			object[] values = new object[ps.Length];
			try {
				for (int i = 0; i < ps.Length; i++) {
					values[i] = i < given ? Convert(arg, ps[i].ParameterType, output) : ps[i].DefaultValue;
				}
				if (given == 1 && values[0] == null) {
					return;
				}
			} catch (FormatException) {
				output.WriteLine("ERROR: " + arg + " is not a " + ps[0].ParameterType.Name);
				return;
			}
			try {
				m.Invoke(component, values);
			} catch (TargetInvocationException e) {
				output.WriteLine("ERROR: " + target + " threw " + e.InnerException);
			}
			return;
		}
		output.WriteLine("ERROR: " + typeName + " has no public " + methodName + " taking " + given + " argument(s)");
	}

	// A GameObject argument (the button that the scene passes to a handler) is given by its path.
	static object Convert(string arg, Type type, TextWriter output) {
		if (type == typeof(GameObject)) {
			return Find(arg, output);
		}
		if (type == typeof(int)) {
			return int.Parse(arg, CultureInfo.InvariantCulture);
		}
		if (type == typeof(float)) {
			return float.Parse(arg, CultureInfo.InvariantCulture);
		}
		if (type == typeof(bool)) {
			return bool.Parse(arg);
		}
		return arg;
	}

	// The active objects, one a line, indented by depth, with what they show.
	public static void Dump(TextWriter output) {
		foreach (GameObject root in EngineLoop.RootObjects) {
			Dump(root.transform, 0, output);
		}
	}

	static void Dump(Transform t, int depth, TextWriter output) {
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) {
			return;
		}
		StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Text) {
				line.Append(" \"").Append(((Text)c).text.Replace("\n", "\\n")).Append('"');
			} else if (c is UnityEngine.UI.Image && ((UnityEngine.UI.Image)c).sprite != null) {
				line.Append(" <").Append(((UnityEngine.UI.Image)c).sprite.name).Append('>');
			} else if (c is RawImage && ((RawImage)c).texture != null) {
				line.Append(" <").Append(((RawImage)c).texture.name).Append('>');
			} else if (c is Button) {
				line.Append(" [Button]");
			} else if (c is InputField) {
				line.Append(" [InputField \"").Append(((InputField)c).text).Append("\"]");
			} else if (c is Toggle) {
				line.Append(((Toggle)c).isOn ? " [Toggle on]" : " [Toggle off]");
			}
		}
		output.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) {
			Dump(t.GetChild(i), depth + 1, output);
		}
	}
}
