// The host's commands (see README.md): frames, wait, click, type, choose, mouse, key, gui, message, show, scene, quit.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Start
{
	public class Host
	{
		/// <summary>
		/// Quit mirrors Player.QuitRequested and keeps no state of its own; Frames, Wait and
		/// Program's read loop all check it, so once it is set no further frame runs.
		/// </summary>
		public bool Quit { get { return Player.QuitRequested; } }

		/// <summary>Registers the scenes and the prefabs, and loads scene 0 as the player does.</summary>
		public static Host Boot()
		{
			// Register runs before LoadScene(0), so scene 0 is loaded from the registered set.
			Scenes.Register();
			Player.LoadScene(0);
			return new Host();
		}

		public void Run(string line)
		{
			// Splits only at the first space, so "type Canvas/LoginPanel/Username al smith" gives
			// the word "type" and the rest "Canvas/LoginPanel/Username al smith"; command words
			// are matched case by case as written.
			string[] w = line.Split(new[] { ' ' }, 2);
			string rest = w.Length > 1 ? w[1].Trim() : "";
			switch (w[0])
			{
				// With no number, one frame runs; a non-number makes int.Parse throw, which
				// Program reports as a failed command.
				case "frames": Frames(rest.Length > 0 ? int.Parse(rest) : 1); break;
				// The default is 10 seconds of real time; the invariant culture keeps "0.5"
				// readable whatever the machine's locale.
				case "wait": Wait(rest.Length > 0 ? float.Parse(rest, CultureInfo.InvariantCulture) : 10f); break;
				case "click": Click(Find(rest)); break;
				// SplitPath keeps everything after the path as the text, spaces included.
				case "type": { string[] p = SplitPath(rest); Type(Find(p[0]), p[1]); break; }
				case "choose": { string[] p = SplitPath(rest); Choose(Find(p[0]), int.Parse(p[1])); break; }
				case "mouse": Mouse(rest); break;
				case "key": Key(rest); break;
				// One frame follows the call, as it does for most commands here.
				case "gui": GUI.Host_ClickNext(rest); Frames(1); break;
				case "message": Message(rest); break;
				// Write, not WriteLine: Show already ends each line with '\n'.
				case "show": Console.Write(Show(rest)); break;
				case "scene": SceneManager.LoadScene(rest); Frames(1); break;
				case "quit": Application.Quit(); break;
				// An unknown word prints a message instead of throwing, so the script goes on.
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}

		// "PATH TEXT": the path is the first word, unless it is quoted.
		static string[] SplitPath(string s)
		{
			// A quoted path may hold spaces: "\"A B/C\" hello" gives "A B/C" and "hello". With no
			// closing quote, IndexOf returns -1 and Substring throws.
			if (s.StartsWith("\""))
			{
				int end = s.IndexOf('"', 1);
				return new[] { s.Substring(1, end - 1), s.Substring(end + 1).Trim() };
			}
			int sp = s.IndexOf(' ');
			// "Canvas/X" with no space gives an empty text; otherwise the text is everything after
			// the first space.
			return sp < 0 ? new[] { s, "" } : new[] { s.Substring(0, sp), s.Substring(sp + 1) };
		}

		public static GameObject Find(string path)
		{
			// Quotes are stripped here because click passes its argument straight through without
			// SplitPath.
			path = path.Trim('"');
			GameObject go = path.Contains("#") ? FindNth(path.Split('/')) : GameObject.Find(path);
			// Turning null into an exception makes every command report a missing object in the
			// same way.
			if (go == null) throw new ArgumentException("no active object at " + path);
			return go;
		}

		// NAME#N in a path: the Nth active child of that name (from 1) where the path has got to, as rows made from one
		// prefab share a name. The path up to the first such part finds where it starts, as GameObject.Find does.
		static GameObject FindNth(string[] parts)
		{
			// i is the first part holding '#'; everything before it is resolved by
			// GameObject.Find.
			int i = Array.FindIndex(parts, p => p.Contains("#"));
			string head = string.Join("/", parts, 0, i + 1);
			// For "Canvas/List/Row#3/Name" the head is "Canvas/List/Row#3", cut to
			// "Canvas/List/Row"; that finds a first Row, and its parent is where counting starts.
			GameObject first = GameObject.Find(head.Substring(0, head.LastIndexOf('#')));
			if (first == null) return null;
			// A null parent means the named object is a root, so the loop counts among the scene's
			// root objects instead.
			Transform at = first.transform.parent;
			// The loop starts again at part i, so that part is resolved by counting rather than by
			// GameObject.Find's first match.
			for (; i < parts.Length; i++)
			{
				string[] p = parts[i].Split('#');
				// A part without '#' means the first match: n is 1. "Row#3" gives n 3 and skips
				// two matches.
				int n = p.Length > 1 ? int.Parse(p[1]) : 1;
				IEnumerable<Transform> children = at != null ? at.Cast<Transform>() : Player.RootObjects.Select(r => r.transform);
				// Only activeSelf children count, in transform order; an n past the count gives
				// null.
				at = children.Where(t => t.gameObject.activeSelf && t.name == p[0]).Skip(n - 1).FirstOrDefault();
				if (at == null) return null;
			}
			return at.gameObject;
		}

		/// <summary>
		/// n of zero or less runs no frame.
		/// </summary>
		public void Frames(int n) { for (int i = 0; i < n && !Quit; i++) Player.RunFrame(); }

		public void Wait(float seconds)
		{
			// Done after a few frames in a row with nothing waiting: a coroutine often starts its next request a frame later.
			// While a web request is out, a frame takes its real 1/30 s, so game-time timers don't run ahead of the network.
			Stopwatch sw = Stopwatch.StartNew();
			// idle counts frames in a row with neither a web request out nor Player.Busy; five
			// such frames end the wait, so with nothing pending "wait 10" returns after five
			// frames.
			int idle = 0;
			while (!Quit && idle < 5 && sw.Elapsed.TotalSeconds < seconds)
			{
				Frames(1);
				// The cast truncates: a FrameTime of 1/30 gives a 33 ms sleep.
				if (Player.WaitingOnNetwork) { idle = 0; Thread.Sleep((int)(Player.FrameTime * 1000)); }
				else if (Player.Busy) idle = 0;
				else idle++;
			}
		}

		// ---------------- input commands ----------------
		public void Click(GameObject go)
		{
			// A disabled tk2d item is skipped and falls through to the uGUI and collider checks.
			tk2dUIItem item = go.GetComponent<tk2dUIItem>();
			if (item != null && item.enabled) { PointAt(go); item.Host_Click(); Frames(1); return; }
			// Any Selectable, or any component that implements an EventSystems handler interface,
			// goes through HostPointer.
			if (go.GetComponent<Selectable>() != null || go.GetComponent<IEventSystemHandler>() != null)
			{
				HostPointer.Click(go);
				Frames(1);
				return;
			}
			// ClickCollider runs its own frames.
			if (go.GetComponent<Collider>() != null) { ClickCollider(go); return; }
			throw new ArgumentException(go.name + " has nothing to click");
		}

		void ClickCollider(GameObject go)
		{
			// The real mouse path is used only when picking at the screen point returns this very
			// object; if it is covered, off screen or seen by no camera, the mouse messages are
			// sent to it directly.
			Vector3? screen = ScreenPointOf(go, CamerasByDepth());
			if (screen.HasValue && Player.PickForMouse(screen.Value) == go)
			{
				// Position, press and release each get their own frame, so scripts that poll Input
				// see them on separate frames.
				Input.Host_SetMousePosition(screen.Value);
				Frames(1);
				Input.Host_MouseButton(0, true);
				Frames(1);
				Input.Host_MouseButton(0, false);
				Frames(1);
				return;
			}
			// The three messages go in the order a real click produces them, followed by one
			// frame.
			Player.SendEngineMessage(go, "OnMouseDown");
			Player.SendEngineMessage(go, "OnMouseUp");
			Player.SendEngineMessage(go, "OnMouseUpAsButton");
			Frames(1);
		}

		// A user's pointer passes over the object before pressing it (its OnMouseEnter, a hover sprite): on its screen point for a frame.
		void PointAt(GameObject go)
		{
			Vector3? screen = ScreenPointOf(go, CamerasByDepth());
			// An object no camera shows gets no hover, and Click still goes on.
			if (!screen.HasValue) return;
			Input.Host_SetMousePosition(screen.Value);
			Frames(1);
		}

		static List<Camera> CamerasByDepth()
		{
			List<Camera> cams = new List<Camera>(Camera.allCameras);
			// Highest depth first: with depths 0 and 5, the depth-5 camera is tried first.
			cams.Sort((a, b) => b.depth.CompareTo(a.depth));
			return cams;
		}

		// Where the object shows on the screen: through the deepest camera that sees its layer and has it in view.
		static Vector3? ScreenPointOf(GameObject go, List<Camera> cams)
		{
			Collider c = go.GetComponent<Collider>();
			// The collider's bounds centre is preferred to the transform's position.
			Vector3 p = c != null ? c.bounds.center : go.transform.position;
			foreach (Camera cam in cams)
			{
				// The object's layer must be in the camera's culling mask: layer 8 needs bit 256.
				if ((cam.cullingMask & (1 << go.layer)) == 0) continue;
				Vector3 s = cam.WorldToScreenPoint(p);
				// z above 0 means in front of the camera; z is set to 0 for use as a mouse
				// position.
				if (s.z > 0 && cam.pixelRect.Contains(new Vector2(s.x, s.y))) return new Vector3(s.x, s.y, 0);
			}
			return null;
		}

		public void Type(GameObject go, string text)
		{
			// The first field kind found wins, in this order; one frame follows.
			InputField f = go.GetComponent<InputField>();
			if (f != null) f.Host_Type(text);
			else if (go.GetComponent<UITextField>() != null) go.GetComponent<UITextField>().Host_Type(text);
			else if (go.GetComponent<tk2dUITextInput1>() != null) go.GetComponent<tk2dUITextInput1>().Host_Type(text);
			else if (go.GetComponent<tk2dUITextInput>() != null) go.GetComponent<tk2dUITextInput>().Host_Type(text);
			else throw new ArgumentException(go.name + " is not a text field");
			Frames(1);
		}

		public void Choose(GameObject go, int index)
		{
			// Drop-downs are tried in the same first-match way; uGUI goes through HostPointer.
			if (go.GetComponent<Dropdown>() != null) HostPointer.Choose(go, index);
			else if (go.GetComponent<tk2dUIDropDownMenu>() != null) go.GetComponent<tk2dUIDropDownMenu>().Host_Choose(index);
			else if (go.GetComponent<tk2dUIDropDownMenu1>() != null) go.GetComponent<tk2dUIDropDownMenu1>().Host_Choose(index);
			else throw new ArgumentException(go.name + " is not a drop-down");
			Frames(1);
		}

		void Mouse(string args)
		{
			// The form is "x y [down|up|scroll] [n]"; "mouse 100 200 down 1" moves and then
			// presses button 1. For scroll, n is passed to Host_Scroll. Any other third word only
			// moves the pointer.
			string[] a = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Input.Host_SetMousePosition(new Vector3(float.Parse(a[0], CultureInfo.InvariantCulture), float.Parse(a[1], CultureInfo.InvariantCulture), 0));
			if (a.Length >= 3)
			{
				int button = a.Length >= 4 ? int.Parse(a[3]) : 0;
				if (a[2] == "down") Input.Host_MouseButton(button, true);
				else if (a[2] == "up") Input.Host_MouseButton(button, false);
				else if (a[2] == "scroll") Input.Host_Scroll(button);
			}
			Frames(1);
		}

		void Key(string args)
		{
			string[] a = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			KeyCode k = Input.KeyFromName(a[0]);
			if (k == KeyCode.None) throw new ArgumentException("unknown key " + a[0]);
			// "key Space" presses and releases on two frames; "down" or "up" does one of them; any
			// other second word does nothing and runs no frame.
			if (a.Length == 1 || a[1] == "down") { Input.Host_Key(k, true); Frames(1); }
			if (a.Length == 1 || a[1] == "up") { Input.Host_Key(k, false); Frames(1); }
		}

		void Message(string args)
		{
			string[] p = SplitPath(args);
			// "message PATH METHOD ARG" sends ARG as a string: "message Canvas/X SetValue 5" calls
			// SetValue with "5".
			string[] m = p[1].Split(new[] { ' ' }, 2);
			GameObject go = Find(p[0]);
			if (m.Length > 1) go.SendMessage(m[0], m[1]); else go.SendMessage(m[0]);
			Frames(1);
		}

		// ---------------- the screen ----------------
		public static string Show(string path)
		{
			StringBuilder sb = new StringBuilder();
			List<Camera> cams = CamerasByDepth();
			// With a path, only that object and its active children print; without one, every
			// active root prints. OnGUI labels from the last frame follow either way.
			if (path.Length > 0) Print(Find(path), 0, sb, cams);
			else foreach (GameObject root in Player.RootObjects) if (root.activeSelf) Print(root, 0, sb, cams);
			foreach (string label in GUI.Host_LastFrameLabels) sb.Append("OnGUI ").Append(label).Append('\n');
			return sb.ToString();
		}

		static void Print(GameObject go, int depth, StringBuilder sb, List<Camera> cams)
		{
			// Two spaces of indent per level.
			sb.Append(' ', depth * 2).Append(go.name);
			List<string> comps = new List<string>();
			// Transform is left out, RectTransform included, since it derives from Transform.
			foreach (Component c in go.GetComponents<Component>())
				if (!(c is Transform)) comps.Add(c.GetType().Name);
			if (comps.Count > 0) sb.Append(" (").Append(string.Join(", ", comps)).Append(')');
			// UI objects get no world position.
			if (!(go.transform is RectTransform)) sb.Append(" @").Append(go.transform.position.ToString("F2"));
			// Only objects with a collider get a screen point, matching the objects Click sends
			// through ClickCollider.
			Vector3? screen = go.GetComponent<Collider>() != null ? ScreenPointOf(go, cams) : null;
			if (screen.HasValue) sb.Append(" screen=(").Append(screen.Value.x.ToString("F0")).Append(", ").Append(screen.Value.y.ToString("F0")).Append(')');
			string info = Describe(go);
			if (info.Length > 0) sb.Append(' ').Append(info);
			sb.Append('\n');
			// Inactive children and everything under them are left out.
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Print(child.gameObject, depth + 1, sb, cams);
		}

		/// <summary>
		/// null prints as "" and newlines are escaped, so each object stays on one output line.
		/// </summary>
		static string Q(string s) { return "\"" + (s ?? "").Replace("\n", "\\n") + "\""; }

		static string Describe(GameObject go)
		{
			List<string> parts = new List<string>();
			Text t = go.GetComponent<Text>(); if (t != null) parts.Add("text=" + Q(t.text));
			InputField f = go.GetComponent<InputField>(); if (f != null) parts.Add("input=" + Q(f.text));
			Toggle tg = go.GetComponent<Toggle>(); if (tg != null) parts.Add(tg.isOn ? "[on]" : "[off]");
			Dropdown d = go.GetComponent<Dropdown>();
			// Value 1 with options A, B, C prints choice=1 "B" of 3; an out-of-range value prints
			// no text.
			if (d != null) parts.Add("choice=" + d.value + (d.value >= 0 && d.value < d.options.Count ? " " + Q(d.options[d.value].text) : "") + " of " + d.options.Count);
			// Only a Selectable that isn't interactable is marked.
			Selectable s = go.GetComponent<Selectable>(); if (s != null && !s.interactable) parts.Add("[disabled]");
			TextMesh tm = go.GetComponent<TextMesh>(); if (tm != null) parts.Add("text=" + Q(tm.text));
			tk2dTextMesh tk = go.GetComponent<tk2dTextMesh>(); if (tk != null) parts.Add("text=" + Q(tk.text));
			UITextField uf = go.GetComponent<UITextField>(); if (uf != null) parts.Add("input=" + Q(uf.Text));
			tk2dUITextInput1 ti1 = go.GetComponent<tk2dUITextInput1>(); if (ti1 != null) parts.Add("input=" + Q(ti1.Text));
			tk2dUITextInput ti = go.GetComponent<tk2dUITextInput>(); if (ti != null) parts.Add("input=" + Q(ti.Text));
			tk2dUIToggleButton tb = go.GetComponent<tk2dUIToggleButton>(); if (tb != null) parts.Add(tb.IsOn ? "[on]" : "[off]");
			tk2dUIDropDownMenu dm = go.GetComponent<tk2dUIDropDownMenu>(); if (dm != null) parts.Add("choice=" + dm.Index + " of " + dm.ItemList.Count);
			Camera cam = go.GetComponent<Camera>();
			if (cam != null) parts.Add((cam.enabled ? "" : "[off] ") + (cam.orthographic ? "size=" + cam.orthographicSize.ToString("F2") : "fov=" + cam.fieldOfView.ToString("F1")) + " rot=" + go.transform.eulerAngles.ToString("F1"));
			tk2dBaseSprite sp = go.GetComponent<tk2dBaseSprite>(); if (sp != null && sp.CurrentSprite != null) parts.Add("sprite=" + Q(sp.CurrentSprite.name));
			// Empty when nothing matched, and Print then adds nothing.
			return string.Join(" ", parts);
		}
	}
}
