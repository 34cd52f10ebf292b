/*
 * Sets up physics layers and their collision rules, registers the start scene, and provides the
 * builders that every scene file uses. Register names the layers first, so Layer lookups resolve
 * from then on, and then hands on to RegisterMore. Prefab keeps Engine.prefabMode raised while its
 * builder runs, even when builders nest or throw.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The scenes and prefabs, built in code and wired as the Inspector would wire them: only the
	/// objects the scripts look up by name or reach through their fields. Art, sounds and effects are
	/// blank placeholders.
	/// </summary>
	static partial class Scenes
	{
		public static void Register()
		{
			// Each entry's position is its layer number: TeamA is 8, TeamB 9, TeamABullets 10,
			// TeamBBullets 11, Stage 12 and Zombie 13.
			string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "TeamA", "TeamB", "TeamABullets", "TeamBBullets", "Stage", "Zombie" };
			for (int i = 0; i < layers.Length; i++) LayerMask.SetLayerName(i, layers[i]);
			// Each team ignores its own bullets. The nested loop covers all four pairs of bullet
			// layers, so bullets never collide with bullets of either team.
			Physics2D.IgnoreLayerCollision(Layer("TeamA"), Layer("TeamABullets"));
			Physics2D.IgnoreLayerCollision(Layer("TeamB"), Layer("TeamBBullets"));
			foreach (string a in new[] { "TeamABullets", "TeamBBullets" })
				foreach (string b in new[] { "TeamABullets", "TeamBBullets" }) Physics2D.IgnoreLayerCollision(Layer(a), Layer(b));
			Engine.RegisterScene("Menu", Menu);
			RegisterMore();
		}

		static partial void RegisterMore();

		/// <summary>
		/// Layer resolves only the names that Register has set, so it is meant to be used after
		/// that loop.
		/// </summary>
		static int Layer(string name) { return LayerMask.NameToLayer(name); }

		// ---- building helpers ----
		static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			// With worldPositionStays false, the object keeps its local position under the new
			// parent.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}

		static GameObject Ui(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name, true);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.SetActive(active);
			return go;
		}

		static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

		static Text Label(string name, GameObject parent, string text = "")
		{
			Text t = Add<Text>(Ui(name, parent));
			t.text = text;
			return t;
		}

		static Slider Bar(string name, GameObject parent, bool active = true) { return Add<Slider>(Ui(name, parent, active)); }

		static GameObject Btn(string name, GameObject parent, bool active = true)
		{
			GameObject go = Ui(name, parent, active);
			Add<Button>(go);
			Add<Image>(go);
			return go;
		}

		static InputField Field(string name, GameObject parent)
		{
			InputField field = Add<InputField>(Ui(name, parent));
			// The text component is a label child named after the field with "Text" appended.
			field.textComponent = Label(name + "Text", field.gameObject);
			return field;
		}

		static Dropdown Drop(string name, GameObject parent, Action changed)
		{
			Dropdown d = Add<Dropdown>(Ui(name, parent));
			// onValueChanged is replaced rather than added to, so a dropdown calls only this one
			// method.
			d.onValueChanged = changed;
			return d;
		}

		static AudioClip Clip(string name) { return new AudioClip(name); }

		/// <summary>A private [SerializeField] the Inspector would set.</summary>
		static void Set(object target, string field, object value)
		{
			// Public and non-public instance fields are both found. A name the type does not
			// declare makes GetField return null.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}

		/// <summary>Builds an object outside the scene: it never gets callbacks.</summary>
		static GameObject Prefab(string name, Action<GameObject> build, bool register = false)
		{
			// prefabMode is a counter, so nesting works: while Player's builder calls Prefab for
			// its Bullet, the counter goes to 2 and back to 1. finally lowers it even when the
			// builder throws.
			Engine.prefabMode++;
			try
			{
				var go = new GameObject(name);
				build(go);
				// An unregistered prefab is reachable only through the fields it is stored in.
				if (register) Engine.RegisterPrefab(go);
				return go;
			}
			finally { Engine.prefabMode--; }
		}

		// ---- Menu, the start scene ----
		static void Menu()
		{
			GameObject admob = Obj("Admob");
			Add<Admob>(admob);
			Add<AdmobBottom>(admob);
			Add<AdmobInterstetial>(admob);

			GameObject bgm = Obj("BGM");
			bgm.tag = "BGM";
			Add<DontDestroy>(bgm);
			Add<AudioSource>(bgm);

			GameObject canvas = Ui("Canvas");
			InputField name = Field("NameField", canvas);
			Add<OnlineName>(name.gameObject);
			// The Text is added to the object that GameObject.Find returns for "NameLabel", which
			// is the object created just before.
			Add<NameSet>(Ui("NameLabel", canvas)).Name = Add<Text>(GameObject.Find("NameLabel"));

			GameObject level = Ui("Level", canvas);
			ExperiencePoint experience = Add<ExperiencePoint>(level);
			Add<AudioSource>(level);
			experience.LvLabel = Label("LvLabel", level);
			experience.ExperienceBar = Bar("ExperienceBar", level);
			experience.LevelUpSe = Clip("LevelUp");

			GameObject shop = Ui("ShopWindow", canvas, false);
			// WindowTrue on ShopButton opens the hidden shop, and WindowFalse with NormalUse
			// closes it.
			Add<WindowTrue>(Btn("ShopButton", canvas)).Window = shop;
			WindowFalse close = Add<WindowFalse>(Btn("CloseButton", shop));
			close.Window = shop;
			close.NormalUse = true;
			GameObject skin = Ui("Skin", shop);
			Text set = Label("Set", shop, "Set");
			set.gameObject.SetActive(false);
			// Each skin button gets a SetItem that shares the Skin category object and the hidden
			// "Set" label.
			foreach (string item in new[] { "Default", "Gign" })
			{
				SetItem setItem = Add<SetItem>(Btn(item, skin));
				setItem.Category = skin;
				setItem.Set = set.gameObject;
				setItem.CategoryName = "Skin";
				setItem.ItemName = item;
			}
			Add<UnityAdsManeger>(Btn("UnityAdsButton", canvas));

			GameObject quick = Obj("StartPhoton");
			StartPhoton start = Scripted<StartPhoton>(quick);
			start.ConnectingVersion = "1.0";
			start.StageName = "Start";
			start.LoadingPanel = Ui("LoadingPanel", canvas, false);
			Label("Loading", start.LoadingPanel, "nowLoading");
			Add<Toggle>(Ui("OnlineToggle", canvas));
		}
	}
}
