using UnityEngine;

public class BTScale : MonoBehaviour
{
	public RectTransform parentsize ;
	public float realwidth;
	public float realheight;

	void Update ()
	{
		// Uses the smaller of width / 1032 and height / 600. A 2064×900 parent gives 1.5, so the
		// aspect ratio is kept.
		float hScale = parentsize.rect.width / 1032;
		float wScale = parentsize.rect.height / 600;
		float difValue1 = 0;
		if (hScale < wScale) {

			difValue1  = hScale ;
		}
		else
		{
			difValue1  = wScale;
		}
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2( realwidth *  difValue1, realheight   * difValue1 );

	}

}
