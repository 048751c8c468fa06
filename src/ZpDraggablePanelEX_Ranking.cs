/*
 * Setting the clip range copies only z and w; x and y keep their current values.
 */
using UnityEngine;

public class ZpDraggablePanelEX_Ranking : ZpUIDraggablePanelEx
{
	public override Vector4 PanelOriClipRange
	{
		set { 
			mPanelOriClipRange.z = value.z;
			mPanelOriClipRange.w = value.w;
		}
	}
}
