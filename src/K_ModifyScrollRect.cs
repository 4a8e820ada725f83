/*
 * A ScrollRect that ignores drag events while mIsStopDrag is set, so K_DragBase can freeze
 * scrolling during an item drag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class K_ModifyScrollRect : ScrollRect 
{
	private bool mIsStopDrag;

	public override void OnDrag (PointerEventData eventData)
	{
		if (!mIsStopDrag)
		{
			base.OnDrag (eventData);
		}
	}
	public void SetStopDrag(bool isStopDrag)
	{
		mIsStopDrag = isStopDrag;
	}
}
