/*
 * Runs the snowflake scene: tapping a base flake unfolds it, along with the background flakes
 * whose names contain its name, and every opened flake then sways and spins each frame. Launch
 * builds or resets the flake lists and starts AnimateFiocco. AnimateFiocco shows the base flakes
 * one by one, then jiggles the unopened ones until all are open. It then starts AnimateNevicata,
 * which zooms finestra down and lets the flakes fall and wrap, and AnimateStanza, which tilts
 * pattini and giaccone and blinks the bimbo sprite. Update sends clicks either to a flake or to
 * the appendiClick collider, which loads the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NeveManager : GenericManager
{
    /// <summary>
    /// Indexes here must line up with ghiaccio, because a click on base flake i plays ghiaccio[i].
    /// </summary>
    public List<GameObject> fiocchiObjs;
    /// <summary>
    /// Built from fiocchiObjs on the first Launch only; later launches reset these same instances.
    /// </summary>
    List<Fiocco> fiocchi;
    /// <summary>
    /// Passed to the vertical frottages every frame and raised by frottSpeedStep per opened flake,
    /// so three opened flakes give 1.5.
    /// </summary>
    float frottSpeed;
    float frottSpeedStep = 0.5f;
    public Transform finestra;
    float finestraStartScale = 15f;
    float finestraEndScale = 1f;
    float finestraZoomDuration = 2.5f;
    public Transform finestraOut;
    public Transform finestraIn;
    public Transform nevicata;
    Transform nevicataExt;
    /// <summary>
    /// Starts as the children of nevicata's "Ext" child. Each opened base flake is appended, so the
    /// count also tracks opened base flakes and ends AnimateFiocco's loop.
    /// </summary>
    List<Fiocco> fiocchiExt;
    /// <summary>
    /// Set by AnimateNevicata once the zoom ends; until then, opened flakes only sway sideways.
    /// </summary>
    bool isFalling;
    public Collider2D appendiClick;
    public Transform pattini;
    public Transform giaccone;
    public SpriteRenderer bimbo;
    public Sprite bimboOcchiAperti;
    public Sprite bimboOcchiChiusi;
    public AudioClip[] ghiaccio;
    public AudioClip[] fx;

    bool isAppendiClicked;

    public override void Launch()
    {
        //INIZIO SU BASE
        if (fiocchi == null)
        {
            // First launch: wrap each object and hide it so AnimateFiocco can reveal them in turn.
            fiocchi = new List<Fiocco>();
            for (int i = 0; i < fiocchiObjs.Count; i++)
            {
                fiocchi.Add(new Fiocco(fiocchiObjs[i]));
                fiocchiObjs[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < fiocchi.Count; i++)
            {
                fiocchi[i].Reset();
            }
        }

        //INIZIO SU EXT
        if (fiocchiExt == null)
        {
            fiocchiExt = new List<Fiocco>();
            nevicataExt = nevicata.Find("Ext");
            for (int i = 0; i < nevicataExt.childCount; i++)
            {
                fiocchiExt.Add(new Fiocco(nevicataExt.GetChild(i).gameObject));
            }
        }
        else
        {
            // Later launch: drop the base flakes that earlier clicks appended, so the list holds
            // only the Ext flakes again before they are reset.
            for (int i = 0; i < fiocchi.Count; i++)
            {
                fiocchiExt.Remove(fiocchi[i]);
            }
            for (int i = 0; i < fiocchiExt.Count; i++)
            {
                fiocchiExt[i].Reset();
            }
        }
        

        //INIZIO SU TUTTO
        finestra.localScale = Vector3.one * finestraStartScale;
        appendiClick.enabled = true;
        
        frottSpeed = 0f;
        isFalling = false;
        GameManager.control.frottage.SetVerticalFrottages();
        
        StartCoroutine("AnimateFiocco");
        isLaunched = true;
    }

    private void Update()
    {
        if (isLaunched)
        {
            screenMousePos = Input.mousePosition;
            worldMousePos = Camera.main.ScreenToWorldPoint(screenMousePos);

            // A touch counts as a press on every frame it lasts, while the mouse counts only on
            // the frame it goes down.
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
            {
                // A ray with zero direction returns the collider under the point, if any.
                hit = Physics2D.Raycast(worldMousePos, Vector2.zero);
                for (int i = 0; i < fiocchi.Count; i++)
                {
                    if (hit.collider == fiocchi[i].collider)
                    {
                        // Disabling the collider keeps a second click from reopening this flake.
                        fiocchi[i].collider.enabled = false;
                        GameManager.control.PlayFX(ghiaccio[i]);
                        OpenFiocco_OnClick(fiocchi[i]);
                    }
                }
                if (hit.collider == appendiClick)
                {
                    appendiClick.enabled = false;
                    GameManager.control.PlayFX(fx[UnityEngine.Random.Range(0, fx.Length)]);
                    GameManager.control.MoveToScene("2_Pattinaggio", true, true);
                }
            }
            RotateFiocchi();

            GameManager.control.frottage.MoveVerticalFrottages(frottSpeed);
        }
    }

    void OpenFiocco_OnClick(Fiocco fiocco)
    {
        fiocco.isActive = true;
        StartCoroutine(fiocco.OpenFiocco());
        for (int i = 0; i < fiocchiExt.Count; i++)
        {
            // Substring match on names: for example, an Ext flake named "F1_a" opens together with
            // base flake "F1".
            if (fiocchiExt[i].obj.name.Contains(fiocco.obj.name))
            {
                fiocchiExt[i].isActive = true;
                StartCoroutine(fiocchiExt[i].OpenFiocco());
            }
        }
        // Appended after the loop so the base flake is not matched against itself; from now on
        // RotateFiocchi moves it too.
        fiocchiExt.Add(fiocco);
        frottSpeed += frottSpeedStep;
    }


    void RotateFiocchi()
    {
        for (int i = 0; i < fiocchiExt.Count; i++)
        {
            if (fiocchiExt[i].isActive)
            {
                fiocchiExt[i].trans.Rotate(Vector3.forward * Time.deltaTime * fiocchiExt[i].rotSpeed);

                // Horizontal drift is a cosine of time scaled by the flake's amplitude; a negative
                // amplitude flips the phase.
                float ampX=Mathf.Cos(Time.time * fiocchiExt[i].oscFreq) * fiocchiExt[i].oscAmplitude;
                // While falling, downward speed is fallingSpeed plus up to 0.5 more, pulsing with
                // |sin t|; a fallingSpeed of 6 gives between 6 and 6.5 units per second.
                float speedY = isFalling ? (-0.5f * Mathf.Abs(Mathf.Sin(Time.time)) - fiocchiExt[i].fallingSpeed) : 0f;

                fiocchiExt[i].trans.Translate(Time.deltaTime * new Vector3(ampX, speedY, 0f), Space.World);
                if (isFalling)
                {
                    // A flake that sinks below finestraOut jumps back up to finestraIn's height,
                    // keeping its x and z, so the snowfall loops.
                    if (fiocchiExt[i].trans.position.y < finestraOut.position.y)
                    {
                        fiocchiExt[i].trans.position = new Vector3(fiocchiExt[i].trans.position.x, finestraIn.position.y, fiocchiExt[i].trans.position.z);
                    }
                }
                
            }
        }
    }

    IEnumerator AnimateStanza()
    {
        float time0 = Time.time;
        // Integer Range excludes its upper bound, so the gap between blinks is 3, 4 or 5 seconds.
        int nextBlink = UnityEngine.Random.Range(3, 6);
        while (true)
        {
            Vector3 tmpLocEuler = pattini.localEulerAngles;
            // Integer Range(-1, 1) yields -1 or 0, so each tick the tilt is -1.25° or 0°.
            tmpLocEuler.z = UnityEngine.Random.Range(-1, 1) * 1.25f;
            pattini.localEulerAngles = tmpLocEuler;
            tmpLocEuler = giaccone.localEulerAngles;
            tmpLocEuler.z = UnityEngine.Random.Range(-1, 1) * 1.25f;
            giaccone.localEulerAngles = tmpLocEuler;

            yield return new WaitForSeconds(GameManager.control.animationTempo);

            // Checked only after each animationTempo wait, so a blink can come up to one tempo
            // late.
            if (Time.time - time0 > nextBlink)
            {
                time0 = Time.time;
                nextBlink = UnityEngine.Random.Range(3, 6);

                bimbo.sprite = bimboOcchiChiusi;
                yield return new WaitForSeconds(0.1f);
                bimbo.sprite = bimboOcchiAperti;
                // Drawing a 5-second gap also makes this blink a double blink.
                if (nextBlink >= 5)
                {
                    yield return new WaitForSeconds(0.1f);
                    bimbo.sprite = bimboOcchiChiusi;
                    yield return new WaitForSeconds(0.1f);
                    bimbo.sprite = bimboOcchiAperti;
                }
            }
        }
    }

    IEnumerator AnimateNevicata()
    {
        // Shadows the field with the current scale, which Launch has set to 15.
        float finestraStartScale = finestra.localScale.x;
        Vector3 finestraStartLocPos = finestra.position;

        float time0 = Time.time;
        while (Time.time - time0 < finestraZoomDuration)
        {
            // Linear shrink: halfway through 2.5 s, a start of 15 and an end of 1 give 15 - 14 ×
            // 0.5 = 8.
            finestra.localScale = Vector3.one * (finestraStartScale - (finestraStartScale - finestraEndScale) * (Time.time - time0) / finestraZoomDuration);
            finestra.position = Vector3.Slerp(finestraStartLocPos, Vector3.zero, (Time.time - time0) / finestraZoomDuration);
            yield return null;
        }
        // Pins the final values, because the last loop frame stops short of the full duration.
        finestra.localScale = Vector3.one * finestraEndScale;
        finestra.position = Vector3.zero;
        isFalling = true;
    }

    IEnumerator AnimateFiocco()
    {
        // Waits for the GameManager's RunSipario coroutine to finish before revealing any flakes.
        yield return GameManager.control.StartCoroutine("RunSipario", false);
        List<Fiocco> tmpFiocchi = new List<Fiocco>(fiocchi);
        for (int i = 0; i < tmpFiocchi.Count; i++)
        {
            tmpFiocchi[i].obj.SetActive(true);
            // The first two flakes appear one second apart; the rest follow every 0.2 s.
            yield return new WaitForSeconds(i < 2 ? 1f : 0.2f);
        }

        int index = UnityEngine.Random.Range(0, 3);
        Vector3 tmpLocScale = Vector3.zero;
        Vector3 tmpLocEuler = Vector3.zero;
        // Ends once every base flake has been appended to fiocchiExt by a click.
        while (fiocchiExt.Count < nevicataExt.childCount + fiocchi.Count)
        {
            for (int i = 0; i < fiocchi.Count; i++)
            {
                if (!fiocchi[i].isActive)
                {
                    tmpLocScale = fiocchi[i].trans.localScale;
                    // Each scale factor is 1 or 0.975, because integer Range(-1, 1) gives -1 or 0.
                    tmpLocScale.x = fiocchi[i].startLocScale.x * (1f + UnityEngine.Random.Range(-1, 1) * 0.025f);
                    tmpLocScale.y = fiocchi[i].startLocScale.y * (1f + UnityEngine.Random.Range(-1, 1) * 0.025f);
                    fiocchi[i].trans.localScale = tmpLocScale;

                    tmpLocEuler = fiocchi[i].trans.localEulerAngles;
                    tmpLocEuler.z = UnityEngine.Random.Range(-1, 1) * 1.25f;
                    fiocchi[i].trans.localEulerAngles = tmpLocEuler;
                }
            }
            yield return new WaitForSeconds(GameManager.control.animationTempo);
        }
        StartCoroutine("AnimateNevicata");
        StartCoroutine("AnimateStanza");
    }
}


/// <summary>
/// Wraps one flake object: its starting pose, its collider, its child transforms, and random motion
/// values drawn once in the constructor.
/// </summary>
public class Fiocco
{
    public GameObject obj;
    public Transform trans;
    public Vector3 startLocPos;
    public Vector3 startLocScale;
    public Collider2D collider;
    public List<Transform> children;
    public bool isActive;
    public float oscFreq;
    public float oscAmplitude;
    public float rotSpeed;
    public float fallingSpeed;


    public Fiocco(GameObject obj)
    {
        this.obj = obj;
        trans = obj.transform;
        startLocPos = trans.localPosition;
        startLocScale = trans.localScale;
        collider = obj.GetComponent<Collider2D>();

        children = new List<Transform>();
        for (int i = 0; i < trans.childCount; i++)
        {
            children.Add(trans.GetChild(i));
        }

        isActive = false;
        oscFreq = UnityEngine.Random.Range(0.5f, 1.01f);
        oscAmplitude = UnityEngine.Random.Range(-1f, 1.01f);
        // Integer magnitude of 50 to 100 degrees per second, with a sign of -1 or +1 from Range(0,
        // 2) * 2 - 1.
        rotSpeed = UnityEngine.Random.Range(50, 101) * (UnityEngine.Random.Range(0,2)*2-1);
        fallingSpeed = UnityEngine.Random.Range(5f, 7.5f);
    }

    /// <summary>
    /// Re-enables the collider and zeroes child rotations, so OpenFiocco can run again after the
    /// next Launch.
    /// </summary>
    public void Reset()
    {
        collider.enabled = true;
        for (int i = 0; i < children.Count; i++)
        {
            children[i].localEulerAngles = Vector3.zero;
            trans.localPosition = startLocPos;
        }
        isActive = false;
    }

    /// <summary>
    /// Angle grows by 400° per second. Each time it passes the next multiple of 60, the first
    /// remaining child is pinned at that multiple and dropped, while the others keep turning with
    /// angle. Child k therefore ends at 60k°; six children finish at 300°, about 0.75 s in.
    /// </summary>
    public IEnumerator OpenFiocco()
    {
        float angle = 0f;
        float angleStep = 60f;
        int angleIndex = 0;
        float openSpeed = 400f;
        Vector3 tmpLocEuler = Vector3.zero;
        List<Transform> tmpChildren = new List<Transform>(children);
        while (tmpChildren.Count > 0)
        {
            angle += Time.deltaTime * openSpeed;
            if (angle > angleStep * angleIndex)
            {
                tmpLocEuler = tmpChildren[0].localEulerAngles;
                tmpLocEuler.z = angleStep * angleIndex;
                tmpChildren[0].localEulerAngles = tmpLocEuler;
                tmpChildren.RemoveAt(0);
                angleIndex++;
            }

            for (int i=0;i< tmpChildren.Count; i++)
            {
                tmpLocEuler = tmpChildren[i].localEulerAngles;
                tmpLocEuler.z = angle;
                tmpChildren[i].localEulerAngles = tmpLocEuler;
            }
            yield return null;
        }
    }
}
