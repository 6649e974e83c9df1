/*
 * Central controller for scenes and audio. Awake publishes the instance in the static control
 * field, fixes frame rate and camera position, and builds the Frottage. Start then measures the
 * stage and enters the first listed scene. Each scene change runs as a coroutine: it can fade a
 * curtain sprite to opaque, resets the camera size and the frottage, activates only the target
 * scene, launches its GenericManager, and can fade the curtain back out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//--[ PUTTY ]---------------------------------------------------

public class GameManager : MonoBehaviour 
{
	//--[ Inspector ]-------------------------------------------

	public static GameManager control;

	public AudioSource ost;
	public AudioSource fx;
	public List<GameObject> scenes;
	public int defOrthoSize = 19;
	public float defRatio = 9.0f/16.0f;
	public Vector2 halfStageSize;
	public Frottage frottage;

	public Transform frottage_0;
	public Transform frottage_S;
	public Transform frottage_W;
	public Transform frottage_NoMask;
	public Sprite defSprite;

	[Header("FX Manager")]
	float fadeDuration = 0.5f;
	public float animationTempo= 0.2f;
	public SpriteRenderer siparioRenderer;

	//--[ Implementation ]---------------------------------------

	void Awake ()
	{
		control = this;

		Application.targetFrameRate = 50;
		Screen.sleepTimeout = 30;

		Camera.main.transform.position = new Vector3(0,0,-10); 

		// defSprite must be assigned in the inspector, since its texture is read here.
		frottage = new Frottage (defSprite.texture, frottage_0, frottage_S, frottage_W, frottage_NoMask);
	}

	void Start ()
	{
		// Half height is the camera's orthographic size and half width scales it by defRatio; a
		// size of 19 gives (10.6875, 19).
		halfStageSize = new Vector2(Camera.main.orthographicSize*defRatio,Camera.main.orthographicSize);
		// The first list entry is entered without fades, so the curtain keeps whatever alpha the
		// scene gives it.
		control.MoveToScene(scenes[0].name,false,false);
	}

	public void ChangeOST (AudioClip clip)
	{
		// Music uses one source whose clip is replaced, while effects overlap as one-shots on the
		// other.
		ost.Stop();
		ost.clip = clip;
		ost.Play();
	}

	public void PlayFX (AudioClip clip)	
	{
		fx.PlayOneShot(clip);
	}

	public void ActivateScene (string newScene)
	{
		for (int i=0; i<scenes.Count; i++)
		{
			if (scenes[i].name.Equals(newScene))
			{
				scenes[i].SetActive(true);
			}
			else
			{
				scenes[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only the first scene with a matching name is used, and a name with no match starts nothing.
	/// </summary>
	public void MoveToScene (string newScene, bool isFadeOut, bool isFadeIn)
	{
		for (int i=0; i<scenes.Count; i++)
		{
			if (scenes[i].name.Equals(newScene))
			{
				StartCoroutine(RunMoveToScene(scenes[i],isFadeOut,isFadeIn));
				break;
			}
		}

	}

	IEnumerator RunMoveToScene (GameObject newScene, bool isFadeOut, bool isFadeIn)
	{
		// Fade Out
		if (isFadeOut)
			yield return StartCoroutine("RunSipario",true);

		// Change Scene
		Camera.main.orthographicSize = defOrthoSize;
		frottage.Reset();

		ActivateScene (newScene.name);

		// The scene object needs a GenericManager component, or this call throws.
		newScene.GetComponent<GenericManager>().Launch();

		// Fade In
		if (isFadeIn)
			yield return StartCoroutine("RunSipario",false);
	}

	public IEnumerator RunSipario (bool isFadeOut)
	{
		float time0 = Time.time;
		Color tmpColor = siparioRenderer.color;

		if (isFadeOut)
		{
			tmpColor.a = 0;
			siparioRenderer.color = tmpColor;

			while (Time.time-time0<fadeDuration)
			{
				// Alpha rises linearly with elapsed time; 0.25 s into the 0.5 s fade it is 0.5.
				tmpColor.a = Mathf.Clamp01((Time.time-time0)/fadeDuration);
				siparioRenderer.color = tmpColor;
				yield return null;
			}

			// The loop stops just short of full opacity, so the end value is set explicitly.
			tmpColor.a = 1;
			siparioRenderer.color = tmpColor;
		}
		else
		{
			tmpColor.a = 1;
			siparioRenderer.color = tmpColor;

			while (Time.time-time0<fadeDuration)
			{
				tmpColor.a = Mathf.Clamp01(1-(Time.time-time0)/fadeDuration);
				siparioRenderer.color = tmpColor;
				yield return null;
			}

			tmpColor.a = 0;
			siparioRenderer.color = tmpColor;
		}
	}
}
