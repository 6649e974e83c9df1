/*
 * Runs a drag-and-fill scene: the player drags one of three containers, clicks the mixer to turn
 * the water on, and fills whichever container's inner collider the water touches. Launch caches
 * child transforms, hides the water and starts the sprite animation; Update then handles picking,
 * dragging, the mixer toggle and the water height each frame. RunMiscelatore turns the mixer
 * forward to show the water or back to hide it. Once a container's mask first passes 0.99,
 * FillContenitore turns the water off, and the reverse spin ends in a curtain coroutine and a
 * reload of scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrivioManager : GenericManager {

    public BoxCollider2D provettaColliderOut;
    public BoxCollider2D provettaColliderIn;
    public Transform provettaFondo;
    public Transform provettaMask;
    public BoxCollider2D annaffiatoioColliderOut;
    public BoxCollider2D annaffiatoioColliderIn;
    public Transform annaffiatoioFondo;
    public Transform annaffiatoioMask;
    public BoxCollider2D bicchiereColliderOut;
    public BoxCollider2D bicchiereColliderIn;
    public Transform bicchiereFondo;
    public Transform bicchiereMask;

    /// <summary>
    /// Set once by the first full container and never cleared; it blocks further mixer clicks and
    /// sends RunMiscelatore to the scene exit.
    /// </summary>
    bool isFirstFilled;

    /// <summary>
    /// Container being dragged, or null; it is set on press and cleared on mouse release.
    /// </summary>
    Transform selectedItem;
    /// <summary>
    /// Pointer-to-object distance at grab time, so the item keeps its grip point instead of
    /// snapping its pivot to the cursor.
    /// </summary>
    Vector3 offset;

    public CircleCollider2D miscelatoreCollider;
    Transform miscelatore;
    bool isAcquaOn;

    public GameObject acquaObj;
    Transform acqua;
    public BoxCollider2D acquaCollider;
    public SpriteMask acquaMask;
    public Sprite[] acquaSprites;

    /// <summary>
    /// Degrees the mixer has turned in total; it persists across coroutine restarts, so a reversed
    /// spin starts from the current angle.
    /// </summary>
    float miscelatoreRot;

    public AudioClip[] fx;

    /// <summary>
    /// Mask growth per second: an empty container fills in about two seconds of contact.
    /// </summary>
    float fillSpeed = 0.5f;
    float acquaMaxScale = 1f;
    float rotSpeed = 500;
    /// <summary>
    /// Turns needed before the water appears: 2 × 360 = 720 degrees, about 1.44 s at rotSpeed 500.
    /// </summary>
    float miscelatoreRounds = 2;
    float frottSpeed = -5f;

    public override void Launch()
    {
        // Container bottoms are found by child name; their world Y sets how far the water stream
        // reaches.
        provettaFondo = provettaColliderOut.transform.Find("fondo");
        annaffiatoioFondo = annaffiatoioColliderOut.transform.Find("fondo");
        bicchiereFondo = bicchiereColliderOut.transform.Find("fondo");

        acqua = acquaObj.transform;
        miscelatore = miscelatoreCollider.transform;

        acquaObj.SetActive(false);

        GameManager.control.frottage.SetVerticalFrottages();

        // Started by name, so the string must match the coroutine method's name.
        StartCoroutine("AnimateAcqua");

        isLaunched = true;

    }

    void Update()
    {
        if (isLaunched)
        {
            if (acquaObj.activeSelf)
            {
                GameManager.control.frottage.MoveVerticalFrottages(frottSpeed);
            }

            screenMousePos = Input.mousePosition;
            worldMousePos = Camera.main.ScreenToWorldPoint(screenMousePos);

            // Holding a touch raycasts every frame, so a drag can be picked up again; the mixer
            // branch also needs GetMouseButtonDown so that a held touch does not toggle it every
            // frame.
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
            {
                hit = Physics2D.Raycast(worldMousePos, Vector2.zero);

                if (hit.collider == provettaColliderOut)
                {
                    selectedItem = provettaColliderOut.transform;
                    offset = worldMousePos - selectedItem.position;
                }
                else if (hit.collider == annaffiatoioColliderOut)
                {
                    selectedItem = annaffiatoioColliderOut.transform;
                    offset = worldMousePos - selectedItem.position;
                }
                else if (hit.collider == bicchiereColliderOut)
                {
                    selectedItem = bicchiereColliderOut.transform;
                    offset = worldMousePos - selectedItem.position;
                }
                else if (hit.collider == miscelatoreCollider && !isFirstFilled && Input.GetMouseButtonDown(0))
                {
                    isAcquaOn = !isAcquaOn;
                    GameManager.control.PlayFX(fx[Random.Range(0, fx.Length)]);
                    // Restarting cancels any spin in progress, so a second click reverses the
                    // mixer from its current angle.
                    StopCoroutine("RunMiscelatore");
                    StartCoroutine("RunMiscelatore");
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                selectedItem = null;
            }

            if(selectedItem != null)
            {
                selectedItem.position = worldMousePos - offset;
            }
            // The water length follows the touched container's bottom: 0.04 × (6 − y), clamped to
            // 0..1; a bottom at y = −4 gives 0.4, and any y ≤ −19 gives 1. With no contact the
            // stream is at full length.
            if(isAcquaOn)
            {
                Vector3 newScale = acqua.localScale;
                Collider2D collInsideToFill = null;
                if (acquaCollider.IsTouching(provettaColliderIn))
                {
                    newScale.y = Mathf.Clamp01(0.04f*(6f - provettaFondo.position.y));
                    collInsideToFill = provettaColliderIn;
                }
                else if (acquaCollider.IsTouching(annaffiatoioColliderIn))
                {
                    newScale.y = Mathf.Clamp01(0.04f * (6f - annaffiatoioFondo.position.y));
                    collInsideToFill = annaffiatoioColliderIn;
                }
                else if (acquaCollider.IsTouching(bicchiereColliderIn))
                {
                    newScale.y = Mathf.Clamp01(0.04f * (6f - bicchiereFondo.position.y));
                    collInsideToFill = bicchiereColliderIn;
                }
                else
                {
                    newScale.y = 1;
                }
                acqua.localScale = newScale;

                if (collInsideToFill != null)
                {
                    FillContenitore(collInsideToFill);
                }
            }
        }
    }

    /// <summary>
    /// Grows the Y scale of the matching container's mask; maskScale stays zero if no container
    /// matches, so the completion check cannot fire then.
    /// </summary>
    void FillContenitore(Collider2D coll2d)
    {
        Vector3 maskScale = Vector3.zero;

        if (coll2d == provettaColliderIn)
        {
            if (!provettaMask.GetComponent<SpriteMask>().enabled)
            {
                provettaMask.GetComponent<SpriteMask>().enabled = true;
            }

            maskScale = provettaMask.localScale;
            maskScale.y = Mathf.Clamp01(maskScale.y + (Time.deltaTime * fillSpeed));
            provettaMask.localScale = maskScale;
        }
        else if(coll2d == annaffiatoioColliderIn)
        {
            if (!annaffiatoioMask.GetComponent<SpriteMask>().enabled)
            {
                annaffiatoioMask.GetComponent<SpriteMask>().enabled = true;
            }

            maskScale = annaffiatoioMask.localScale;
            maskScale.y = Mathf.Clamp01(maskScale.y + (Time.deltaTime * fillSpeed));
            annaffiatoioMask.localScale = maskScale;
        }
        else if (coll2d == bicchiereColliderIn)
        {
            if (!bicchiereMask.GetComponent<SpriteMask>().enabled)
            {
                bicchiereMask.GetComponent<SpriteMask>().enabled = true;
            }

            maskScale = bicchiereMask.localScale;
            maskScale.y = Mathf.Clamp01(maskScale.y + (Time.deltaTime * fillSpeed));
            bicchiereMask.localScale = maskScale;
        }

        // The first container to reach full scale ends the round: the water is turned off and the
        // mixer is restarted to spin back down.
        if(maskScale.y > 0.99f && !isFirstFilled)
        {
            isFirstFilled = true;
            isAcquaOn = false;
            StopCoroutine("RunMiscelatore");
            StartCoroutine("RunMiscelatore");
        }
    }

    /// <summary>
    /// Each frame it steps rotSpeed × deltaTime degrees until the 720° target or 0° is passed. The
    /// last step can overshoot by up to one frame's step.
    /// </summary>
    IEnumerator RunMiscelatore()
    {
        if (isAcquaOn)
        {
            while(miscelatoreRot < (360f*miscelatoreRounds))
            {
                float step = Time.deltaTime* rotSpeed;
                miscelatoreRot += step;
                miscelatore.Rotate(Vector3.forward * step);
                yield return null;
            }
            acquaObj.SetActive(true);
        }
        else
        {
            while (miscelatoreRot > 0)
            {
                float step = Time.deltaTime * rotSpeed;
                miscelatoreRot -= step;
                miscelatore.Rotate(Vector3.forward * -step);
                yield return null;
            }
            acquaObj.SetActive(false);
        }

        if(isFirstFilled)
        {
            // Waits for the GameManager's curtain coroutine to finish before loading scene 0.
            yield return GameManager.control.StartCoroutine("RunSipario", true);
            SceneManager.LoadScene(0);
        }

    }

    /// <summary>
    /// Advances the frame index every 0.075 s even while the water is hidden, wrapping to 0 after
    /// the last sprite.
    /// </summary>
    IEnumerator AnimateAcqua()
    {
        int spriteIndex = 0;
        while (true)
        {
            if (acquaObj.activeSelf)
            {
                acquaMask.sprite = acquaSprites[spriteIndex];
            }

            spriteIndex = spriteIndex < (acquaSprites.Length - 1) ? (spriteIndex + 1) : 0;
            yield return new WaitForSeconds(0.075f);
        }
    }
}
