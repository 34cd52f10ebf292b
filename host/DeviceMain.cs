/*
 * Runs one device: Start prepares logging, random seed, saved preferences, networking and the
 * scene table, then opens "Menu". After that the caller alternates Step, which advances one frame,
 * with Command, which turns a one-line text command into a UI action or an input change and
 * answers with a string. An empty answer means the command ran; any other answer describes why it
 * did not, and "show" answers with a text dump of the visible screen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

namespace Host
{
	/// <summary>
	/// The part of the host that runs inside a device's own context: the frame step, the player's
	/// commands and the text screen.
	/// </summary>
	public static class DeviceMain
	{
		/// <summary>
		/// Scenes.Register has to run before Load("Menu"), so that "Menu" and every other scene
		/// name is already registered when the first load asks for it.
		/// </summary>
		public static void Start(int number, object cloud, Action<string> log, string prefsPath)
		{
			Engine.log = log;
			// Seeding with the device number gives the same Random sequence every time the same
			// number is used.
			UnityEngine.Random.InitState(number);
			PlayerPrefs.Load(prefsPath);
			PhotonNetwork.UseCloud(cloud);
			Scenes.Register();
			Load("Menu");
		}

		/// <summary>Loads a scene at the end of a frame, then runs one more so its Start calls have run.</summary>
		static string Load(string scene)
		{
			Engine.LoadScene(scene);
			Step();
			Step();
			return "";
		}

		public static void Step()
		{
			// An exception from the frame is logged and swallowed, so a failing frame never stops
			// the caller from stepping again.
			try { Engine.Step(); }
			catch (Exception e) { Engine.LogException(e); }
		}

		public static string Command(string line)
		{
			// Words are split on single spaces: w[0] is the verb and w[1] is usually an object
			// name. For example, "click Menu Open" calls Click("Menu", "Open", null), and "click
			// Field Set 3 4" passes the argument "3 4". A missing word throws
			// IndexOutOfRangeException, which the catch below turns into "cannot: ...".
			string[] w = line.Split(' ');
			try
			{
				switch (w[0])
				{
					case "load": return Load(w[1]);
					case "click": return Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
					case "type":
						InputField field = Find(w[1]).GetComponent<InputField>();
						// The line is split again into at most three parts, so the typed text
						// keeps its spaces: "type NameField hello there" sets "hello there", and
						// "type NameField" sets "".
						field.text = line.Split(' ', 3).Length > 2 ? line.Split(' ', 3)[2] : "";
						// The listener is invoked by hand after the text is set, so it reads the
						// new value as if the player had finished editing.
						field.onEndEdit?.Invoke();
						return "";
					case "pick":
						Dropdown dropdown = Find(w[1]).GetComponent<Dropdown>();
						// A value that is not a number throws FormatException, which gives
						// "cannot: ...".
						dropdown.value = int.Parse(w[2]);
						dropdown.onValueChanged?.Invoke();
						return "";
					// Any word other than "on" turns the toggle off. Unlike "type" and "pick", no
					// listener is invoked here.
					case "toggle": Find(w[1]).GetComponent<Toggle>().isOn = w[2] == "on"; return "";
					// The value is parsed with the invariant culture, so "0.5" reads the same on
					// every device locale.
					case "axis": CrossPlatformInputManager.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); return "";
					case "hold": CrossPlatformInputManager.Press(w[1], false); return "";
					case "tap": CrossPlatformInputManager.Press(w[1], true); return "";
					case "release": CrossPlatformInputManager.Release(w[1]); return "";
					case "show": return Show();
				}
				return "unknown command: " + w[0];
			}
			catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is FormatException)
			{
				return "cannot: " + line;
			}
		}

		/// <summary>The active object of that name; NAME#2 is the second of them.</summary>
		static GameObject Find(string name)
		{
			// For "Enemy#2", hash is 5, so index becomes 2 and name becomes "Enemy", and the first
			// active match is skipped. Because the test is hash > 0, a name that starts with '#'
			// is taken literally. When there are fewer matches than the index, the result is null.
			int index = 1;
			int hash = name.LastIndexOf('#');
			if (hash > 0) { index = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
			return Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Skip(index - 1).FirstOrDefault();
		}

		/// <summary>
		/// Every MonoBehaviour on the target is searched for a method of that name, and so is every
		/// component wired into the button's onClick. The method is invoked on each component that
		/// has it.
		/// </summary>
		static string Click(string objectName, string method, string arg)
		{
			GameObject target = Find(objectName);
			if (target == null) return "no active object " + objectName;
			Button button = target.GetComponent<Button>();
			if (button != null && !button.interactable) return objectName + " is not interactable";
			bool called = false;
			// Without a Button the onClick part is an empty list. Objects built by Wired put other
			// objects' scripts in onClick, so clicking a button can reach a method on a script
			// that lives elsewhere.
			foreach (Component c in target.GetComponents().Where(c => c is MonoBehaviour).Concat(button?.onClick ?? new List<Component>()))
			{
				// Non-public instance methods count too, so private handlers can be clicked.
				MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				called = true;
				// Only the first parameter is filled. The argument text is converted to its type
				// with the invariant culture, so "3" becomes 3 for an int parameter. A method with
				// no parameters is invoked with null.
				object[] args = m.GetParameters().Length == 0 ? null
					: new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				// An exception inside the called method is logged as its inner exception, and the
				// loop carries on with the remaining components.
				try { m.Invoke(c, args); }
				catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
			}
			// called is set as soon as a method is found, so a method that threw still counts as
			// called.
			return called ? "" : "no " + method + " on " + objectName;
		}

		/// <summary>
		/// Builds the dump in order: the scene name, then one line per recognised component of
		/// every active object, then the GUI labels, then the ad banners currently showing.
		/// </summary>
		static string Show()
		{
			var s = new StringBuilder("scene " + Engine.sceneName);
			foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
			{
				foreach (Component c in g.GetComponents())
				{
					// The else-if chain writes at most one line per component. A Text whose text
					// is empty is left out.
					if (c is InputField input) s.Append("\ninput " + g.name + ": " + input.text);
					else if (c is Text text && text.text != "") s.Append("\ntext " + g.name + ": " + text.text);
					else if (c is Slider slider) s.Append("\nslider " + g.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
					else if (c is Button button) s.Append("\nbutton " + g.name + (button.interactable ? "" : " (not interactable)"));
					else if (c is Toggle toggle) s.Append("\ntoggle " + g.name + ": " + (toggle.isOn ? "on" : "off"));
					else if (c is Dropdown dropdown) s.Append("\ndropdown " + g.name + ": " + dropdown.value);
					else if (c is Image image && image.color.ToString() != Color.white.ToString()) s.Append("\nimage " + g.name + ": " + image.color);
				}
				// Every tagged object gets a line, whatever its components. Its position is cast
				// to Vector2, which drops z, and its z angle is rounded to whole degrees.
				if (g.tag != "Untagged")
					s.Append("\ntagged " + g.tag + " " + g.name + " at " + (Vector2)g.transform.position
						+ " angle " + g.transform.rotation.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
			}
			foreach (string label in Engine.guiLabels) s.Append("\ngui " + label);
			foreach (string ad in GoogleMobileAds.Api.BannerView.Showing()) s.Append("\nad " + ad);
			return s.ToString();
		}
	}
}
