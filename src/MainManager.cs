/*
 * Runs a menu scene with three subscenes: a title screen with falling drops and animated sprites,
 * a gallery reached by a camera zoom, and a preview reached after picking a camera image. Launch
 * sets up state and starts the looping coroutines; Update raycasts clicks or touches against three
 * colliders, each disabled on hit so its action runs once until it is enabled again. The title tap
 * leads to RunZoomCamera, the add tap to PickImageFromCamera, PickImageFinished and
 * RunFirstPreview, and the preview tap to RunSecondPreview, which loads another scene. Drops are
 * reused between the stopGocce and movGocce lists instead of being created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class MainManager : GenericManager
{
	public Collider2D titoloClick, addGocClick, prevGocClick;
	public GameObject titoloSubScene, galleriaSubScene, previewSubScene;
	public Transform previewFrottageMask, previewFrottageNoMask, goccia0;
	private float startOrthoSize;
	private float goccia0Duration = 2.0f, zoomDuration = 1.5f, endOrthoSize = 0.01f;


	//Prue
	public Transform pioggia;
	/// <summary>
	/// Every child of pioggia; stopGocce holds idle drops and movGocce falling ones, and together
	/// they always hold each drop once.
	/// </summary>
	private List<Transform> gocce;
	private List<Transform> stopGocce;
	private List<Transform> movGocce;
	private float gocceSpeed = 10.0f, gocceDelayMin = 0.2f, gocceDelayMax = 0.5f;
	private Vector2 gocciaSize;


	public SpriteRenderer titoloRenderer;
	public Sprite[] titoloSprites;
	public Sprite[] biancoSprites;
	public Sprite[] ombraSprites;
	public SpriteRenderer addGocBiancoRenderer;
	public SpriteRenderer addGocOmbraRenderer;
	public SpriteMask prevGocBiancoMask;
	public SpriteRenderer prevGocOmbraRenderer;

	private float sfondoSpeed = 12.5f;
	public Transform previewSfondo;
	public Transform previewGoccia;


	public AudioClip ost;
	public AudioClip[] fx;

	// Launch
	public override void Launch ()
	{
		ChangeSubScene (titoloSubScene);

		//Prue
		gocce = new List<Transform> ();
		movGocce = new List<Transform> ();
		// Drops wait 50 units up until AnimatePioggia starts them; gocce[0] below needs pioggia to
		// have at least one child.
		for (int i = 0; i < pioggia.childCount; i++) {
			pioggia.GetChild (i).position = Vector3.up * 50;
			gocce.Add (pioggia.GetChild (i));
		}
		// A copy, so taking drops out of the idle pool leaves gocce complete for resetting later.
		stopGocce = new List<Transform> (gocce);
		gocciaSize = gocce [0].GetComponentInChildren<SpriteRenderer>().bounds.size;


		// Preview Init
		previewSfondo.position = Vector3.down * 40;
		previewGoccia.position = Vector3.down * 40;
		previewGoccia.localScale = Vector3.one * 2;

		titoloClick.enabled = true;
		addGocClick.enabled = true;
		prevGocClick.enabled = true;
		// Started by name, so they can also be stopped by name; GenericManager's OnDisable stops
		// all of them.
		StartCoroutine ("AnimatePioggia");
		StartCoroutine ("AnimateTitolo");
		StartCoroutine(AnimateGoccia(addGocBiancoRenderer, addGocOmbraRenderer, biancoSprites, ombraSprites));
		StartCoroutine(AnimateGoccia(prevGocBiancoMask, prevGocOmbraRenderer, biancoSprites, ombraSprites));

		// Music
		GameManager.control.ChangeOST (ost);

		// Update ignores input until this is set.
		isLaunched = true;
	}

	// Update is called once per frame
	void Update ()
 	{
		if (isLaunched) {
			screenMousePos = Input.mousePosition;
			worldMousePos = Camera.main.ScreenToWorldPoint (screenMousePos);
			// A held touch counts on every frame, so disabling each collider on hit keeps its
			// action from repeating.
			if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
				// A zero-length ray returns the collider under the pointer.
				hit = Physics2D.Raycast (worldMousePos, Vector2.zero);
 				if (hit.collider == titoloClick) {
					titoloClick.enabled = false;
					GameManager.control.PlayFX (fx [Random.Range (0, fx.Length)]);
					StartCoroutine ("RunZoomCamera");
				}
				if (hit.collider == addGocClick) {
					addGocClick.enabled = false;
					GameManager.control.PlayFX (fx [Random.Range (0, fx.Length)]);
					PickImageFromCamera ();
				}
				if (hit.collider == prevGocClick) {
					prevGocClick.enabled = false;
					GameManager.control.PlayFX (fx [Random.Range (0, fx.Length)]);
					StartCoroutine ("RunSecondPreview");
				}
			}
		}
	}

	// NPBinding
	public void PickImageFromCamera()
	{	if (NPBinding.MediaLibrary.IsCameraSupported ()) {
			// Reports through PickImageFinished whatever the outcome.
			NPBinding.MediaLibrary.PickImage(eImageSource.CAMERA, 1f, PickImageFinished);
		} else {
			// Without a camera the flow still continues, using the current texture.
			PickImageFinished (ePickImageFinishReason.FAILED, null);
		}
	}

	private void PickImageFinished(ePickImageFinishReason _reason, Texture2D _image)
	{
		// Cancelling opens the camera again, so the flow moves on only with an image or a failure.
		if (_reason == ePickImageFinishReason.CANCELLED) {
			NPBinding.MediaLibrary.PickImage(eImageSource.CAMERA, 1f, PickImageFinished);
			return;
		}
		if (_image != null) {
			GameManager.control.frottage.Reset (_image);
		} else {
			// With no image, the frottages are reset with the texture they already have.
			GameManager.control.frottage.Reset ();
		}
		StartCoroutine ("RunFirstPreview");
	}

	// Main subscene collider
	private IEnumerator RunFirstPreview() {

		prevGocClick.enabled = false;
		GameManager.control.frottage.TurnNoMask (true);
		// Runs on GameManager, so it keeps going when this subscene changes.
		GameManager.control.StartCoroutine ("RunSipario", false);
		ChangeSubScene (previewSubScene);
		yield return new WaitForSeconds (1.0f);

		float movStep = 0.0f;
		while (previewSfondo.position.y < 0.0f) {
			// The speed grows by 1.01² ≈ 1.0201 each frame; from 12.5 it is about 15.25 after ten
			// frames. Because sfondoSpeed is a field, the growth carries into later runs.
			sfondoSpeed *= Mathf.Pow (1.01f, 2.0f);
			movStep = Time.deltaTime * sfondoSpeed;
			previewSfondo.Translate (Vector3.up * movStep);
			previewGoccia.Translate (Vector3.up * movStep);
			yield return null;
		}
		// Snaps to the origin because the last step usually goes past 0.
		previewSfondo.position = Vector3.zero;
		previewGoccia.position = Vector3.zero;

		// Re-enabled only after the slide-in finishes, so the preview tap cannot start
		// RunSecondPreview early.
		prevGocClick.enabled = true;
	}

	private IEnumerator RunSecondPreview() {

		GameManager.control.StartCoroutine ("RunSipario", true);
		float prevGocciaLocScale = previewGoccia.localScale.x;

		while (previewGoccia.localScale.x < 40.0f) {
			// Each frame multiplies the scale by 1.2^1.5 ≈ 1.3145; from the 2 set in Launch it
			// takes eleven frames to pass 40 (about 40.5), and the next line then sets it to 30.
			prevGocciaLocScale *= Mathf.Pow(1.2f, 1.5f);
			previewGoccia.localScale = Vector3.one * prevGocciaLocScale;
			yield return null;
		}
		previewGoccia.localScale = Vector3.one * 30;

		yield return new WaitForSeconds (1.0f);
		GameManager.control.frottage.TurnNoMask (false);
		GameManager.control.MoveToScene ("1_Neve", false, true);

	}

	private IEnumerator AnimatePioggia() {

		Transform tmpGoccia = null;
		float time0 = Time.time;
		float tmpDelay = Random.Range (gocceDelayMin, gocceDelayMax);
		Vector2 halfStageSize = GameManager.control.halfStageSize;
		while (titoloSubScene.activeInHierarchy) {
			// A new drop starts only after the random delay and only while an idle one is left.
			if (Time.time - time0 > tmpDelay && stopGocce.Count > 0) {
				// Il tempo di delay è passato, iniziamo una nuova goccia
				tmpGoccia = stopGocce [Random.Range (0, stopGocce.Count)];
				// Random x across the stage, starting one drop height above the top edge so it
				// enters from out of view.
				tmpGoccia.position = new Vector3 (Random.Range (-halfStageSize.x, halfStageSize.x), halfStageSize.y + Mathf.Abs(gocciaSize.y), 0.0f);
				stopGocce.Remove (tmpGoccia);
				movGocce.Add (tmpGoccia);

				// Resettiamo il timer
				time0 = Time.time;
				tmpDelay = Random.Range (gocceDelayMin, gocceDelayMax);
			}
			for (int i = 0; i < movGocce.Count; i++) {
				movGocce [i].Translate (Vector3.down * Time.deltaTime * gocceSpeed);
				// Once a drop is a drop height below the bottom edge, it goes back to the idle
				// pool.
				if (movGocce [i].position.y < -halfStageSize.y - Mathf.Abs(gocciaSize.y)) {
					tmpGoccia = movGocce [i];
					movGocce.Remove (tmpGoccia);
					stopGocce.Add (tmpGoccia);
				}
			}
			yield return null;
		}
		yield break;
	}

	private IEnumerator AnimateGoccia(SpriteRenderer biancoRenderer, SpriteRenderer ombraRenderer, Sprite[] biancoSprites, Sprite[] ombraSprites) {

		int index = 0;

		while (true) {
			// One index for both arrays keeps each shadow sprite matched to its white sprite;
			// ombraSprites must be at least as long as biancoSprites.
			index = Random.Range (0, biancoSprites.Length);
			biancoRenderer.sprite = biancoSprites [index];
			ombraRenderer.sprite = ombraSprites [index];
			yield return new WaitForSeconds (GameManager.control.animationTempo);
		}
	}

	private IEnumerator AnimateGoccia(SpriteMask biancoMask, SpriteRenderer ombraRenderer, Sprite[] biancoSprites, Sprite[] ombraSprites) {

		int index = 0;

		// Loops without end, like the renderer overload, until its coroutines are stopped.
		while (true) {
			index = Random.Range (0, biancoSprites.Length);
			biancoMask.sprite = biancoSprites [index];
			ombraRenderer.sprite = ombraSprites [index];
			yield return new WaitForSeconds (GameManager.control.animationTempo);
		}
	}

	private IEnumerator AnimateTitolo() {

		int index = 0;

		// Stops on its own once the title subscene is inactive.
		while (titoloSubScene.activeInHierarchy) {
			index = Random.Range (0, titoloSprites.Length);
			titoloRenderer.sprite = titoloSprites [index];
			yield return new WaitForSeconds (GameManager.control.animationTempo);
		}

		yield break;
	}

	private IEnumerator RunZoomCamera() {
		addGocClick.enabled = false;
		startOrthoSize = GameManager.control.defOrthoSize;

		Vector3 goccia0StartLocPos = goccia0.position;

		float time0 = Time.time;
		// goccia0 moves to the origin over goccia0Duration. During the last zoomDuration of that
		// time the size shrinks linearly to endOrthoSize; with 2 and 1.5, at 1.25 s progress is
		// (1.25 - 0.5) / 1.5 = 0.5, halfway between start and end size.
		while (Time.time - time0 < goccia0Duration) {
			goccia0.position = Vector3.Lerp (goccia0StartLocPos, Vector3.zero, (Time.time - time0) / goccia0Duration);
			if (Time.time - time0 > goccia0Duration - zoomDuration) {
				Camera.main.orthographicSize = startOrthoSize - (startOrthoSize - endOrthoSize) * (Time.time - time0 - (goccia0Duration - zoomDuration)) / zoomDuration;
			}
            GameManager.control.frottage.ResizeCentralFrottage();
			yield return null;
		}
		yield return new WaitForSeconds (0.01f);

		// Puts every drop back in the idle pool, above the stage, so the title rain starts fresh
		// next time.
		movGocce = new List<Transform> ();
		stopGocce = new List<Transform> (gocce);
		for (int i = 0; i < gocce.Count; i++) {
			gocce[i].position = Vector3.up * 50;
		}
        
		ChangeSubScene (galleriaSubScene);

		time0 = Time.time;
		while (Time.time - time0 < zoomDuration) {
			// Zooms back out linearly over zoomDuration, then snaps to the exact start size.
			Camera.main.orthographicSize = endOrthoSize + (startOrthoSize - endOrthoSize) * (Time.time - time0) / zoomDuration;
			yield return null;
		}
		Camera.main.orthographicSize = startOrthoSize;
		addGocClick.enabled = true;
	}

	// General Mng
	private void ChangeSubScene(GameObject subScene) {
		// Activates only the given subscene and hides the other two; any other object changes
		// nothing.
		if (subScene.Equals (titoloSubScene)) {
			titoloSubScene.SetActive (true);
			galleriaSubScene.SetActive (false);
			previewSubScene.SetActive (false);
		} else if (subScene.Equals (galleriaSubScene)) {
			titoloSubScene.SetActive (false);
			galleriaSubScene.SetActive (true);
			previewSubScene.SetActive (false);
		} else if (subScene.Equals (previewSubScene)) {
			titoloSubScene.SetActive (false);
			galleriaSubScene.SetActive (false);
			previewSubScene.SetActive (true);
		}
	}

}
