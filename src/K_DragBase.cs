/*
 * Turns a long press on a UI element into a drag for subclasses. On mouse-button-0 down, Update
 * takes the selected object's K_DragItemBase and classifies it as TItem or TBar, then calls a
 * virtual hook. Holding within 50 pixels for downTimeMax seconds turns the press into a drag: an
 * icon showing the item's sprite follows the mouse and the listed scroll rects stop dragging. On
 * release, a drag raycasts for a TBar and passes it to ItemDragUp or BarDragUp, while a plain
 * press calls ItemUp or BarUp. Subclasses get behavior by overriding the empty hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class K_DragBase<TItem, TBar> : MonoBehaviour where TItem : class where TBar : class
{
	/// <summary>
	/// Measured in screen pixels; moving farther than this before the hold time ends cancels the
	/// press, and no Up hook runs.
	/// </summary>
	const float mouseDistance = 50f;
	public K_DragItemBase currentItem { get; private set; }
	public K_ModifyScrollRect[] modifySRs;
	public RectTransform contentRT;
	public float downTimeMax;
	public float iconSize;
	Image mDragIcon;
	private bool mIsDrag;
	private bool mIsDragOpen;
	private bool mIsStartDown;
	private Vector3 mCurrentMousePos;
	private float mTimeDelta;

	protected K_DragSelectType selectType;
	protected TItem tItem;
	protected TBar tBar;

	void Start()
	{
		Initial ();
	}
	void Update()
	{
		if (mIsStartDown)
		{
			//一開始按下的button
			if (mIsDrag)
			{
				//icon跟著滑鼠
				mDragIcon.transform.position = Input.mousePosition;
			}
			else
			{
				//移動超過mouseDistance停掉down
				if (Vector3.Distance (mCurrentMousePos, Input.mousePosition) < mouseDistance)
				{
					//檢查停在此狀態超過設定時間則變為Open
					mTimeDelta += Time.deltaTime;
					// Time builds up only while the pointer stays near the press point; with
					// downTimeMax 0.5 at 60 fps this takes about 30 frames.
					if (mTimeDelta >= downTimeMax)
					{
						mIsDrag = true;
						// mIsDragOpen is true only for a press that found a K_DragItemBase, so the
						// icon never opens for a press started through SetStartDown alone.
						if (mIsDragOpen)
						{
							DragOpen ();
						}
					}
				}
				else
				{
					//很多事件都會用到，通常是不做任何事情，所以不去呼叫不必要的事件
					mIsStartDown = false;
				}
			}
		}

		if (Input.GetMouseButtonDown (0))
		{
			var go = EventSystem.current.currentSelectedGameObject;
			if (go != null)
			{
				// Reset on every press so that an earlier item cannot open a drag.
				mIsDragOpen = false;
				currentItem = go.GetComponent<K_DragItemBase> ();
				//確定按到的是可交換位置之button
				if (currentItem != null)
				{
					mIsDragOpen = true;
					//--按下的開始狀態
					mIsStartDown = true;
					mIsDrag = false;
					mTimeDelta = 0f;
					mCurrentMousePos = Input.mousePosition;
					//-----
					tItem = currentItem.GetComponent<TItem> ();
					if (tItem != null)
					{
						//如果為數值Item
						selectType = K_DragSelectType.Item;
						ItemDown (tItem);
						// Returning skips the release check for this frame, so a press and a
						// release in the same frame is not handled as a click.
						return;
					}
					else
					{
						tBar = currentItem.GetComponent<TBar> ();
						if (tBar != null)
						{
							selectType = K_DragSelectType.Bar;
							BarDown (tBar);
							return;
						}
						else
						{
							selectType = K_DragSelectType.None;
							// An item that is neither a TItem nor a TBar is dropped, and none of
							// the hooks run for it.
							mIsStartDown = false;
						}
					}

				}
				else
				{
					//沒可交換位置
					NullDown();
				}
			}
			else
			{
				NullDown();
			}
		}

		// The release counts only while a press is still active, so a cancelled press sends no Up
		// hook.
		if (Input.GetMouseButtonUp (0) && mIsStartDown)
		{
			mIsStartDown = false;
			if (mIsDrag)
			{
				mDragIcon.gameObject.SetActive (false);
				SetModifyDrag (false);
				//操作結束
				switch (selectType)
				{
				case K_DragSelectType.Item:
					// The TBar can be null when the topmost hit lacks one, and the override must
					// handle that.
					ItemDragUp (GetRaycastBar ());
					break;
				case K_DragSelectType.Bar:
					BarDragUp (GetRaycastBar ());
					break;
				}
			}
			else
			{
				switch (selectType)
				{
				case K_DragSelectType.Item:
					ItemUp ();
					break;
				case K_DragSelectType.Bar:
					BarUp ();
					break;
				}
			}
		}
	}
	void Initial()
	{
		//如果不是預置物的話，則建立icon
		if (mDragIcon == null)
		{
			GameObject drag = new GameObject ("DragIcon");
			//建立Image，設為mDragIcon
			mDragIcon = drag.AddComponent<Image> ();
			//設定大小
			float sx = mDragIcon.rectTransform.sizeDelta.x * iconSize;
			float sy = mDragIcon.rectTransform.sizeDelta.y * iconSize;
			mDragIcon.rectTransform.sizeDelta = new Vector2 (sx, sy);
			//放在根UI中，不放在_drag中
			drag.transform.SetParent(transform.parent);
			ZaltaRexStatic.DefaultTransform(drag.transform);
			drag.SetActive(false);
		}
	}
	void SetModifyDrag(bool isDrag)
	{
		for (int i = 0; i < modifySRs.Length; i++)
		{
			modifySRs [i].SetStopDrag (isDrag);
		}
	}
	//狀態設定和控制
	public void SetStartDown(bool isDown)
	{
		// Passing false cancels an active press, so the next release calls no Up hook.
		mIsStartDown = isDown;
	}
	protected void DragOpen ()
	{
		mIsDrag = true;
		mDragIcon.transform.position = Input.mousePosition;
		mDragIcon.sprite = currentItem.GetSprite ();
		mDragIcon.gameObject.SetActive (true);
		SetModifyDrag (true);
		Drag ();
	}

	List<RaycastResult> GetRaycastResult()
	{
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		eventData.position = Input.mousePosition;
		List<RaycastResult> list = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, list);
		return list;
	}
	TItem GetRaycastItem()
	{
		List<RaycastResult> list = GetRaycastResult ();
		if (list.Count > 0)
		{
			return list[0].gameObject.GetComponent<TItem>();
		}
		else
		{
			return null;
		}
	}
	TBar GetRaycastBar()
	{
		List<RaycastResult> list = GetRaycastResult();
		if (list.Count > 0)
		{
			// Only the topmost raycast hit is checked, so a TBar under another UI element is not
			// found.
			return list[0].gameObject.GetComponent<TBar>();
		}
		else
		{
			return null;
		}
	}

	protected virtual void NullDown () { }
	protected virtual void Drag () { }
	protected virtual void ItemDown (TItem item) { }
	protected virtual void ItemUp () { }
	protected virtual void ItemDragUp (TBar bar) { }
	protected virtual void BarDown (TBar bar) { }
	protected virtual void BarUp () { }
	protected virtual void BarDragUp (TBar bar) { }

}
