// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): they keep the values set on them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    // 0 to 1 on each axis (left/bottom 0, centre 0.5, right/top 1); NGUI derives it from the pivot.
    public Vector2 pivotOffset { get; set; } = new Vector2(0.5f, 0.5f);
    public virtual Texture mainTexture { get => null; set { } }

    public void SetDimensions(int w, int h) { width = w; height = h; }
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    string mText = "";
    public string text { get => mText; set => mText = value ?? ""; }
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
    Texture mTexture;
    public override Texture mainTexture { get => mTexture; set => mTexture = value; }
}
