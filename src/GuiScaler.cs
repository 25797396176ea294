/*
 * Maps rectangles from a fixed design resolution to screen pixels and keeps the aspect ratio by
 * letterboxing or pillarboxing. The scale and offset come from Screen's size when the object is
 * built, so a later resize isn't picked up.
 */
using UnityEngine;

public class GuiScaler {

	private float _scale;
	private Vector2 _offset;

	public GuiScaler (int fixWidth = 640, int fixHeight = 960, bool isPortrait = false) {
		Calc (fixWidth, fixHeight, isPortrait);
	}

	void Calc (int w, int h, bool portrait) {
		float pw = portrait ? h : w;
		float ph = portrait ? w : h;

		float fixAspect = pw / ph;
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float ratio = screenAspect / fixAspect;

		Rect viewRect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);

		// A screen narrower than the design keeps full width and centres vertically. For example,
		// 640x960 on 1080x1920 gives ratio 0.84375, a y offset of 150 px and a scale of 1.6875.
		if (1.0f > ratio) {
			viewRect.x = 0.0f;
			viewRect.width = 1.0f;
			viewRect.y = (1.0f-ratio)/2.0f;
			viewRect.height = ratio;

			_scale = Screen.width / pw;
		} else {
			// A wider screen inverts the ratio so that the height is filled and equal bars appear
			// on the left and right.
			ratio = 1.0f / ratio;
			viewRect.x = (1.0f-ratio)/2.0f;
			viewRect.width = ratio;
			viewRect.y = 0.0f;
			viewRect.height = 1.0f;

			_scale = Screen.height / ph;
		}

		_offset.x = viewRect.x*Screen.width;
		_offset.y = viewRect.y*Screen.height;
	}

	public Rect GetRect (float x, float y, float width, float height) 
	{
		Rect r = new Rect (_offset.x + x * _scale, _offset.y + y * _scale, width * _scale, height * _scale);
		return r;
	}

	public Rect GetRect (Rect rect) 
	{		
		return GetRect (rect.x, rect.y, rect.width, rect.height);
	}
	
	//For TV OUt
	public Rect GetRectHalf (float x, float y, float width, float height) 
	{
		// Halves every value, including the offset.
		Rect r = new Rect (  (_offset.x + x * _scale)/2 , (_offset.y + y * _scale)/2,   width * _scale/2 ,  height * _scale/2 );
		return r;
	}
	
	public Rect GetRectHalf (Rect rect) 
	{		
		return GetRectHalf (rect.x, rect.y, rect.width, rect.height);
	}
	

}
