// Stand-in for UnityEngine.UI: the widgets the scripts read and write. The host raises their
// events (a click, a dropdown pick, the end of an edit) as the Inspector's wiring would.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour { public Color color = Color.white; }

	public class Button : Behaviour
	{
		public bool interactable = true;
		/// <summary>The Inspector's On Click wiring: components on other objects that the click reaches.</summary>
		public List<Component> onClick = new List<Component>();
	}

	public class Toggle : Behaviour { public bool isOn; }

	public class Slider : Behaviour
	{
		public float minValue;
		public float maxValue = 1f;
		float current;
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class Dropdown : Behaviour
	{
		public int value;
		/// <summary>The Inspector's On Value Changed wiring.</summary>
		public Action onValueChanged;
	}

	public class InputField : Behaviour
	{
		public Text textComponent;
		/// <summary>The Inspector's On End Edit wiring.</summary>
		public Action onEndEdit;
		public string text
		{
			get { return textComponent.text; }
			set { textComponent.text = value; }
		}
	}
}
