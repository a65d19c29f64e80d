/*
 * Stores one content entry: name, page, chapter, prefab, textures, lite flag and server ID.
 */
using UnityEngine;

public class AssetUploader : ScriptableObject
{
    public string Name;
    public string PageNum;

    public QuariLix.Panels Chapter;
    public Object Prefab;
    public Texture2D LowRes;
    public Texture2D Thumb;
    public bool  IsLite;
    public int      ServerID;
}
