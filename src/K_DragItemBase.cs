/*
 * Holds the icon Image whose sprite K_DragBase copies onto its drag icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class K_DragItemBase : MonoBehaviour 
{
	public Image icon;

	public void SetImageSprite(Sprite sprite)
	{
		icon.sprite = sprite;
	}
	public Sprite GetSprite()
	{
		return icon.sprite;
	}
}
