/*
 * Click handler that jumps an NGUI draggable panel to fixed drag amounts and broadcasts
 * "OnSlideTabCheck" with the same two values. Awake turns a serialized panel reference into a
 * UIDraggablePanel, adding one if the panel lacks it, then clears that reference; Start falls back
 * to the nearest UIDraggablePanel among parents.
 */
using UnityEngine;

public class ZpDraggableSupport : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
	public float dragPositionX;
	public float dragPositionY;

	[SerializeField][HideInInspector] UIPanel panel;
	
	void Awake ()
	{
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIDraggablePanel>();
				if (draggablePanel == null) 
					draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
			}
			// Clearing the field means the conversion runs only once per saved panel reference.
			panel = null;
		}
	}

	void Start ()
	{
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
	}

	public void OnClick()
	{
		// A disabled instance of this component ignores clicks.
		if ( !gameObject.GetComponent<ZpDraggableSupport>().enabled )
			return;

		if (draggablePanel == null) return;
		// The final false is passed straight to SetDragAmount along with both stored amounts.
		draggablePanel.SetDragAmount(dragPositionX, dragPositionY, false);
		ZpEventListener.Broadcast( "OnSlideTabCheck" , dragPositionX , dragPositionY );
	}
}
