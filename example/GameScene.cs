/*
 * Constructs every object that the GameManager and the five scene managers hold, and wires each
 * field to an object made here. Build calls one BuildX method per scene root. Those methods rely
 * on small helpers: Make creates, places and registers an object; Draw and Blank give it a sprite
 * whose world size equals the width and height passed; Box and Circle add colliders in the same
 * units. Roots start inactive, so no manager receives Awake or OnEnable before Build switches the
 * hierarchy on at the end. Host.named is the shared state: it maps each name to the last object
 * made with it, and Host uses it to aim input and report objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as the Unity editor would have saved it: the camera, the
/// GameManager and the five scene roots with every object their managers' fields name. Art is
/// blank placeholder sprites and named clips.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // Clearing first drops names left from an earlier build, so a lookup never reaches an
        // object from a previous scene.
        Host.named.Clear();
        // The camera is made with Make, not Root, so it is active from the start. An orthographic
        // size of 19 shows 38 world units from top to bottom. A z of -10 puts every object, which
        // Make places at z 0, in front of it.
        GameObject mainCamera = Make("Main Camera", null, 0f, 0f);
        mainCamera.AddComponent<Camera>().orthographicSize = 19f;
        mainCamera.transform.position = new Vector3(0f, 0f, -10f);

        GameObject control = Root("GameManager");
        // The GameManager sits on its own inactive root, and its ost and fx are two separate
        // AudioSources on that same object.
        GameManager gameManager = control.AddComponent<GameManager>();
        gameManager.ost = control.AddComponent<AudioSource>();
        gameManager.fx = control.AddComponent<AudioSource>();
        // defSprite spans 10.8 by 19.2 units, which Blank turns into a 1080 by 1920 pixel texture
        // at 100 pixels per unit.
        gameManager.defSprite = Blank("defSprite", 10.8f, 19.2f, 0.5f);
        // The frottage layers and the sipario are active top-level objects outside every scene
        // root, so deactivating a scene never hides them.
        gameManager.frottage_0 = Layer("frottage_0");
        gameManager.frottage_S = Layer("frottage_S");
        gameManager.frottage_W = Layer("frottage_W");
        gameManager.frottage_NoMask = Layer("frottage_NoMask");
        // At 21.6 by 38.4 units, the sipario is twice defSprite in each direction and taller than
        // the 38 units the camera shows.
        gameManager.siparioRenderer = Draw(Make("sipario", null, 0f, 0f), 21.6f, 38.4f);
        // An alpha of 0 makes it fully transparent at start.
        gameManager.siparioRenderer.color = new Color(0f, 0f, 0f, 0f);
        // List order fixes each scene's index, from 0 for 0_Main to 4 for 4_Trivio, matching the
        // digit in each root's name.
        gameManager.scenes = new List<GameObject> { BuildMain(), BuildNeve(), BuildPattinaggio(), BuildTubature(), BuildTrivio() };

        // The GameManager is activated before any scene root, so its Awake and OnEnable run first.
        // Activation happens only after every field above is assigned. The loop then wakes the
        // scene roots in index order.
        control.SetActive(true);
        foreach (GameObject scene in gameManager.scenes)
        {
            scene.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the 0_Main root with three sub-scenes (titolo, galleria, preview) and hands the
    /// manager each piece.
    /// </summary>
    static GameObject BuildMain()
    {
        GameObject root = Root("0_Main");
        MainManager manager = root.AddComponent<MainManager>();

        // titolo sits 6 units above the root, and its children count from it. For example, goccia0
        // at local y -14 ends at world y -8.
        GameObject titolo = Make("titolo", root.transform, 0f, 6f);
        manager.titoloSubScene = titolo;
        manager.titoloRenderer = Draw(titolo, 16f, 6f);
        // The click box has the renderer's 16 by 6 size and is centred like the sprite, so it
        // covers the whole drawn area.
        manager.titoloClick = Box(titolo, 16f, 6f);
        // These frames are named titolo1 to titolo3. The renderer's own sprite is a separate blank
        // named titolo.
        manager.titoloSprites = Frames("titolo", 3, 16f, 6f);
        // pioggia is an empty parent. Its six drops, pioggia1 to pioggia6, all start stacked at
        // its origin and reach the manager only through this transform.
        manager.pioggia = Make("pioggia", titolo.transform, 0f, 0f).transform;
        for (int i = 1; i <= 6; i++)
        {
            Draw(Make("pioggia" + i, manager.pioggia, 0f, 0f), 0.5f, 1.5f);
        }
        manager.goccia0 = Draw(Make("goccia0", titolo.transform, 0f, -14f), 3f, 4f).transform;

        GameObject galleria = Make("galleria", root.transform, 0f, 0f);
        manager.galleriaSubScene = galleria;
        // addGoccia carries only the 6 by 8 click box. The bianco and ombra renderers are two
        // children of the same size, drawn over each other at its origin.
        GameObject addGoccia = Make("addGoccia", galleria.transform, 0f, 0f);
        manager.addGocClick = Box(addGoccia, 6f, 8f);
        manager.addGocBiancoRenderer = Draw(Make("addGocBianco", addGoccia.transform, 0f, 0f), 6f, 8f);
        manager.addGocOmbraRenderer = Draw(Make("addGocOmbra", addGoccia.transform, 0f, 0f), 6f, 8f);

        GameObject preview = Make("preview", root.transform, 0f, 0f);
        manager.previewSubScene = preview;
        manager.previewSfondo = Draw(Make("previewSfondo", preview.transform, 0f, 0f), 21.6f, 38.4f).transform;
        // Both frottage transforms are empty objects with no renderer.
        manager.previewFrottageMask = Make("previewFrottageMask", preview.transform, 0f, 0f).transform;
        manager.previewFrottageNoMask = Make("previewFrottageNoMask", preview.transform, 0f, 0f).transform;
        GameObject previewGoccia = Make("previewGoccia", preview.transform, 0f, 0f);
        manager.previewGoccia = previewGoccia.transform;
        manager.prevGocClick = Box(previewGoccia, 3f, 4f);
        // prevGocBianco gets a SpriteMask with no sprite assigned here.
        manager.prevGocBiancoMask = Make("prevGocBianco", previewGoccia.transform, 0f, 0f).AddComponent<SpriteMask>();
        manager.prevGocOmbraRenderer = Draw(Make("prevGocOmbra", previewGoccia.transform, 0f, 0f), 3f, 4f);

        // The bianco and ombra frame sets are 3 by 4 units, the size of the preview goccia rather
        // than the 6 by 8 addGoccia.
        manager.biancoSprites = Frames("bianco", 3, 3f, 4f);
        manager.ombraSprites = Frames("ombra", 3, 3f, 4f);
        manager.ost = Clip("main");
        // Clip order is kept: fx[0] is goccia1 and fx[1] is goccia2.
        manager.fx = new AudioClip[] { Clip("goccia1"), Clip("goccia2") };
        return root;
    }

    static GameObject BuildNeve()
    {
        GameObject root = Root("1_Neve");
        NeveManager manager = root.AddComponent<NeveManager>();

        // finestra's sprite is 16 units high with a centred pivot, so finestraIn at local y 8 and
        // finestraOut at -8 sit on its top and bottom edges.
        manager.finestra = Draw(Make("finestra", root.transform, 0f, 2f), 12f, 16f).transform;
        manager.finestraIn = Make("finestraIn", manager.finestra, 0f, 8f).transform;
        manager.finestraOut = Make("finestraOut", manager.finestra, 0f, -8f).transform;
        manager.nevicata = Make("nevicata", root.transform, 0f, 0f).transform;
        // Flakes under Ext get renderers but no collider, and they stay out of fiocchiObjs.
        Transform ext = Make("Ext", manager.nevicata, 0f, 0f).transform;
        manager.fiocchiObjs = new List<GameObject>();
        manager.ghiaccio = new AudioClip[4];
        // i runs from 1, so the names read fiocco1 to fiocco4 while ghiaccio is indexed i - 1.
        for (int i = 1; i <= 4; i++)
        {
            // Odd i goes left and even i goes right, and the first two go high: fiocco1 at (-5,
            // 10), fiocco2 at (5, 10), fiocco3 at (-5, 0), fiocco4 at (5, 0).
            float x = i % 2 == 1 ? -5f : 5f;
            float y = i <= 2 ? 10f : 0f;
            GameObject fiocco = Fiocco("fiocco" + i, manager.nevicata, x, y);
            // A radius of 1.5 reaches past the 2 by 2 sprite, so a tap slightly outside the drawn
            // flake still hits it.
            Circle(fiocco, 1.5f);
            manager.fiocchiObjs.Add(fiocco);
            manager.ghiaccio[i - 1] = Clip("ghiaccio" + i);
            // Both extra flakes derive from the same x and y. For fiocco1, ext1 lands at (-2, 14)
            // and ext2 at (8, 6).
            Fiocco("fiocco" + i + "ext1", ext, x * 0.4f, y + 4f);
            Fiocco("fiocco" + i + "ext2", ext, -x * 1.6f, y - 4f);
        }

        // appendi is only a 3 by 3 click box with no renderer, while pattini and giaccone get
        // renderers but no colliders.
        manager.appendiClick = Box(Make("appendi", root.transform, 6f, -14f), 3f, 3f);
        manager.pattini = Draw(Make("pattini", root.transform, -6f, -14f), 3f, 3f).transform;
        manager.giaccone = Draw(Make("giaccone", root.transform, 6f, -8f), 4f, 6f).transform;
        // bimbo's renderer holds a blank named bimbo. The two eye sprites made next are attached
        // to nothing here.
        manager.bimbo = Draw(Make("bimbo", root.transform, 0f, -12f), 4f, 6f);
        manager.bimboOcchiAperti = Blank("bimboOcchiAperti", 4f, 6f, 0.5f);
        manager.bimboOcchiChiusi = Blank("bimboOcchiChiusi", 4f, 6f, 0.5f);
        manager.fx = new AudioClip[] { Clip("appendi") };
        return root;
    }

    /// <summary>
    /// Makes a 2 by 2 flake with six 0.4 by 1.5 petals at its centre, named like fiocco1petalo0.
    /// Only the flake itself is returned, so callers add colliders to it alone.
    /// </summary>
    static GameObject Fiocco(string name, Transform parent, float x, float y)
    {
        GameObject fiocco = Make(name, parent, x, y);
        Draw(fiocco, 2f, 2f);
        for (int k = 0; k < 6; k++)
        {
            Draw(Make(name + "petalo" + k, fiocco.transform, 0f, 0f), 0.4f, 1.5f);
        }
        return fiocco;
    }

    static GameObject BuildPattinaggio()
    {
        GameObject root = Root("2_Pattinaggio");
        PattinaggioManager manager = root.AddComponent<PattinaggioManager>();

        // pista has a renderer and a box of the same 13 by 31 size, but no field refers to it; it
        // is reachable only by name.
        GameObject pista = Make("pista", root.transform, 0f, 0f);
        Draw(pista, 13f, 31f);
        Box(pista, 13f, 31f);
        // The mask sits at the root origin with a sprite the size of defSprite.
        manager.mask = Make("mask", root.transform, 0f, 0f).AddComponent<SpriteMask>();
        manager.mask.sprite = Blank("mask", 10.8f, 19.2f, 0.5f);

        // skaters start at y -25, 15 units below entryTarget at -10. exitTarget0 and exitTarget1
        // lie further up, at 12 and 30.
        GameObject skaters = Make("skaters", root.transform, 0f, -25f);
        skaters.layer = LayerMask.NameToLayer("Player");
        Circle(skaters, 1.5f);
        skaters.AddComponent<Rigidbody2D>();
        manager.skaters = skaters.transform;
        // Each of skaters, skatersJoint and skatersFlip sits at its parent's origin. A move, turn
        // or scale at any level therefore carries both child renderers, which sit 1 unit either
        // side of the centre.
        manager.skatersJoint = Make("skatersJoint", manager.skaters, 0f, 0f).transform;
        manager.skatersFlip = Make("skatersFlip", manager.skatersJoint, 0f, 0f).transform;
        manager.bimbaRenderer = Draw(Make("pattinatrice", manager.skatersFlip, -1f, 0f), 2f, 4f);
        manager.bimboRenderer = Draw(Make("pattinatore", manager.skatersFlip, 1f, 0f), 2f, 4f);
        manager.bimbaSprites = Frames("pattinatrice", 3, 2f, 4f);
        manager.bimboSprites = Frames("pattinatore", 3, 2f, 4f);
        // The trail and scia objects are empty transforms at the root origin.
        manager.firstTrail = Make("firstTrail", root.transform, 0f, 0f).transform;
        manager.scia1 = Make("scia1", root.transform, 0f, 0f).transform;
        manager.secondTrail = Make("secondTrail", root.transform, 0f, 0f).transform;
        manager.scia2 = Make("scia2", root.transform, 0f, 0f).transform;
        manager.entryTarget = Make("entryTarget", root.transform, 0f, -10f).transform;
        manager.exitTarget0 = Make("exitTarget0", root.transform, 0f, 12f).transform;
        manager.exitTarget1 = Make("exitTarget1", root.transform, 0f, 30f).transform;

        manager.alberiObjs = new List<GameObject>();
        manager.corviObjs = new List<GameObject>();
        // elements interleaves the two kinds in creation order: albero1, corvo1, albero2, corvo2,
        // albero3, corvo3.
        List<Transform> elements = new List<Transform>();
        float[] alberiX = { -5f, 5f, -5f };
        float[] alberiY = { 12f, -13f, -4f };
        float[] corviX = { -4f, 4f, 4f };
        float[] corviY = { 3f, 9f, -4f };
        for (int i = 0; i < 3; i++)
        {
            // Names use i + 1 while the arrays use i, so albero2 reads index 1 and stands at (5,
            // -13).
            GameObject albero = Make("albero" + (i + 1), root.transform, alberiX[i], alberiY[i]);
            Draw(albero, 3f, 5f);
            manager.alberiObjs.Add(albero);
            elements.Add(albero.transform);
            GameObject corvo = Make("corvo" + (i + 1), root.transform, corviX[i], corviY[i]);
            Draw(corvo, 2f, 2f);
            // Only the crows get colliders, with a radius of 1 that fits their 2 by 2 sprite.
            Circle(corvo, 1f);
            manager.corviObjs.Add(corvo);
            elements.Add(corvo.transform);
        }
        manager.elementsTrans = elements.ToArray();
        // corvoAperto is a loose sprite that is set on no renderer here.
        manager.corvoAperto = Blank("corvoAperto", 2f, 2f, 0.5f);
        manager.ost = Clip("pattinaggio");
        return root;
    }

    static GameObject BuildTubature()
    {
        GameObject root = Root("3_Tubature");
        TubatureManager manager = root.AddComponent<TubatureManager>();

        Transform[] houses = new Transform[6];
        SpriteMask[] masks = new SpriteMask[6];
        for (int i = 0; i < 6; i++)
        {
            // Integer division by 2 sets the rows. Even i goes left at x -4.5 and odd i goes
            // right. y falls by 10 per pair, so casa1 and casa2 sit at y 10, casa3 and casa4 at 0,
            // and casa5 and casa6 at -10.
            GameObject casa = Make("casa" + (i + 1), root.transform, i % 2 == 0 ? -4.5f : 4.5f, 10f - 10f * (i / 2));
            Draw(casa, 6f, 7f);
            Box(casa, 6f, 7f);
            houses[i] = casa.transform;
            // Each mask is a child named after its house plus Mask, such as casa3Mask, with a
            // sprite the house's size.
            GameObject mask = Make("casa" + (i + 1) + "Mask", casa.transform, 0f, 0f);
            masks[i] = mask.AddComponent<SpriteMask>();
            masks[i].sprite = Blank(mask.name, 6f, 7f, 0.5f);
            // A y scale of 0 gives the mask no height. Because its pivot is centred, raising that
            // scale would open it up and down at once, unlike the bottom-anchored masks of
            // Container.
            mask.transform.localScale = new Vector3(1f, 0f, 1f);
        }
        // The arrays only feed the numbered fields, with houses[0] going to casa1.
        manager.casa1 = houses[0];
        manager.casa2 = houses[1];
        manager.casa3 = houses[2];
        manager.casa4 = houses[3];
        manager.casa5 = houses[4];
        manager.casa6 = houses[5];
        manager.casa1Mask = masks[0];
        manager.casa2Mask = masks[1];
        manager.casa3Mask = masks[2];
        manager.casa4Mask = masks[3];
        manager.casa5Mask = masks[4];
        manager.casa6Mask = masks[5];
        manager.ost = Clip("tubature");
        manager.fx = new AudioClip[] { Clip("casa1"), Clip("casa2") };
        return root;
    }

    static GameObject BuildTrivio()
    {
        GameObject root = Root("4_Trivio");
        TrivioManager manager = root.AddComponent<TrivioManager>();

        // Container names the inner box and the mask after the container, so the Find calls below
        // must use those exact names. A mismatch makes Find return null, and the following call
        // then throws.
        Transform provetta = Container("provetta", root.transform, -6f, -12f);
        // GetComponent on the container returns the outer 3 by 5 box. The inner 2 by 4 box lives
        // on a child and needs Find.
        manager.provettaColliderOut = provetta.GetComponent<BoxCollider2D>();
        manager.provettaColliderIn = provetta.Find("provettaIn").GetComponent<BoxCollider2D>();
        // Every container has a child named fondo, so Host.named["fondo"] ends on bicchiere's, the
        // last one built. The manager reaches each fondo through Find instead.
        manager.provettaFondo = provetta.Find("fondo");
        manager.provettaMask = provetta.Find("provettaMask");
        Transform annaffiatoio = Container("annaffiatoio", root.transform, 6f, -12f);
        manager.annaffiatoioColliderOut = annaffiatoio.GetComponent<BoxCollider2D>();
        manager.annaffiatoioColliderIn = annaffiatoio.Find("annaffiatoioIn").GetComponent<BoxCollider2D>();
        manager.annaffiatoioFondo = annaffiatoio.Find("fondo");
        manager.annaffiatoioMask = annaffiatoio.Find("annaffiatoioMask");
        Transform bicchiere = Container("bicchiere", root.transform, 6f, -2f);
        manager.bicchiereColliderOut = bicchiere.GetComponent<BoxCollider2D>();
        manager.bicchiereColliderIn = bicchiere.Find("bicchiereIn").GetComponent<BoxCollider2D>();
        manager.bicchiereFondo = bicchiere.Find("fondo");
        manager.bicchiereMask = bicchiere.Find("bicchiereMask");

        GameObject miscelatore = Make("miscelatore", root.transform, 0f, 10f);
        Draw(miscelatore, 3f, 3f);
        manager.miscelatoreCollider = Circle(miscelatore, 1.5f);

        manager.acquaObj = Make("acqua", root.transform, 0f, 6f);
        // The 1 by 25 box with a -12.5 offset hangs below acqua's origin. Its centre is at world y
        // 6 - 12.5 = -6.5, so it spans from y 6 down to -19.
        manager.acquaCollider = Box(manager.acquaObj, 1f, 25f);
        manager.acquaCollider.offset = new Vector2(0f, -12.5f);
        manager.acquaSprites = new Sprite[3];
        for (int i = 0; i < 3; i++)
        {
            // A pivot y of 1 puts each sprite's top edge at the origin, so the sprites hang down
            // over the same span as the box.
            manager.acquaSprites[i] = Blank("acqua" + (i + 1), 1f, 25f, 1f);
        }
        // The mask starts on the first acqua sprite, and the other two are only held in the array.
        manager.acquaMask = manager.acquaObj.AddComponent<SpriteMask>();
        manager.acquaMask.sprite = manager.acquaSprites[0];
        manager.fx = new AudioClip[] { Clip("miscelatore1"), Clip("miscelatore2") };
        return root;
    }

    /// <summary>
    /// Builds a 3 by 5 drawn and boxed container with three children: fondo at local y -1.5, a 2 by
    /// 4 box named after the container plus In, and a disabled mask named after it plus Mask.
    /// </summary>
    static Transform Container(string name, Transform parent, float x, float y)
    {
        GameObject container = Make(name, parent, x, y);
        Draw(container, 3f, 5f);
        Box(container, 3f, 5f);
        Make("fondo", container.transform, 0f, -1.5f);
        Box(Make(name + "In", container.transform, 0f, 0f), 2f, 4f);
        GameObject mask = Make(name + "Mask", container.transform, 0f, -2f);
        SpriteMask spriteMask = mask.AddComponent<SpriteMask>();
        // A pivot y of 0 anchors the mask at its bottom edge, local y -2, half a unit above the
        // container's bottom at -2.5. With a y scale of 0 it has no height, and raising that scale
        // extends it upward only.
        spriteMask.sprite = Blank(mask.name, 2f, 4f, 0f);
        spriteMask.enabled = false;
        mask.transform.localScale = new Vector3(1f, 0f, 1f);
        return container.transform;
    }

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject obj = new GameObject(name);
        // The parent is set before localPosition, so x and y count from the parent's origin. A
        // null parent makes a top-level object.
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y, 0f);
        // Assigning through the indexer overwrites, so a repeated name keeps only the newest
        // object.
        Host.named[name] = obj;
        return obj;
    }

    static GameObject Root(string name)
    {
        GameObject root = Make(name, null, 0f, 0f);
        // Starting roots inactive keeps Awake and OnEnable from reaching anything below them until
        // Build activates them.
        root.SetActive(false);
        return root;
    }

    static Transform Layer(string name)
    {
        GameObject layer = Make(name, null, 0f, 0f);
        // This renderer gets no sprite.
        layer.AddComponent<SpriteRenderer>();
        return layer.transform;
    }

    /// <summary>
    /// Creates the sprite at 100 pixels per unit, so it spans exactly width by height world units;
    /// 3 by 4 gives a 300 by 400 texture. pivotY is a fraction of the height (0 is the bottom, 0.5
    /// the centre, 1 the top), while the pivot x is always centred.
    /// </summary>
    static Sprite Blank(string name, float width, float height, float pivotY)
    {
        // Rounding rather than truncating keeps 10.8 at 1080 pixels even if the float product
        // falls a hair below.
        int pixelsWide = (int)Math.Round(width * 100f);
        int pixelsHigh = (int)Math.Round(height * 100f);
        Sprite sprite = Sprite.Create(new Texture2D(pixelsWide, pixelsHigh), new Rect(0f, 0f, pixelsWide, pixelsHigh), new Vector2(0.5f, pivotY), 100f);
        sprite.name = name;
        return sprite;
    }

    static Sprite[] Frames(string name, int count, float width, float height)
    {
        Sprite[] frames = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Frames are numbered from 1, such as ombra1 to ombra3, and all have a centred pivot.
            frames[i] = Blank(name + (i + 1), width, height, 0.5f);
        }
        return frames;
    }

    static SpriteRenderer Draw(GameObject obj, float width, float height)
    {
        SpriteRenderer renderer = obj.AddComponent<SpriteRenderer>();
        // The sprite takes the object's name, which Host.Describe prints to show what a renderer
        // holds.
        renderer.sprite = Blank(obj.name, width, height, 0.5f);
        return renderer;
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        // Only the name is set on the clip.
        clip.name = name;
        return clip;
    }

    static BoxCollider2D Box(GameObject obj, float width, float height)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        // Size is in the object's local units, centred on its origin unless an offset is set
        // later, as acqua's is.
        box.size = new Vector2(width, height);
        return box;
    }

    static CircleCollider2D Circle(GameObject obj, float radius)
    {
        CircleCollider2D circle = obj.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        return circle;
    }
}
