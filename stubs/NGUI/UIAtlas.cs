// Stand-in for NGUI's UIAtlas: the names of the sprites it holds (from the atlas prefab) and its material.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();
    public Material spriteMaterial;

    public Texture texture
    {
        get { return spriteMaterial != null ? spriteMaterial.mainTexture : null; }
    }
}
