// Stand-in for Unity's textures, sprites and renderers. Nothing is drawn: a renderer only keeps
// what the code reads (its sprite, colour, sorting order and world bounds).
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        int textureWidth;
        int textureHeight;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            textureWidth = width;
            textureHeight = height;
        }

        public int width
        {
            get { return textureWidth; }
        }

        public int height
        {
            get { return textureHeight; }
        }

        public TextureFormat format
        {
            get { return TextureFormat.RGBA32; }
        }

        public Color[] GetPixels()
        {
            if (pixels == null)
            {
                pixels = new Color[textureWidth * textureHeight];
            }
            return (Color[])pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            pixels = (Color[])colors.Clone();
        }

        public bool Resize(int width, int height)
        {
            textureWidth = width;
            textureHeight = height;
            pixels = null;
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        internal Vector2 size;
        internal Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);
            sprite.pivot = pivot;
            return sprite;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;

        internal virtual Sprite shownSprite
        {
            get { return null; }
        }

        public Bounds bounds
        {
            get
            {
                Sprite sprite = shownSprite;
                Vector3 position = transform.position;
                if (sprite == null)
                {
                    return new Bounds(position, Vector3.zero);
                }
                Vector3 scale = transform.lossyScale;
                // Rotation is ignored here, unlike Unity, whose bounds enclose the turned sprite.
                Vector3 size = new Vector3(sprite.size.x * Mathf.Abs(scale.x), sprite.size.y * Mathf.Abs(scale.y), 0f);
                Vector3 center = new Vector3(position.x + (0.5f - sprite.pivot.x) * size.x, position.y + (0.5f - sprite.pivot.y) * size.y, position.z);
                return new Bounds(center, size);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);

        internal override Sprite shownSprite
        {
            get { return sprite; }
        }
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;

        internal override Sprite shownSprite
        {
            get { return sprite; }
        }
    }
}
