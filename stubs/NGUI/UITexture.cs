// Replaces NGUI's UITexture (written from its callers in src/): a widget showing one texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;
    [SerializeField] private Material mMaterial;

    public override Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public override Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    // Takes the size of the texture.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null && (mType == Type.Simple || mType == Type.Filled))
        {
            mWidth = Mathf.Max(mTexture.width, minWidth);
            mHeight = Mathf.Max(mTexture.height, minHeight);
        }
    }
}
