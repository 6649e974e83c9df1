/*
 * Builds one sprite from a texture and shares it across four sprite renderers, scaling each so it
 * covers the main camera's view and placing them at fixed offsets. The constructor and both Reset
 * overloads run the same assign, resize and place steps for 0, S, W and NoMask; Reset(tex) first
 * rebuilds the sprite. For vertical scrolling, SetVerticalFrottages stacks S directly under 0,
 * then MoveVerticalFrottages is called each frame and moves whichever copy leaves the view to the
 * far side of the other. NoMask starts hidden and is shown or hidden only through TurnNoMask.
 */
using UnityEngine;

public class Frottage
{
	public Texture2D frottageTex;
	/// <summary>
	/// Shared by all four renderers, so a new texture reaches them only after SetTexture and then
	/// SetFrottage on each.
	/// </summary>
	public Sprite frottageSprite;
	private Transform frottage_0;
	private SpriteRenderer renderer_0;
	private Transform frottage_S;
	private SpriteRenderer renderer_S;
	private Transform frottage_W;
	private SpriteRenderer renderer_W;
	private Transform frottage_NoMask;
	private SpriteRenderer renderer_NoMask;
	private float vertExtent;
	/// <summary>
	/// World-space bottom and top y of the 0 and S renderers, re-read from their bounds each time
	/// the vertical methods use them.
	/// </summary>
	private float frott0LowExt, frott0UpExt, frottSLowExt, frottSUpExt;

	// Constructor
	public Frottage(Texture2D tex, Transform frottage_0, Transform frottage_S, Transform frottage_W, Transform frottage_NoMask) {
		// The sprite must exist before the SetFrottage calls below assign it.
		SetTexture (tex);
		this.frottage_0 = frottage_0;
		renderer_0 = frottage_0.GetComponent<SpriteRenderer>();
		this.frottage_S = frottage_S;
		renderer_S = frottage_S.GetComponent<SpriteRenderer>();
		this.frottage_W = frottage_W;
		renderer_W = frottage_W.GetComponent<SpriteRenderer>();
		this.frottage_NoMask = frottage_NoMask;
		renderer_NoMask = frottage_NoMask.GetComponent<SpriteRenderer>();
		SetFrottage (frottage_0, renderer_0);
		ResizeFrottage (frottage_0, renderer_0);
		frottage_0.position = Vector3.zero;
		SetFrottage (frottage_S, renderer_S);
		ResizeFrottage (frottage_S, renderer_S);
		// S and W wait 50 units below and left of the origin; SetVerticalFrottages later moves S
		// to sit right under 0.
		frottage_S.position = Vector3.down * 50;
		SetFrottage (frottage_W, renderer_W);
		ResizeFrottage (frottage_W, renderer_W);
		frottage_W.position = Vector3.left * 50;
		SetFrottage (frottage_NoMask, renderer_NoMask);
		ResizeFrottage (frottage_NoMask, renderer_NoMask);
		frottage_NoMask.position = Vector3.zero;
		// NoMask stays hidden until TurnNoMask(true).
		frottage_NoMask.gameObject.SetActive (false);
	}

	private void SetTexture(Texture2D tex) {
		frottageTex = tex;
		// Pivot at the sprite's centre, so setting a position places the image's middle there; 100
		// pixels make one world unit.
		frottageSprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f), 100);
	}

	private void SetFrottage(Transform frottage, SpriteRenderer renderer) {
		if (renderer == null) {
			return;
		}
		renderer.sprite = frottageSprite;
	}

	private void ResizeFrottage(Transform frottage, SpriteRenderer renderer) {
		// Scales relative to the current bounds, so the result is the same whatever the earlier
		// scale. Example: orthographicSize 5 and defRatio 1.5 give a 15 by 10 target; a 6 by 8
		// sprite has 6 < 8 * 1.5, so it is scaled by 15 / 6 = 2.5 to 15 by 20, covering the view
		// in both directions.
		float width = renderer.bounds.size.x;
		float height = renderer.bounds.size.y;
		float defW = Camera.main.orthographicSize * 2 * GameManager.control.defRatio;
		float defHeight = Camera.main.orthographicSize * 2;
		// A sprite narrower than the target ratio is fitted by width, otherwise by height, so the
		// other side overflows instead of leaving gaps.
		if (width < height * GameManager.control.defRatio) {
			frottage.localScale = new Vector3 (frottage.localScale.x * defW / width, frottage.localScale.y * defW / width, frottage.localScale.z * defW / width);
		} else {
			frottage.localScale = new Vector3 (frottage.localScale.x * defHeight / height, frottage.localScale.y * defHeight / height, frottage.localScale.z * defHeight / height);
		}

	}

	public void Reset() {
		// Unlike the constructor, this leaves NoMask's active state as it is.
		SetFrottage (frottage_0, renderer_0);
		ResizeFrottage (frottage_0, renderer_0);
		frottage_0.position = Vector3.zero;
		SetFrottage (frottage_S, renderer_S);
		ResizeFrottage (frottage_S, renderer_S);
		frottage_S.position = Vector3.down * 50;
		SetFrottage (frottage_W, renderer_W);
		ResizeFrottage (frottage_W, renderer_W);
		frottage_W.position = Vector3.left * 50;
		SetFrottage (frottage_NoMask, renderer_NoMask);
		ResizeFrottage (frottage_NoMask, renderer_NoMask);
		frottage_NoMask.position = Vector3.zero;
	}

	public void Reset(Texture2D tex) {
		// Rebuilds the shared sprite before the calls below assign it to each renderer.
		SetTexture (tex);
		SetFrottage (frottage_0, renderer_0);
		ResizeFrottage (frottage_0, renderer_0);
		frottage_0.position = Vector3.zero;
		SetFrottage (frottage_S, renderer_S);
		ResizeFrottage (frottage_S, renderer_S);
		frottage_S.position = Vector3.down * 50;
		SetFrottage (frottage_W, renderer_W);
		ResizeFrottage (frottage_W, renderer_W);
		frottage_W.position = Vector3.left * 50;
		SetFrottage (frottage_NoMask, renderer_NoMask);
		ResizeFrottage (frottage_NoMask, renderer_NoMask);
		frottage_NoMask.position = Vector3.zero;
	}

	public void TurnNoMask(bool isOn) {
		if (isOn) {
			frottage_NoMask.gameObject.SetActive (true);
		} else {
			frottage_NoMask.gameObject.SetActive (false);
		}
	}

	public void ResizeCentralFrottage() {
		// MainManager calls this each frame while the camera zooms, so 0 keeps covering the
		// changing view.
		ResizeFrottage (frottage_0, renderer_0);
	}

	public void SwingCentralFrottage(float speed) {
		// Moves 0's centre round a circle of radius 1 about the origin, angle time * speed; at
		// time 0 it sits at (-1, 0).
		frottage_0.position = new Vector3 (-Mathf.Cos (Time.timeSinceLevelLoad * speed), Mathf.Sin (Time.timeSinceLevelLoad * speed), 0.0f);
	}

	public void SetVerticalFrottages() {
		// Re-centring 0 first makes the bounds read below match the origin position.
		frottage_0.position = Vector3.zero;
		frott0LowExt = renderer_0.bounds.min.y;
		frott0UpExt = renderer_0.bounds.max.y;
		frottSLowExt = renderer_S.bounds.min.y;
		frottSUpExt = renderer_S.bounds.max.y;
		// Puts S's centre half its height below 0's bottom, so S's top edge meets 0's bottom edge.
		frottage_S.position = new Vector3 (0, frott0LowExt - 0.5f * renderer_S.bounds.size.y, 0.0f);
	}

	public void MoveVerticalFrottages(float speed) {
		// orthographicSize is half the view height, so the view spans -vertExtent to +vertExtent.
		vertExtent = Camera.main.orthographicSize;
		frottage_0.Translate(Vector3.up * Time.deltaTime * speed);
		frottage_S.Translate(Vector3.up * Time.deltaTime * speed);
		frott0LowExt = renderer_0.bounds.min.y;
		frott0UpExt = renderer_0.bounds.max.y;
		frottSLowExt = renderer_S.bounds.min.y;
		frottSUpExt = renderer_S.bounds.max.y;
		if (speed > 0.0f) {
			// Moving up: once a copy's bottom passes above the view's top, it is placed under the
			// other copy so the two keep tiling.
			if (frott0LowExt > vertExtent) {
				frottage_0.position = new Vector3 (0, frottSLowExt - 0.5f * renderer_0.bounds.size.y, 0.0f);
			}
			if (frottSLowExt > vertExtent) {
				frottage_S.position = new Vector3 (0, frott0LowExt - 0.5f * renderer_S.bounds.size.y, 0.0f);
			}
		} else {
			// Moving down: once a copy's top drops below the view's bottom, it is placed above the
			// other copy.
			if (frott0UpExt < -vertExtent) {
				frottage_0.position = new Vector3 (0, frottSUpExt + 0.5f * renderer_0.bounds.size.y, 0.0f);
			}
			if (frottSUpExt < -vertExtent) {
				frottage_S.position = new Vector3 (0, frott0UpExt + 0.5f * renderer_S.bounds.size.y, 0.0f);
			}
		}
	}

	public void MoveHorizontalFrottages(float speed) {
	}
}
