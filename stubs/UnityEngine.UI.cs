// Stand-in for Unity 5's UnityEngine.UI (and the UnityEvent it uses) as the scripts call it: the state of
// the UI components (colour, text, sprite, fill, toggle, slider value, layout sizes) kept and read back.
// Nothing is drawn or laid out; a Toggle flips on a tap's click (UnityHost.cs). CrossFadeColor sets the
// colour at once (no fade). Left out: every member the scripts do not call.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		static readonly Texture2D blank = new Texture2D(100, 100);
		public Color color { get; set; } = Color.white;
		/// <summary>The picture shown; a blank 100x100 one when there is none.</summary>
		public virtual Texture mainTexture { get { return blank; } }
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a);
		}
	}

	public class Text : Graphic
	{
		string value = "";
		public string text { get { return value; } set { this.value = value ?? ""; } }
	}

	public class Image : Graphic
	{
		float fill = 1;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return fill; } set { fill = value < 0 ? 0 : value > 1 ? 1 : value; } }
		public override Texture mainTexture { get { return sprite != null ? sprite.texture : base.mainTexture; } }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
		public override Texture mainTexture { get { return texture != null ? texture : base.mainTexture; } }
	}

	public class Selectable : UIBehaviour
	{
		Graphic target;
		/// <summary>The Image on the same object unless set.</summary>
		public Graphic targetGraphic { get { return target != null ? target : target = GetComponent<Image>(); } set { target = value; } }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		bool on = true;
		public ToggleEvent onValueChanged = new ToggleEvent();
		/// <summary>A new value raises onValueChanged.</summary>
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
	}

	public class Slider : Selectable { public float value { get; set; } }

	public class ScrollRect : UIBehaviour { public RectTransform content { get; set; } }

	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize { get; set; } = new Vector2(100, 100);
		public Vector2 spacing { get; set; }
	}
}
