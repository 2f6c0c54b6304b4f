// Replaces NGUI's UIBasicSprite, UISprite and UISpriteData (written from their callers in src/):
// a widget showing one named sprite of an atlas, with its draw type, flip and fill amount. The
// atlas holds no art here, so it knows no sprite sizes.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Filled = 3,
    }

    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
    }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1f;

    public Flip flip = Flip.Nothing;

    public Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

// One sprite of an atlas: its name and size in pixels.
[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int width;
    public int height;
}

public class UISprite : UIBasicSprite
{
    private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }

    // The atlas entry of the current sprite, or null when the atlas does not hold it.
    public UISpriteData GetAtlasSprite()
    {
        if (mAtlas == null || string.IsNullOrEmpty(mSpriteName))
        {
            return null;
        }
        return mAtlas.GetSprite(mSpriteName);
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = GetAtlasSprite();
        if (sp != null && (mType == Type.Simple || mType == Type.Filled))
        {
            mWidth = Mathf.Max(sp.width, minWidth);
            mHeight = Mathf.Max(sp.height, minHeight);
        }
    }
}
