/*
 * Runs the skating scene. The skaters pair drives in on its own, is then steered by pressing and
 * dragging, coasts to a stop on release, and leaves along two waypoints once every corvi collider
 * is disabled. Launch builds the alberi and corvi lists and starts RunInScene and AnimateAlberi.
 * Update ignores input while isEntry or isExit is set, since the scripted coroutines call
 * MoveSkaters themselves during those phases. Each frame it also reorders scenery around the pair
 * and tests corvi against the Player layer. A corvo hit by that test flies off, and AnimateAlberi
 * counts the disabled ones to decide when RunOutScene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class PattinaggioManager : GenericManager
{
    public SpriteMask mask;
    Texture2D maskTex;
    Color[] maskColors;
    int maskHeight;
    int maskWidth;

    public Transform skaters;
    public Transform skatersJoint;
    public Transform skatersFlip;
    public Transform firstTrail;
    private Vector3 prevPos1;
    public Transform scia1;
    List<Transform> dots1;
    List<Transform> movDots1;
    bool isFirstDot1 = true;
    public Transform secondTrail;
    public Transform scia2;
    private Vector3 prevPos2;
    private List<Transform> dots2;
    private List<Transform> movDots2;
    /// <summary>
    /// Half-width and half-height, in world units, of the area the pointer is clamped to.
    /// </summary>
    private Vector2 mouseBoundaries = new Vector2(6.5f, 15.5f);
    /// <summary>
    /// While braking, MoveSkaters turns the pair only once it is outside this box.
    /// </summary>
    private Vector2 posBoundaries = new Vector2(6.5f, 15.5f);
    /// <summary>
    /// Forward speed in units per second; it also scales how fast skatersFlip turns.
    /// </summary>
    private float speed = 7.5f;
    private float turnSpeed = 3f;
    private float rotSpeed = 50f;
    private Vector2 new1, old1;
    private float trailSize;
    private float trailLocScale = .06f;
    private float trailDelta = .35f;
    private float trailMinDistance = .025f;
    private int trailFrac = 4;
    private bool isBraking;
    /// <summary>
    /// Seconds a brake takes to fade the forward speed to zero.
    /// </summary>
    private float brakeDuration = 2.5f;
    private float brakeTime0;

    public Transform entryTarget;
    bool isEntry;
    bool isExit;
    public Transform exitTarget0;
    public Transform exitTarget1;
    public Transform[] elementsTrans;
    /// <summary>
    /// Filled in Launch from elementsTrans in the same order, so index i refers to the same object
    /// in both arrays.
    /// </summary>
    SpriteRenderer[] elementsRenderer;

    public Sprite[] bimbaSprites;
    public SpriteRenderer bimbaRenderer;
    float bimbaDuration;
    float bimbaTime0;

    public Sprite[] bimboSprites;
    public SpriteRenderer bimboRenderer;
    float bimboDuration;
    float bimboTime0;
    
    public List<GameObject> alberiObjs;
    List<Element> alberi;
    int activeAlberoIndex;

    public List<GameObject> corviObjs;
    List<Element> corvi;
    public Sprite corvoAperto;

    public AudioClip ost;



    public override void Launch()
    {
        elementsRenderer = new SpriteRenderer[elementsTrans.Length];
        for (int i = 0; i < elementsRenderer.Length; i++)
        {
            elementsRenderer[i] = elementsTrans[i].GetComponent<SpriteRenderer>();
        }

        //INIZIO SU ALBERI
        if (alberi == null)
        {
            // Built only on the first launch and kept afterwards.
            alberi = new List<Element>();
            for (int i = 0; i < alberiObjs.Count; i++)
            {
                alberi.Add(new Element(alberiObjs[i]));
            }
        }
        activeAlberoIndex = 0;

        //INIZIO SU SKATERS
        isEntry = true;
        isExit = false;

        //INIZIO SU CORVI
        corvi = new List<Element>();
        // Rebuilt on every launch, so AnimateAlberi counts against a fresh list.
        for (int i = 0; i < corviObjs.Count; i++)
        {
            corvi.Add(new Element(corviObjs[i]));
        }

        //INIZIO SU TUTTO
        GameManager.control.ChangeOST(ost);
        // RunInScene sets isEntry and clears it once the pair has stopped, which opens Update's
        // input handling.
        StartCoroutine("RunInScene");
        StartCoroutine("AnimateAlberi");
        isLaunched = true;
    }

    void SetMask()
    {
        // Stretches the mask sprite's texture to the screen size. The mask transform is then
        // scaled so its bounds match the camera view: 2 × orthographicSize high, and that times
        // defRatio wide. A size of 10 and a ratio of 0.5 give a 10 by 20 area.
        maskTex = mask.sprite.texture;
        int newHeight = Screen.height;
        int newWidth = Screen.width;
        TextureScale.Bilinear(maskTex, newWidth, newHeight);
        float baseMaskXSize = mask.bounds.size.x;
        float baseMaskYSize = mask.bounds.size.y;
        float scaledMaskXSize = Camera.main.orthographicSize * 2f * GameManager.control.defRatio;
        float scaledMaskYSize = Camera.main.orthographicSize * 2f;
        mask.transform.localScale = new Vector3(mask.transform.localScale.x * scaledMaskXSize / baseMaskXSize, mask.transform.localScale.y * scaledMaskYSize / baseMaskYSize, 1f);
    }

    void Update()
    {
        if (isLaunched)
        {
            // Input is ignored while the entry or exit coroutines are driving.
            if (!isEntry && !isExit)
            {
                screenMousePos = Input.mousePosition;
                worldMousePos = Camera.main.ScreenToWorldPoint(screenMousePos);
                worldMousePos.x = Mathf.Clamp(worldMousePos.x, -mouseBoundaries.x, mouseBoundaries.x);
                worldMousePos.y = Mathf.Clamp(worldMousePos.y, -mouseBoundaries.y, mouseBoundaries.y);

                if (!isBraking)
                {
                    if (Input.GetMouseButton(0) || Input.touchCount > 0)
                    {
                        hit = Physics2D.Raycast(worldMousePos, Vector2.zero);
                        // Steers only while the press lands on some collider.
                        if (hit.collider != null)
                        {
                            MoveSkaters(worldMousePos);
                        }
                    }
                    else
                    {
                        // With no press, skatersFlip settles to the nearer facing: yaw 180 if it
                        // is between 90 and 270, otherwise 0.
                        Quaternion tmpQuat = (skatersFlip.rotation.eulerAngles.y > 90f && skatersFlip.rotation.eulerAngles.y < 270f) ? Quaternion.Euler(new Vector3(0f, 180f, 0f)) : Quaternion.Euler(new Vector3(0f, 360f, 0f));
                        skatersFlip.rotation = Quaternion.RotateTowards(skatersFlip.rotation, tmpQuat, Time.deltaTime * speed * rotSpeed);
                    }
                }
                else
                {
                    // A new press or an elapsed brakeDuration ends the brake. Until then the pair
                    // coasts on.
                    if (Input.GetMouseButton(0) || Time.time - brakeTime0 > brakeDuration)
                    {
                        isBraking = false;
                    }
                    else
                    {
                        MoveSkaters(Vector3.zero);
                    }
                }

                if (Input.GetMouseButtonUp(0))
                {
                    // Release sets the brake for the next frame. brakeTime0 then drives the
                    // slowdown inside MoveSkaters.
                    isBraking = true;
                    brakeTime0 = Time.time;
                }
            }
            AlignElements();
            CheckCollisionAlberi();
        }
    }

    void AlignElements()
    {
        for (int i = 0; i < elementsRenderer.Length; i++)
        {
            // Scenery at or above the pair's height draws behind it (-5); lower scenery draws in
            // front (5).
            if (elementsTrans[i].position.y >= skaters.position.y)
            {
                elementsRenderer[i].sortingOrder = -5;
            }
            else
            {
                elementsRenderer[i].sortingOrder = 5;
            }
        }
    }

    void CheckCollisionAlberi()
    {
        for (int i = 0; i < corvi.Count; i++)
        {
            if (corvi[i].collider.enabled)
            {
                // The circle's centre is the corvo's position plus the collider offset, with no
                // rotation or scale applied.
                Vector3 tmpPos = corvi[i].trans.position;
                tmpPos.x += corvi[i].collider.offset.x;
                tmpPos.y += corvi[i].collider.offset.y;
                // Each corvi collider must be a CircleCollider2D for this cast, and only colliders
                // on the Player layer are counted.
                Collider2D[] overlappingColliders = Physics2D.OverlapCircleAll(tmpPos, ((CircleCollider2D)corvi[i].collider).radius, 1 << LayerMask.NameToLayer("Player"));
                if (overlappingColliders.Length > 0)
                {
                    // Disabling the collider stops further checks on this corvo and also marks it
                    // as gone for AnimateAlberi.
                    corvi[i].collider.enabled = false;
                    StartCoroutine("RunCorvo", corvi[i]);
                }
            }
        }
    }

    IEnumerator RunCorvo(Element corvo)
    {
        float time0 = Time.time;
        corvo.obj.GetComponent<SpriteRenderer>().sprite = corvoAperto;
        while (Time.time - time0 < 4f)
        {
            // Moves along its own left at 10 units per second for 4 s. The step is multiplied by
            // localScale.x, so a negative x scale sends it the other way.
            corvo.trans.Translate(corvo.trans.localScale.x * Vector3.left * Time.deltaTime * 10f, Space.Self);
            yield return null;
        }
    }

    IEnumerator RunInScene()
    {
        isBraking = false;
        isEntry = true;
        // Drives toward entryTarget until the pair is within 1 unit of it.
        while (Vector2.Distance(skaters.position, entryTarget.position) > 1f)
        {
            MoveSkaters(entryTarget.position);
            yield return null;
        }
        // Then brakes until the Rigidbody2D velocity is 0.01 or less, and only then clears isEntry
        // for player control.
        isBraking = true;
        brakeTime0 = Time.time;
        Rigidbody2D skatersRigid2D = skaters.GetComponent<Rigidbody2D>();
        while (skatersRigid2D.velocity.magnitude > .01f)
        {
            MoveSkaters(Vector3.zero);
            yield return null;
        }
        isEntry = false;
    }

    IEnumerator RunOutScene()
    {
        isBraking = false;
        isExit = true;
        // Visits two waypoints in turn, each counted as reached within 1 unit, then loads the next
        // scene.
        while (Vector2.Distance(skaters.position, exitTarget0.position) > 1f)
        {
            MoveSkaters(exitTarget0.position);
            yield return null;
        }

        while (Vector2.Distance(skaters.position, exitTarget1.position) > 1f)
        {
            MoveSkaters(exitTarget1.position);
            yield return null;
        }

        GameManager.control.MoveToScene("3_Tubature", true, true);
    }

    IEnumerator AnimateAlberi()
    {
        // Recounts the still-enabled corvi each tick; the loop ends once all are disabled. With an
        // empty list it goes straight to the exit.
        int activeCrows = corvi.Count;
        while (activeCrows > 0f)
        {
            activeCrows = corvi.Count;
            for (int i = 0; i < corvi.Count; i++)
            {
                if (corvi[i].collider.enabled)
                {
                    Vector3 tmpLocEuler = corvi[i].trans.localEulerAngles;
                    // Each tick, a live corvo is tilted to 0° or -10° at random.
                    tmpLocEuler.z = UnityEngine.Random.Range(0, 2) > 0f ? 0f : -10f;
                    corvi[i].trans.localEulerAngles = tmpLocEuler;
                }
                else
                {
                    activeCrows--;
                }
            }
            yield return new WaitForSeconds(GameManager.control.animationTempo);
        }
        // A short pause before RunOutScene starts.
        yield return new WaitForSeconds(1f);

        StartCoroutine("RunOutScene");
    }

    /// <summary>
    /// Steers toward newPos. While braking, the pair only turns if it is outside posBoundaries, and
    /// its speed falls off linearly: half of brakeDuration elapsed leaves half speed, and once past
    /// brakeDuration the value goes negative.
    /// </summary>
    void MoveSkaters(Vector3 newPos)
    {
        Vector3 tmpPos = new Vector3(newPos.x, newPos.y, skaters.position.z);
        Vector3 direction = tmpPos - skaters.position;
        // Atan2 gives the direction's angle from +x; subtracting 90 turns the local up axis toward
        // it. A target straight to the right gives 0 - 90 = -90°.
        float angle = (Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg) - 90f;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        if (!isBraking)
        {
            skaters.rotation = Quaternion.Slerp(skaters.rotation, q, Time.deltaTime * turnSpeed);
            // Keeps the joint at zero world rotation while the body turns.
            skatersJoint.rotation = Quaternion.Euler(Vector3.zero);
        }
        else
        {
            if (skaters.position.x < -posBoundaries.x || skaters.position.x > posBoundaries.x || skaters.position.y < -posBoundaries.y || skaters.position.y > posBoundaries.y)
            {
                skaters.rotation = Quaternion.Slerp(skaters.rotation, q, Time.deltaTime * turnSpeed);
                skatersJoint.rotation = Quaternion.Euler(Vector3.zero);
            }
        }

        if (!isBraking)
        {
            // Faces left (yaw 180) when the target is left of the pair, otherwise right.
            Quaternion tmpQuat = tmpPos.x < skaters.position.x ? Quaternion.Euler(new Vector3(0f, 180f, 0f)) : Quaternion.Euler(new Vector3(0f, 360f, 0f));
            skatersFlip.rotation = Quaternion.RotateTowards(skatersFlip.rotation, tmpQuat, Time.deltaTime * speed * rotSpeed);
        }
        else
        {
            Quaternion tmpQuat = (skatersFlip.rotation.eulerAngles.y > 90f && skatersFlip.rotation.eulerAngles.y < 270f) ? Quaternion.Euler(new Vector3(0f, 180f, 0f)) : Quaternion.Euler(new Vector3(0f, 360f, 0f));
            skatersFlip.rotation = Quaternion.RotateTowards(skatersFlip.rotation, tmpQuat, Time.deltaTime * speed * rotSpeed);
        }

        if (!isBraking)
        {
            skaters.Translate(Vector3.up * Time.deltaTime * speed);
        }
        else
        {
            // With speed 7.5, being 1 s into a 2.5 s brake gives 7.5 × 1.5 / 2.5 = 4.5 units per
            // second.
            skaters.Translate(Vector3.up * Time.deltaTime * speed * (brakeDuration - (Time.time - brakeTime0)) / brakeDuration);
        }


        // These sprite swaps run only inside MoveSkaters, so they flicker only while it is being
        // called; each new sprite lasts 0.1 to 0.8 s.
        if (Time.time - bimbaTime0 > bimbaDuration)
        {
            bimbaTime0 = Time.time;
            bimbaDuration = UnityEngine.Random.Range(.1f, .8f);
            bimbaRenderer.sprite = bimbaSprites[UnityEngine.Random.Range(0, bimbaSprites.Length)];
        }

        if (Time.time - bimboTime0 > bimboDuration)
        {
            bimboTime0 = Time.time;
            bimboDuration = UnityEngine.Random.Range(.1f, .8f);
            bimboRenderer.sprite = bimboSprites[UnityEngine.Random.Range(0, bimboSprites.Length)];
        }
    }
}


/// <summary>
/// Holds a scene object's transform, starting local pose and Collider2D, read once when
/// constructed.
/// </summary>
public class Element
{
    public GameObject obj;
    public Transform trans;
    public Vector3 startLocPos;
    public Vector3 startLocScale;
    public Collider2D collider;

    public Element(GameObject obj)
    {
        this.obj = obj;
        trans = obj.transform;
        startLocPos = trans.localPosition;
        startLocScale = trans.localScale;
        collider = obj.GetComponent<Collider2D>();
    }

}
