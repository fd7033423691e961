/*
 * Drives the game from standard input, one command per line, and prints what each command did.
 * Main starts the scenes and then passes each line to Do. Do runs Command and adds the new scene's
 * name when Engine's load count has moved. It then empties the engine's sound log into the reply.
 * Command turns the first word into a scene load, some frames, input for the next frame, a click,
 * a sent contact or a Show listing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start. It does the host's part: loads scene 0, then turns each typed line into frames,
/// keys, tilts, touches, clicks and contacts, and prints what each did.
/// </summary>
public static class Program
{
		static int loads;

		public static void Main ()
		{
				// This makes arguments such as tilt 0.5 parse, and Show print numbers, with a
				// decimal point on any machine.
				CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
				Scenes.Start (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "brick-breaker-prefs"));
				// Taken after the start, so the first command does not announce scene 0 again.
				loads = Engine.loads;
				Console.WriteLine ("scene " + Scenes.list [0].name);
				string line;
				while ((line = Console.ReadLine ()) != null)
						Console.Write (Do (line));
		}

		public static string Do (string line)
		{
				List<string> said = new List<string> ();
				try {
						said.Add (Command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries)));
				} catch (Exception e) {
						// A missing word gives IndexOutOfRangeException and a bad number gives
						// FormatException, and both are reported as a bad command. Any other
						// exception, such as the one Find throws or an unknown key name, is
						// reported by its message.
						said.Add (e is FormatException || e is IndexOutOfRangeException ? "bad command: " + line : e.Message);
				}
				if (loads != Engine.loads) {
						loads = Engine.loads;
						said.Add ("scene " + Scenes.list [Application.loadedLevel].name);
				}
				said.AddRange (Engine.log.Select (sound => "sound: " + sound));
				Engine.log.Clear ();
				// Empty replies, such as a successful load's, are dropped, so a load answers only
				// with its scene line and sounds.
				return string.Join ("\n", said.Where (s => s != "")) + "\n";
		}

		static string Command (string[] word)
		{
				switch (word [0]) {
				case "load":
						int index = Engine.Index (word [1]);
						// A scene name is tried first, then the word as a build index. So load 2
						// loads Newmenu, while load 9 and load -1 answer no scene.
						if (index < 0 && !int.TryParse (word [1], out index) || index < 0 || index >= Scenes.list.Length)
								return "no scene " + word [1];
						Engine.Load (index);
						return "";
				case "frames":
						for (int i = int.Parse (word [1]); i > 0; i--)
								Engine.Frame ();
						return word [1] + " frames";
				case "key":
						Input.keys.Add (Enum.Parse<KeyCode> (word [1], true));
						return "key " + word [1] + " next frame";
				case "tilt":
						Input.acceleration = new Vector3 (float.Parse (word [1]), 0, 0);
						return "tilt " + word [1];
				case "touch":
						float dx = float.Parse (word [1]);
						// A zero delta counts as a touch that begins and any other delta as a
						// move. The second word is the tap count.
						Input.touches = new[] { new Touch { deltaPosition = new Vector2 (dx, 0), tapCount = int.Parse (word [2]), phase = dx == 0 ? TouchPhase.Began : TouchPhase.Moved } };
						return "touch next frame";
				case "click":
						Button button = Find (word [1]).GetComponent<Button> ();
						if (button == null || !button.interactable)
								return "no interactable button at " + word [1];
						button.onClick.Invoke ();
						return "clicked " + word [1];
				case "hit":
						// Each side gets OnCollisionEnter with a Collision that names the other
						// side.
						Find (word [1]).SendMessage ("OnCollisionEnter", new Collision (Find (word [2])));
						Find (word [2]).SendMessage ("OnCollisionEnter", new Collision (Find (word [1])));
						return word [1] + " hit " + word [2];
				case "enter":
						Collider collider = Find (word [2]).GetComponent<Collider> ();
						if (collider == null)
								return word [2] + " has no collider";
						Find (word [1]).SendMessage ("OnTriggerEnter", collider);
						return word [2] + " entered " + word [1];
				case "show":
						return Show ();
				}
				return "unknown command: " + word [0];
		}

		/// <summary>
		/// Only active objects are found. A missing one throws, and Do prints the exception's
		/// message.
		/// </summary>
		static GameObject Find (string name)
		{
				GameObject found = GameObject.Find (name);
				if (found == null)
						throw new ArgumentException ("no active object " + name);
				return found;
		}

		static string Show ()
		{
				List<string> lines = new List<string> ();
				foreach (GameObject g in Engine.scene.Where (g => g.activeInHierarchy)) {
						string about = PathOf (g.transform) + string.Format (" ({0:0.##}, {1:0.##})", g.transform.position.x, g.transform.position.y);
						if (g.GetComponent<Text> () is Text text)
								about += " \"" + text.text + "\"";
						if (g.GetComponent<Image> () is Image image)
								about += " " + image.sprite?.name + (image.color.a > 0 ? string.Format (" colour {0},{1},{2},{3}", image.color.r, image.color.g, image.color.b, image.color.a) : "");
						if (g.GetComponent<MeshRenderer> () is MeshRenderer mesh)
								about += " material " + mesh.sharedMaterial?.name;
						lines.Add (about);
				}
				lines.Add ("time scale " + Time.timeScale);
				lines.Add ("prefs: " + string.Join (", ", PlayerPrefs.values.Select (v => v.Key + " " + v.Value)));
				return string.Join ("\n", lines);
		}

		static string PathOf (Transform t)
		{
				// Builds the path from the root down, such as /UI/PauseButton/PauseBG, in the form
				// GameObject.Find accepts with a leading slash.
				return (t.parent == null ? "" : PathOf (t.parent)) + "/" + t.gameObject.name;
		}
}
