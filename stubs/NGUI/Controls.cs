// Stand-in replacing the NGUI toolkit: buttons, check boxes, sliders, scroll bars, inputs, the event
// listener and the UI camera. Written from the game's callers in src. A tap reaches a control the way
// a touch does: UICamera.Tap sends OnPress(true), OnSelect, OnPress(false) and OnClick to the object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The touch being handled; a drag handler clears current/pressed to cancel the click.
	public class MouseOrTouch
	{
		public GameObject current;
		public GameObject pressed;
	}

	private static GameObject s_selectedObject;

	public static GameObject hoveredObject;
	public static MouseOrTouch currentTouch;

	public bool allowMultiTouch = true;

	private Camera m_camera;

	public Camera cachedCamera
	{
		get
		{
			if (m_camera == null)
			{
				m_camera = GetComponent<Camera>();
			}
			return m_camera;
		}
	}

	// The object that has the focus; it is told OnSelect(false) when the focus leaves it.
	public static GameObject selectedObject
	{
		get { return s_selectedObject; }
		set
		{
			if (s_selectedObject == value)
			{
				return;
			}
			GameObject old = s_selectedObject;
			s_selectedObject = value;
			Notify(old, "OnSelect", false);
			Notify(value, "OnSelect", true);
		}
	}

	// A tap here goes straight to the object, so the order of the cameras changes nothing.
	public static void FirstIndexInsertCamera(UICamera cam)
	{
	}

	// A tap on the object, as a touch gives it: pressed, selected, released, clicked. A disabled
	// collider takes no touch.
	public static void Tap(GameObject go)
	{
		Collider col = (go != null) ? go.collider : null;
		if (go == null || !go.activeInHierarchy || (col != null && !col.enabled))
		{
			return;
		}
		currentTouch = new MouseOrTouch();
		currentTouch.current = go;
		currentTouch.pressed = go;
		hoveredObject = go;
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		if (currentTouch.pressed == go)
		{
			Notify(go, "OnClick", null);
		}
		currentTouch = null;
		hoveredObject = null;
	}

	private static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (onDrag != null)
		{
			onDrag(gameObject, delta);
		}
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

// Sends functionName to target (this object when none) on a click, press or release.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			Send();
		}
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)))
		{
			Send();
		}
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		GameObject receiver = (target != null) ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor = Color.white;
}

// A button is enabled while its collider takes touches; useDisableColor greys its widgets when not.
public class UIButton : UIButtonColor
{
	private static readonly Color s_disabledColor = Color.grey;

	public bool useDisableColor = true;

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col == null || col.enabled;
		}
		set
		{
			Collider col = collider;
			if (col != null)
			{
				col.enabled = value;
			}
			UIWidget widget = GetComponentInChildren<UIWidget>();
			if (widget != null && useDisableColor)
			{
				widget.color = value ? defaultColor : s_disabledColor;
			}
		}
	}
}

// Swaps its target sprite by state: normal, hovered, pressed or disabled.
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col == null || col.enabled;
		}
		set
		{
			Collider col = collider;
			if (col != null)
			{
				col.enabled = value;
			}
			SetSprite(value ? normalSprite : disabledSprite);
		}
	}

	void OnHover(bool isOver)
	{
		if (isEnabled)
		{
			SetSprite(isOver ? hoverSprite : normalSprite);
		}
	}

	void OnPress(bool pressed)
	{
		if (isEnabled)
		{
			SetSprite(pressed ? pressedSprite : normalSprite);
		}
	}

	void SetSprite(string spriteName)
	{
		if (target != null && !string.IsNullOrEmpty(spriteName))
		{
			target.spriteName = spriteName;
		}
	}
}

public class UIButtonSound : MonoBehaviour
{
}

// A tap toggles the box; boxes under one radioButtonRoot form a group with one checked. Each change
// is told to functionName on eventReceiver, with the new state.
public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	private bool m_bChecked;

	public bool isChecked
	{
		get { return m_bChecked; }
		set
		{
			if (m_bChecked == value)
			{
				return;
			}
			if (value && radioButtonRoot != null)
			{
				foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				{
					if (cb != this && cb.radioButtonRoot == radioButtonRoot)
					{
						cb.isChecked = false;
					}
				}
			}
			m_bChecked = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void OnClick()
	{
		if (enabled && (radioButtonRoot == null || !m_bChecked))
		{
			isChecked = !m_bChecked;
		}
	}
}

// Its value (0..1) is told to functionName on eventReceiver (this object when none).
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	private float m_value = 1f;

	public float sliderValue
	{
		get { return m_value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_value)
			{
				return;
			}
			m_value = v;
			GameObject receiver = (eventReceiver != null) ? eventReceiver : gameObject;
			if (!string.IsNullOrEmpty(functionName))
			{
				receiver.SendMessage(functionName, m_value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

// A scroll bar: its value (0..1) and bar size; dragging its foreground moves the value.
public class UIScrollBar : MonoBehaviour
{
	public delegate void OnScrollBarChange(UIScrollBar sb);
	public delegate void OnDragFinished();

	public OnScrollBarChange onChange;
	public OnDragFinished onDragFinished;

	private float m_value;
	private float m_size = 1f;

	public float scrollValue
	{
		get { return m_value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == m_value)
			{
				return;
			}
			m_value = v;
			if (onChange != null)
			{
				onChange(this);
			}
		}
	}

	public float barSize
	{
		get { return m_size; }
		set { m_size = Mathf.Clamp01(value); }
	}

	public void OnPressForeground(GameObject go, bool isPressed)
	{
		if (!isPressed && onDragFinished != null)
		{
			onDragFinished();
		}
	}

	// The bar runs along the longer side of its widgets; a drag of the free length moves the value
	// from end to end (down and right increase it).
	public void OnDragForeground(GameObject go, Vector2 delta)
	{
		Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(transform).size;
		bool vertical = size.y > size.x;
		float length = (vertical ? size.y : size.x) * (1f - m_size);
		if (length > 0f)
		{
			scrollValue = m_value + (vertical ? -delta.y : delta.x) / length;
		}
	}
}

// Text typed through the device keyboard: selecting the input opens the keyboard, its text is
// shown in the label with the caret, and the keyboard's done submits the text.
public class UIInput : MonoBehaviour
{
	public delegate void OnSubmit(string inputString);

	public UILabel label;
	public string caratChar = "|";
	public OnSubmit onSubmit;

	private string m_text = "";
	private string m_defaultText;
	private bool m_bSelected;
	private TouchScreenKeyboard m_keyboard;

	public string text
	{
		get { return m_text; }
		set
		{
			m_text = value ?? "";
			UpdateLabel();
		}
	}

	public string defaultText
	{
		get { return m_defaultText; }
		set
		{
			m_defaultText = value;
			UpdateLabel();
		}
	}

	// Text typed on a keyboard, which the UI camera hands to the input: it joins the text, and a
	// backspace ('\b') removes the last character, as NGUI's input takes it.
	public void OnInput(string input)
	{
		string typed = m_text;
		foreach (char c in input)
		{
			if (c != '\b')
			{
				typed += c;
			}
			else if (typed.Length > 0)
			{
				typed = typed.Substring(0, typed.Length - 1);
			}
		}
		text = typed;
	}

	public void OnSelect(bool isSelected)
	{
		m_bSelected = isSelected;
		m_keyboard = isSelected ? TouchScreenKeyboard.Open(m_text) : null;
		UpdateLabel();
	}

	public void UpdateLabel()
	{
		if (label == null)
		{
			return;
		}
		if (m_bSelected)
		{
			label.text = m_text + caratChar;
		}
		else
		{
			label.text = (string.IsNullOrEmpty(m_text) && m_defaultText != null) ? m_defaultText : m_text;
		}
	}

	void Update()
	{
		if (m_keyboard == null)
		{
			return;
		}
		if (m_keyboard.text != m_text)
		{
			text = m_keyboard.text;
		}
		if (m_keyboard.done)
		{
			m_keyboard = null;
			if (onSubmit != null)
			{
				onSubmit(m_text);
			}
			if (UICamera.selectedObject == gameObject)
			{
				UICamera.selectedObject = null;
			}
			else
			{
				OnSelect(false);
			}
		}
	}
}
