// Stand-in for the third-party UIToolkit library and its UI manager: sprites, zoom buttons, text
// instances and layouts keep the image, text, scale, position, hidden and disabled state that the
// HUDs set; a tap on a visible, enabled button raises its onTouchUpInside. Nothing is drawn: the
// host lists what is visible through UI.visibleElements() and taps through UI.tap().
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI : MonoBehaviour
{
	internal static float screenWidth = 480f;
	internal static float screenHeight = 800f;
	internal static List<UIToolkit> _toolkits = new List<UIToolkit>();
	internal static List<UIAnimation> _animations = new List<UIAnimation>();

	public void Init(int width, int height)
	{
		screenWidth = width;
		screenHeight = height;
	}

	void Update()
	{
		foreach (UIAnimation a in _animations.ToArray())
		{
			if (a.step(Time.deltaTime)) _animations.Remove(a);
		}
	}

	/// <summary>The host's part: every visible sprite, text and button of the loaded scene, in the order they were made.</summary>
	public static List<UIObject> visibleElements()
	{
		List<UIObject> list = new List<UIObject>();
		foreach (UIToolkit toolkit in _toolkits)
		{
			if (!toolkit || !toolkit.gameObject.activeInHierarchy) continue;
			foreach (UIObject o in toolkit._objects) if (!o.hidden) list.Add(o);
		}
		list.Sort((a, b) => a._order.CompareTo(b._order));
		return list;
	}

	/// <summary>The host's part: a finger lifted on the button. A hidden or disabled one ignores it.</summary>
	public static bool tap(UIButton button)
	{
		if (button.hidden || button.disabled) return false;
		button.touchUpInside();
		return true;
	}
}

public class UIToolkit : MonoBehaviour
{
	internal readonly List<UIObject> _objects = new List<UIObject>();

	public UIToolkit() { UI._toolkits.Add(this); }

	public UISprite addSprite(string filename, int xPos, int yPos)
	{
		UISprite sprite = new UISprite(filename);
		sprite.position = new Vector3(xPos, -yPos, 0);
		return addSprite(sprite);
	}

	public UISprite addSprite(UISprite sprite)
	{
		_objects.Add(sprite);
		return sprite;
	}

	internal void add(UIObject o) { _objects.Add(o); }
}

public enum UIxAnchor { Left }

public static class UIRelative
{
	public static float xPercentFrom(UIxAnchor anchor, float width, float percent)
	{
		return width * percent;
	}

	/// <summary>A height in screen pixels as a fraction of the screen height.</summary>
	public static float y100(float pixels) { return pixels / UI.screenHeight; }
}

public static class Easing
{
	public static class Linear
	{
		public static readonly Func<float, float> easeInOut = t => t;
	}

	public static class Sinusoidal
	{
		public static readonly Func<float, float> easeInOut = t => -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
	}
}

internal class UIAnimation
{
	readonly float _duration;
	readonly Func<float, float> _easing;
	readonly Action<float> _apply;
	float _elapsed;

	internal UIAnimation(float duration, Func<float, float> easing, Action<float> apply)
	{
		_duration = duration;
		_easing = easing;
		_apply = apply;
	}

	// Applies the eased progress; true once the animation has reached its end.
	internal bool step(float deltaTime)
	{
		_elapsed += deltaTime;
		float t = _duration <= 0f ? 1f : Mathf.Clamp01(_elapsed / _duration);
		_apply(_easing(t));
		return t >= 1f;
	}
}

public class UIObject
{
	static int _lastOrder;
	internal readonly int _order = ++_lastOrder;
	bool _hidden;

	public Vector3 position;
	public Vector3 scale = Vector3.one;
	public Vector3 eulerAngles;
	public UIObject parentUIObject;
	public float alpha = 1f;
	protected float _baseWidth = 100f;
	protected float _baseHeight = 50f;

	public virtual bool hidden { get { return _hidden; } set { _hidden = value; } }

	public virtual float width { get { return _baseWidth * scale.x; } }
	public virtual float height { get { return _baseHeight * scale.y; } }

	float areaX { get { return parentUIObject == null ? 0f : parentUIObject.position.x; } }
	float areaY { get { return parentUIObject == null ? 0f : -parentUIObject.position.y; } }
	float areaWidth { get { return parentUIObject == null ? UI.screenWidth : parentUIObject.width; } }
	float areaHeight { get { return parentUIObject == null ? UI.screenHeight : parentUIObject.height; } }

	// x and y are this object's left and top edges, in pixels from the area's left and top.
	void place(float x, float y) { position = new Vector3(areaX + x, -(areaY + y), position.z); }

	public void positionCenter() { positionFromCenter(0f, 0f); }

	public void positionFromCenter(float percentFromTop, float percentFromLeft)
	{
		place(areaWidth * (0.5f + percentFromLeft) - width / 2, areaHeight * (0.5f + percentFromTop) - height / 2);
	}

	public void positionFromTop(float percentFromTop) { positionFromTop(percentFromTop, 0f); }

	public void positionFromTop(float percentFromTop, float percentFromLeft)
	{
		place(areaWidth * (0.5f + percentFromLeft) - width / 2, areaHeight * percentFromTop);
	}

	public void positionFromBottom(float percentFromBottom) { positionFromBottom(percentFromBottom, 0f); }

	public void positionFromBottom(float percentFromBottom, float percentFromLeft)
	{
		place(areaWidth * (0.5f + percentFromLeft) - width / 2, areaHeight * (1f - percentFromBottom) - height);
	}

	public void positionFromLeft(float percentFromTop, float percentFromLeft)
	{
		place(areaWidth * percentFromLeft, areaHeight * (0.5f + percentFromTop) - height / 2);
	}

	public void positionFromTopLeft(float percentFromTop, float percentFromLeft)
	{
		place(areaWidth * percentFromLeft, areaHeight * percentFromTop);
	}

	public void positionFromBottomLeft(float percentFromBottom, float percentFromLeft)
	{
		place(areaWidth * percentFromLeft, areaHeight * (1f - percentFromBottom) - height);
	}

	public void positionFromBottomRight(float percentFromBottom, float percentFromRight)
	{
		place(areaWidth * (1f - percentFromRight) - width, areaHeight * (1f - percentFromBottom) - height);
	}

	public void positionTo(float duration, Vector3 target, Func<float, float> ease)
	{
		Vector3 start = position;
		UI._animations.Add(new UIAnimation(duration, ease, t => position = Vector3.Lerp(start, target, t)));
	}

	public void alphaTo(float duration, float target, Func<float, float> ease)
	{
		float start = alpha;
		UI._animations.Add(new UIAnimation(duration, ease, t => alpha = start + (target - start) * t));
	}
}

public class UISprite : UIObject
{
	public string imageName;

	public UISprite() { }

	public UISprite(string imageName) { this.imageName = imageName; }

	public void setSize(float width, float height)
	{
		_baseWidth = width / scale.x;
		_baseHeight = height / scale.y;
	}
}

public class UIButton : UISprite
{
	public bool disabled;
	public event Action<UIButton> onTouchUpInside;

	public UIButton(string imageName) : base(imageName) { }

	internal void touchUpInside()
	{
		if (onTouchUpInside != null) onTouchUpInside(this);
	}
}

public class UIZoomButton : UIButton
{
	public Vector3 initialScale = Vector3.one;

	UIZoomButton(string imageName) : base(imageName) { }

	public static UIZoomButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos)
	{
		UIZoomButton button = new UIZoomButton(filename);
		button.position = new Vector3(xPos, -yPos, 0);
		manager.addSprite(button);
		return button;
	}
}

public enum UITextAlignMode { Left, Center }

public class UIText
{
	readonly UIToolkit _manager;

	public UIText(UIToolkit manager, string fontName, string textureName)
	{
		_manager = manager;
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos)
	{
		UITextInstance instance = new UITextInstance(text);
		instance.position = new Vector3(xPos, -yPos, 0);
		_manager.add(instance);
		return instance;
	}
}

public class UITextInstance : UIObject
{
	public string text;
	public float textScale = 1f;
	public UITextAlignMode alignMode = UITextAlignMode.Left;

	public UITextInstance(string text) { this.text = text; }

	public override float width { get { return 16f * textScale * (text == null ? 0 : text.Length); } }
	public override float height { get { return 24f * textScale; } }
}

/// <summary>Lays its children in a row (horizontal) or a column (vertical); hiding it hides them.</summary>
public class UIAbstractContainer : UIObject
{
	readonly List<UIObject> _children = new List<UIObject>();
	readonly int _spacing;
	readonly bool _vertical;

	protected UIAbstractContainer(int spacing, bool vertical)
	{
		_spacing = spacing;
		_vertical = vertical;
	}

	public void addChild(params UIObject[] children)
	{
		foreach (UIObject child in children)
		{
			child.parentUIObject = this;
			_children.Add(child);
		}
	}

	public override bool hidden
	{
		get { return base.hidden; }
		set
		{
			base.hidden = value;
			foreach (UIObject child in _children) child.hidden = value;
		}
	}

	public void matchSizeToContentSize()
	{
		float along = 0f;
		float across = 0f;
		foreach (UIObject child in _children)
		{
			along += (_vertical ? child.height : child.width) + _spacing;
			across = Math.Max(across, _vertical ? child.width : child.height);
		}
		_baseWidth = (_vertical ? across : along) / scale.x;
		_baseHeight = (_vertical ? along : across) / scale.y;
	}
}

public class UIHorizontalLayout : UIAbstractContainer
{
	public UIHorizontalLayout(int spacing) : base(spacing, false) { }
}

public class UIVerticalLayout : UIAbstractContainer
{
	public UIVerticalLayout(int spacing) : base(spacing, true) { }
}
