/*
 * Turns UI event messages on this object into ZpEventListener.Broadcast calls, using
 * comma-separated event names set on the component. Each handler splits its string and broadcasts
 * every name in order. OnPress and OnDrag pass their argument along, and OnClick can pair names
 * with values from m_OnClickParam. With m_IncludeChildren, the same message and argument are
 * forwarded by SendMessage to the direct children, and each child then handles it with its own
 * listener, if any.
 */
using UnityEngine;

public class ZpUIEventListener : MonoBehaviour
{
	//선택될 최대한의 내부에 있는 Widget 들을 올려준다.
	public string m_OnSubmit;

	public string m_OnClick;
	public string m_OnClickParam;

	//제한적으로 컨트롤함
	public string m_OnDoubleClick;

	public string m_OnHover;
	public string m_OnPress;
	public string m_OnSelect;
	public string m_OnScroll;
	public string m_OnDrag;
	public string m_OnDrop;

	//이걸로 사용하지 않도록 코딩한다.
	public string m_OnInput;

	//표기 제한적으로 컨트롤함
	public string m_OnActive;

	//해당 메소드에 해당하는 동작 발생시 하위객체 처리도 진행할지 판단
	public bool m_IncludeChildren=false;

	public bool m_IsRoomInfoFlag=false;

	/// <summary>
	/// Split(',') keeps empty and space-padded parts, so "A, B" broadcasts "A" and " B" as written.
	/// </summary>
	void OnSubmit()
	{
		if (!string.IsNullOrEmpty(m_OnSubmit))
		{
			string[] args = m_OnSubmit.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				ZpEventListener.Broadcast(args[i]);
			}
		}
		if (m_IncludeChildren)
		{
			// Enumerating a Transform yields only its direct children. Deeper levels are reached
			// only if a child forwards the message again. DontRequireReceiver keeps children
			// without a handler from raising an error.
			foreach (Transform child in this.transform)
				child.SendMessage("OnSubmit", SendMessageOptions.DontRequireReceiver);
		}
	}

	// 다른방식으로 꾸미기 떄문에 Intaractionsetting 에서의 동작과 겹치지 않도록 public 으로 정의한다.
	//Intaractionsetting 에서 동작과 이곳에서 동작이 겸치면 2번씩 호출해낸다.
	//주의바람
	public void OnClick()
	{
		if (!string.IsNullOrEmpty(m_OnClick))
		{
			string[] args = m_OnClick.Split(',');
			// m_OnClickParam lines up with m_OnClick by position. A name whose parameter slot is
			// set is broadcast with it: "A,B" with ",x" sends A, then B with "x".
			string[] argParam = (m_OnClickParam ?? string.Empty).Split(',');

			for (int i = 0; i < args.Length; i++)
			{
				// When the parameter list has fewer parts than the name list, the extra names are
				// broadcast without a parameter.
				if (i >= argParam.Length || string.IsNullOrEmpty(argParam[i]))
					ZpEventListener.Broadcast(args[i]);
				else
					ZpEventListener.Broadcast(args[i], argParam[i]);
			}
		}

		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDoubleClick()
	{
		if (!string.IsNullOrEmpty(m_OnDoubleClick))
		{
			string[] args = m_OnDoubleClick.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				ZpEventListener.Broadcast(args[i]);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnDoubleClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Only children receive isOver. The broadcast itself carries no hover state, so the same names
	/// fire on both enter and exit.
	/// </summary>
	void OnHover(bool isOver)
	{
		if (!string.IsNullOrEmpty(m_OnHover))
		{
			string[] args = m_OnHover.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				ZpEventListener.Broadcast(args[i]);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnHover", isOver, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnPress(bool isPressed)
	{
		if (!string.IsNullOrEmpty(m_OnPress))
		{
			string[] args = m_OnPress.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				// isPressed is passed along, so each receiver can tell a press from a release
				// under the same name.
				ZpEventListener.Broadcast(args[i], isPressed);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// As with hover, the selected flag reaches only the children, not the broadcast.
	/// </summary>
	void OnSelect(bool selected)
	{
		if (!string.IsNullOrEmpty(m_OnSelect))
		{
			string[] args = m_OnSelect.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				ZpEventListener.Broadcast(args[i]);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnSelect", selected, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnScroll(float delta)
	{
		if (!string.IsNullOrEmpty(m_OnScroll))
		{
			string[] args = m_OnScroll.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				ZpEventListener.Broadcast(args[i]);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnScroll", delta, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (!string.IsNullOrEmpty(m_OnDrag))
		{
			string[] args = m_OnDrag.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				// Fires once per drag message with that step's delta, not the total distance.
				ZpEventListener.Broadcast(args[i], delta);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrop(GameObject go)
	{
		if (!string.IsNullOrEmpty(m_OnDrop))
		{
			string[] args = m_OnDrop.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				ZpEventListener.Broadcast(args[i]);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnDrop", go, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// The typed text is forwarded only to children. The broadcast names carry none of it.
	/// </summary>
	void OnInput(string text)
	{
		if (!string.IsNullOrEmpty(m_OnInput))
		{
			string[] args = m_OnInput.Split(',');
			for (int i = 0; i < args.Length; i++)
			{
				ZpEventListener.Broadcast(args[i]);
			}
		}
		if (m_IncludeChildren)
		{
			foreach (Transform child in this.transform)
				child.SendMessage("OnInput", text, SendMessageOptions.DontRequireReceiver);
		}
	}
}
