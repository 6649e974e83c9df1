// Stand-in for the community script TextureScale: resizes a texture in place, each new pixel
// bilinearly interpolated from the old ones.
using UnityEngine;

public class TextureScale
{
    public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
    {
        Color[] source = tex.GetPixels();
        int width = tex.width;
        int height = tex.height;
        Color[] result = new Color[newWidth * newHeight];
        for (int y = 0; y < newHeight; y++)
        {
            float v = newHeight > 1 ? (float)y * (height - 1) / (newHeight - 1) : 0f;
            int y0 = (int)v;
            int y1 = System.Math.Min(y0 + 1, height - 1);
            for (int x = 0; x < newWidth; x++)
            {
                float u = newWidth > 1 ? (float)x * (width - 1) / (newWidth - 1) : 0f;
                int x0 = (int)u;
                int x1 = System.Math.Min(x0 + 1, width - 1);
                Color top = Lerp(source[y0 * width + x0], source[y0 * width + x1], u - x0);
                Color bottom = Lerp(source[y1 * width + x0], source[y1 * width + x1], u - x0);
                result[y * newWidth + x] = Lerp(top, bottom, v - y0);
            }
        }
        tex.Resize(newWidth, newHeight);
        // The community TextureScale script calls Apply after SetPixels, but this stub stops at
        // SetPixels.
        tex.SetPixels(result);
    }

    static Color Lerp(Color a, Color b, float t)
    {
        return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }
}
