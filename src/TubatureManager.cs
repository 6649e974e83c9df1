/*
 * Runs a scene with six tappable houses. Launch re-enables their colliders, hides their masks,
 * stores each house's starting transform in an Element and changes the soundtrack. A tap disables
 * that house's collider, plays a random sound effect and starts LaunchMask, which enables the mask
 * and grows it to full height. RunWaitingExit keeps every untapped house jittering until all six
 * masks are enabled, waits one second and moves to the "4_Trivio" scene. Update also swings the
 * central frottage every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TubatureManager : GenericManager {

    public Transform casa1;
    /// <summary>
    /// Element is read below only through trans and startLocScale; the jitter scales relative to
    /// startLocScale, so the offsets never accumulate.
    /// </summary>
    Element casa1Element;
    Collider2D casa1Collider;
    public SpriteMask casa1Mask;
    public Transform casa2;
    Element casa2Element;
    Collider2D casa2Collider;
    public SpriteMask casa2Mask;
    public Transform casa3;
    Element casa3Element;
    Collider2D casa3Collider;
    public SpriteMask casa3Mask;
    public Transform casa4;
    Element casa4Element;
    Collider2D casa4Collider;
    public SpriteMask casa4Mask;
    public Transform casa5;
    Element casa5Element;
    Collider2D casa5Collider;
    public SpriteMask casa5Mask;
    public Transform casa6;
    Element casa6Element;
    Collider2D casa6Collider;
    public SpriteMask casa6Mask;

    public AudioClip ost;
    public AudioClip[] fx;
    /// <summary>
    /// Mask growth per second: a mask goes from 0 to 0.99 in about 0.1 s.
    /// </summary>
    float evocSpeed = 10f;

    public override void Launch()
    {
        // Colliders are re-enabled on every launch because a tap disables them; a disabled
        // collider marks a house as already tapped.
        casa1Collider = casa1.GetComponent<Collider2D>();
        casa1Collider.enabled = true;
        casa2Collider = casa2.GetComponent<Collider2D>();
        casa2Collider.enabled = true;
        casa3Collider = casa3.GetComponent<Collider2D>();
        casa3Collider.enabled = true;
        casa4Collider = casa4.GetComponent<Collider2D>();
        casa4Collider.enabled = true;
        casa5Collider = casa5.GetComponent<Collider2D>();
        casa5Collider.enabled = true;
        casa6Collider = casa6.GetComponent<Collider2D>();
        casa6Collider.enabled = true;

        // Masks start disabled; RunWaitingExit treats an enabled mask as a tapped house.
        casa1Mask.enabled = false;
        casa2Mask.enabled = false;
        casa3Mask.enabled = false;
        casa4Mask.enabled = false;
        casa5Mask.enabled = false;
        casa6Mask.enabled = false;

        casa1Element = new Element(casa1.gameObject);
        casa2Element = new Element(casa2.gameObject);
        casa3Element = new Element(casa3.gameObject);
        casa4Element = new Element(casa4.gameObject);
        casa5Element = new Element(casa5.gameObject);
        casa6Element = new Element(casa6.gameObject);

        GameManager.control.ChangeOST(ost);

        StartCoroutine("RunWaitingExit");

        isLaunched = true;
    }

    void Update()
    {
        if (isLaunched)
        {
            screenMousePos = Input.mousePosition;
            worldMousePos = Camera.main.ScreenToWorldPoint(screenMousePos);

            // A held touch raycasts every frame, but the first hit disables that house's collider,
            // so it cannot fire a second time.
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
            {
                hit = Physics2D.Raycast(worldMousePos, Vector2.zero);

                if (hit.collider == casa1Collider)
                {
                    casa1Collider.enabled = false;
                    GameManager.control.PlayFX(fx[Random.Range(0, fx.Length)]);
                    // Started by name with the mask as its single argument; the string must match
                    // the LaunchMask method's name.
                    StartCoroutine("LaunchMask", casa1Mask);
                }
                else if (hit.collider == casa2Collider)
                {
                    casa2Collider.enabled = false;
                    GameManager.control.PlayFX(fx[Random.Range(0, fx.Length)]);
                    StartCoroutine("LaunchMask", casa2Mask);
                }
                else if (hit.collider == casa3Collider)
                {
                    casa3Collider.enabled = false;
                    GameManager.control.PlayFX(fx[Random.Range(0, fx.Length)]);
                    StartCoroutine("LaunchMask", casa3Mask);
                }
                else if (hit.collider == casa4Collider)
                {
                    casa4Collider.enabled = false;
                    GameManager.control.PlayFX(fx[Random.Range(0, fx.Length)]);
                    StartCoroutine("LaunchMask", casa4Mask);
                }
                else if (hit.collider == casa5Collider)
                {
                    casa5Collider.enabled = false;
                    GameManager.control.PlayFX(fx[Random.Range(0, fx.Length)]);
                    StartCoroutine("LaunchMask", casa5Mask);
                }
                else if (hit.collider == casa6Collider)
                {
                    casa6Collider.enabled = false;
                    GameManager.control.PlayFX(fx[Random.Range(0, fx.Length)]);
                    StartCoroutine("LaunchMask", casa6Mask);
                }
            }

            GameManager.control.frottage.SwingCentralFrottage(1f);
        }
    }

    /// <summary>
    /// Resets the mask to zero height, enables it, then adds evocSpeed × deltaTime per frame until
    /// it reaches 0.99, and snaps it to exactly 1 so no frame-sized gap is left.
    /// </summary>
    IEnumerator LaunchMask(SpriteMask mask)
    {
        Transform maskTrans = mask.transform;
        Vector3 newscale = maskTrans.localScale;

        newscale.y = 0;
        // Enabling happens before any growth, so RunWaitingExit counts the house as done as soon
        // as the tap lands.
        mask.enabled = true;

        while (newscale.y < 0.99f)
        {
            newscale.y = Mathf.Clamp01(newscale.y + (Time.deltaTime * evocSpeed));

            maskTrans.localScale = newscale;

            yield return null;
        }

        newscale.y = 1;
        maskTrans.localScale = newscale;
    }

    /// <summary>
    /// Loops at the GameManager's animationTempo interval while any mask is still disabled; a house
    /// stops jittering once its collider is disabled by a tap.
    /// </summary>
    IEnumerator RunWaitingExit()
    {
        while(!casa1Mask.enabled ||
            !casa2Mask.enabled ||
            !casa3Mask.enabled ||
            !casa4Mask.enabled ||
            !casa5Mask.enabled ||
            !casa6Mask.enabled)
        {
            Vector3 tmpLocScale;
            Vector3 tmpLocEuler;
            if (casa1Collider.enabled)
            {
                tmpLocScale = casa1Element.trans.localScale;
                // The integer overload of Random.Range excludes its maximum and returns only −1 or
                // 0, so each axis scale becomes 0.95 × or 1.0 × the start scale, and the Z
                // rotation below becomes −1.5° or 0°.
                tmpLocScale.x = casa1Element.startLocScale.x * (1 + 0.05f * Random.Range(-1, 1));
                tmpLocScale.y = casa1Element.startLocScale.y * (1 + 0.05f * Random.Range(-1, 1));
                casa1Element.trans.localScale = tmpLocScale;
                tmpLocEuler = casa1Element.trans.localEulerAngles;
                tmpLocEuler.z = 1.5f * Random.Range(-1, 1);
                casa1Element.trans.localEulerAngles = tmpLocEuler;
            }
            if (casa2Collider.enabled)
            {
                tmpLocScale = casa2Element.trans.localScale;
                tmpLocScale.x = casa2Element.startLocScale.x * (1 + 0.05f * Random.Range(-1, 1));
                tmpLocScale.y = casa2Element.startLocScale.y * (1 + 0.05f * Random.Range(-1, 1));
                casa2Element.trans.localScale = tmpLocScale;
                tmpLocEuler = casa2Element.trans.localEulerAngles;
                tmpLocEuler.z = 1.5f * Random.Range(-1, 1);
                casa2Element.trans.localEulerAngles = tmpLocEuler;
            }
            if (casa3Collider.enabled)
            {
                tmpLocScale = casa3Element.trans.localScale;
                tmpLocScale.x = casa3Element.startLocScale.x * (1 + 0.05f * Random.Range(-1, 1));
                tmpLocScale.y = casa3Element.startLocScale.y * (1 + 0.05f * Random.Range(-1, 1));
                casa3Element.trans.localScale = tmpLocScale;
                tmpLocEuler = casa3Element.trans.localEulerAngles;
                tmpLocEuler.z = 1.5f * Random.Range(-1, 1);
                casa3Element.trans.localEulerAngles = tmpLocEuler;
            }
            if (casa4Collider.enabled)
            {
                tmpLocScale = casa4Element.trans.localScale;
                tmpLocScale.x = casa4Element.startLocScale.x * (1 + 0.05f * Random.Range(-1, 1));
                tmpLocScale.y = casa4Element.startLocScale.y * (1 + 0.05f * Random.Range(-1, 1));
                casa4Element.trans.localScale = tmpLocScale;
                tmpLocEuler = casa4Element.trans.localEulerAngles;
                tmpLocEuler.z = 1.5f * Random.Range(-1, 1);
                casa4Element.trans.localEulerAngles = tmpLocEuler;
            }
            if (casa5Collider.enabled)
            {
                tmpLocScale = casa5Element.trans.localScale;
                tmpLocScale.x = casa5Element.startLocScale.x * (1 + 0.05f * Random.Range(-1, 1));
                tmpLocScale.y = casa5Element.startLocScale.y * (1 + 0.05f * Random.Range(-1, 1));
                casa5Element.trans.localScale = tmpLocScale;
                tmpLocEuler = casa5Element.trans.localEulerAngles;
                tmpLocEuler.z = 1.5f * Random.Range(-1, 1);
                casa5Element.trans.localEulerAngles = tmpLocEuler;
            }
            if (casa6Collider.enabled)
            {
                tmpLocScale = casa6Element.trans.localScale;
                tmpLocScale.x = casa6Element.startLocScale.x * (1 + 0.05f * Random.Range(-1, 1));
                tmpLocScale.y = casa6Element.startLocScale.y * (1 + 0.05f * Random.Range(-1, 1));
                casa6Element.trans.localScale = tmpLocScale;
                tmpLocEuler = casa6Element.trans.localEulerAngles;
                tmpLocEuler.z = 1.5f * Random.Range(-1, 1);
                casa6Element.trans.localEulerAngles = tmpLocEuler;
            }

            yield return new WaitForSeconds(GameManager.control.animationTempo);
        }

        // The one-second pause is longer than the roughly 0.1 s mask growth, so the last tapped
        // house's mask finishes before the scene changes.
        yield return new WaitForSeconds(1f);

        // Both boolean arguments go to GameManager.MoveToScene.
        GameManager.control.MoveToScene("4_Trivio", true, true);
    }
}
