// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture): they keep what the game sets
// (color, depth, size, sprite, atlas, fill, text, texture); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    /// <summary>Bottom-left, top-left, top-right, bottom-right of the width x height rect centred on the object.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            float x = width * 0.5f, y = height * 0.5f;
            return new[] { transform.TransformPoint(new Vector3(-x, -y, 0)), transform.TransformPoint(new Vector3(-x, y, 0)),
                           transform.TransformPoint(new Vector3(x, y, 0)), transform.TransformPoint(new Vector3(x, -y, 0)) };
        }
    }

    /// <summary>Blank art has no pixel size, so the widget keeps its size.</summary>
    public void MakePixelPerfect() { }

    /// <summary>Nothing is drawn, so no panel is needed.</summary>
    public void CreatePanel() { }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;
}
