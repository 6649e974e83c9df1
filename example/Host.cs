/*
 * Turns each line of text into pointer input and engine frames for the loaded game, then answers
 * with a status line. Load hands a scene builder to SceneManager and runs one frame so the pending
 * load takes place. Run parses a command, and Target resolves the next word either as two
 * coordinates or as a name in the named dictionary that GameScene.Make fills. Every pointer action
 * goes through Point, Press and Release, which set Input fields and advance one frame each, so
 * each command moves game time by a frame count that follows from its words.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;

/// <summary>
/// Does what Unity does for the game: loads the scene, runs the frames and passes the pointer,
/// one typed command at a time.
/// </summary>
public static class Host
{
    public static Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    public static void Load()
    {
        Load(GameScene.Build);
    }

    public static void Load(Action buildScene)
    {
        // Clearing the list first makes index 0 in LoadScene refer to buildScene. Engine.Frame
        // then performs the load, because its first step is SceneManager.LoadPending.
        SceneManager.sceneBuilders.Clear();
        SceneManager.sceneBuilders.Add(buildScene);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static string Run(string line)
    {
        try
        {
            return Command(line);
        }
        catch (Exception e) when (e is FormatException || e is KeyNotFoundException)
        {
            return e.Message;
        }
    }

    static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line reports status without running a frame.
        if (words.Length == 0)
        {
            return Status();
        }
        // next indexes the first word after the command. Target moves it past the one or two words
        // it consumes, so later Number calls read what follows.
        int next = 1;
        switch (words[0])
        {
            case "tap":
                Press(Target(words, ref next));
                Release();
                break;
            case "hold":
                Vector3 at = Target(words, ref next);
                // "hold casa1 2" reads 2 at index 2, while "hold 1 -3 2" reads it at index 3.
                // Either form runs 1 press frame, then round(2 × targetFrameRate) frames, then 1
                // release frame.
                float seconds = Number(words, next);
                Press(at);
                Frames(seconds);
                Release();
                break;
            case "drag":
                Vector3 from = Target(words, ref next);
                Vector3 to = new Vector3(Number(words, next), Number(words, next + 1), 0f);
                Press(from);
                int steps = 25;
                // Step i moves the pointer i/25 of the way, so the last step lands exactly on the
                // end point. Dragging from (0, 0) to (5, 0) moves 0.2 units per frame and takes 27
                // frames with press and release.
                for (int i = 1; i <= steps; i++)
                {
                    Point(Vector3.Lerp(from, to, (float)i / steps));
                    Engine.Frame();
                }
                Release();
                break;
            case "wait":
                Frames(Number(words, 1));
                break;
            case "photo":
                // The cast truncates both numbers, so 2.9 becomes 2.
                NPBinding.MediaLibrary.TakePhoto((int)Number(words, 1), (int)Number(words, 2));
                Engine.Frame();
                break;
            case "cancel":
                NPBinding.MediaLibrary.Cancel();
                Engine.Frame();
                break;
            case "show":
                // show runs no frame, and an unknown name here gives a message line rather than an
                // exception.
                return Show(words[1]) + Environment.NewLine + Status();
            default:
                return "unknown command: " + line;
        }
        return Status();
    }

    public static string Status()
    {
        string scene = "none";
        if (GameManager.control != null)
        {
            // The last active root in list order wins, so if several are active, the highest index
            // is named.
            foreach (GameObject root in GameManager.control.scenes)
            {
                if (root.activeSelf)
                {
                    scene = root.name;
                }
            }
        }
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} scene={1}", Time.time, scene);
    }

    static float Number(string[] words, int index)
    {
        float value;
        // A missing word and an unreadable one raise the same FormatException, which Run returns
        // as text.
        if (index >= words.Length || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            throw new FormatException("cannot read a number in: " + string.Join(" ", words));
        }
        return value;
    }

    static Vector3 Target(string[] words, ref int next)
    {
        // A number or a missing word means coordinates. With no word left, Number throws, so a
        // bare "tap" answers "cannot read a number".
        if (next >= words.Length || float.TryParse(words[next], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
        {
            next += 2;
            return new Vector3(Number(words, next - 2), Number(words, next - 1), 0f);
        }
        next++;
        GameObject obj;
        if (!named.TryGetValue(words[next - 1], out obj))
        {
            throw new KeyNotFoundException("no object named " + words[next - 1]);
        }
        // This is the object's origin, not its collider centre; for acqua it is y 6, the top end
        // of its downward-offset box.
        return obj.transform.position;
    }

    static void Point(Vector3 world)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(world.x, world.y, 0f));
    }

    static void Press(Vector3 world)
    {
        Point(world);
        Input.mouseButtonHeld = true;
        // The frame runs after the flag is set, so the game sees the press on that frame.
        Engine.Frame();
    }

    static void Release()
    {
        Input.mouseButtonHeld = false;
        Engine.Frame();
    }

    static void Frames(float seconds)
    {
        // The count is rounded: at a targetFrameRate of 30, 0.5 seconds runs 15 frames, and zero
        // or negative seconds run none.
        int count = (int)Math.Round(seconds * Application.targetFrameRate);
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static string Show(string name)
    {
        GameObject obj;
        if (!named.TryGetValue(name, out obj))
        {
            return "no object named " + name;
        }
        Transform trans = obj.transform;
        // Position is in world space, while scale and rotation are local.
        string text = string.Format(CultureInfo.InvariantCulture, "{0}: active={1} position=({2:0.00}, {3:0.00}) scale=({4:0.00}, {5:0.00}) rotation={6:0.0}",
            name, obj.activeInHierarchy, trans.position.x, trans.position.y, trans.localScale.x, trans.localScale.y, trans.localEulerAngles.z);
        Collider2D collider = obj.GetComponent<Collider2D>();
        if (collider != null)
        {
            text += " collider=" + collider.enabled;
        }
        SpriteMask mask = obj.GetComponent<SpriteMask>();
        if (mask != null)
        {
            text += " mask=" + mask.enabled + " sprite=" + Describe(mask.sprite);
        }
        SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            text += " sprite=" + Describe(renderer.sprite) + string.Format(CultureInfo.InvariantCulture, " alpha={0:0.00}", renderer.color.a);
        }
        return text;
    }

    static string Describe(Sprite sprite)
    {
        if (sprite == null)
        {
            return "none";
        }
        // Blank always names its sprites, so a sprite with a null name came from elsewhere and is
        // shown by its texture size.
        return sprite.name ?? "photo(" + sprite.texture.width + "x" + sprite.texture.height + ")";
    }
}
