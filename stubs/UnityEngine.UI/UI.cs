// Stand-in for Unity's UI (not Unity's code): buttons, images and texts.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			List<Action> listeners = new List<Action>();

			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }

			public void Invoke()
			{
				foreach (Action call in listeners.ToArray()) {
					call();
				}
			}
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public Image image { get { return GetComponent<Image>(); } }
	}
}
