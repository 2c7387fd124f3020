/*
 * Resizes this UI element every frame so it keeps its proportions against a 1032×600 reference
 * layout. It scales by the smaller of the parent's width and height ratios, so the element always
 * fits both ways.
 */
using UnityEngine;

public class BTScale : MonoBehaviour
{
	public RectTransform parentsize ;
	public float realwidth;
	public float realheight;

	void Update ()
	{
		float wScale = parentsize.rect.width / 1032;
		float hScale = parentsize.rect.height / 600;
		float scale = 0;
		// For example, a parent of 2064×900 gives wScale 2 and hScale 1.5, so scale is 1.5.
		if (wScale < hScale) {

			scale  = wScale ;
		}
		else
		{
			scale  = hScale;
		}
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2( realwidth *  scale, realheight   * scale );

	}

}
