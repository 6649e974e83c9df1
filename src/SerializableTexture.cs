/*
 * Holds a texture's bytes, height, width and format name as plain fields; the empty constructor is
 * for deserializers.
 */
using UnityEngine;
using System;

[Serializable]
public class SerializableTexture 
{
    public byte[] texBytes;
    public int texHeight;
    public int texWidth;
    public string texFormat;

    public SerializableTexture()
    {
    }

    public SerializableTexture(Texture2D tex)
    {
        texHeight = tex.height;
        texWidth = tex.width;
        texFormat = tex.format.ToString();
    }
}
