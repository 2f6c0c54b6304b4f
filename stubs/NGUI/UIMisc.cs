// Replaces the smaller NGUI components (written from their callers in src/): UIAnchor, UIAtlas,
// UIFont, UISpriteAnimation, UIPlaySound, UIPlayTween, UIViewport, UIDragDropItem and NGUIDebug.
using System;
using System.Collections.Generic;
using UnityEngine;

// Keeps its object at a side of the screen (the UI root's view), moved by pixelOffset.
public class UIAnchor : MonoBehaviour
{
    private enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    [SerializeField] private Side side = Side.Center;
    [SerializeField] private Vector2 pixelOffset = Vector2.zero;

    private void Update()
    {
        UIRoot root = UIRoot.list.Count > 0 ? UIRoot.list[0] : null;
        if (root == null || transform.parent == null)
        {
            return;
        }
        float h = root.activeHeight;
        float w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
        float x = 0f;
        float y = 0f;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft)
        {
            x = -w * 0.5f;
        }
        else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight)
        {
            x = w * 0.5f;
        }
        if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight)
        {
            y = -h * 0.5f;
        }
        else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight)
        {
            y = h * 0.5f;
        }
        Vector3 world = root.transform.TransformPoint(new Vector3(x + pixelOffset.x, y + pixelOffset.y, 0f));
        Vector3 local = transform.parent.InverseTransformPoint(world);
        local.z = transform.localPosition.z;
        transform.localPosition = local;
    }
}

// A set of named sprites (the art itself is not loaded).
public class UIAtlas : MonoBehaviour
{
    [SerializeField] private List<UISpriteData> mSprites = new List<UISpriteData>();

    internal UISpriteData GetSprite(string name)
    {
        for (int i = 0; i < mSprites.Count; ++i)
        {
            if (mSprites[i] != null && mSprites[i].name == name)
            {
                return mSprites[i];
            }
        }
        return null;
    }

    internal List<string> GetSpriteNames(string prefix)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < mSprites.Count; ++i)
        {
            if (mSprites[i] != null && mSprites[i].name.StartsWith(prefix, StringComparison.Ordinal))
            {
                names.Add(mSprites[i].name);
            }
        }
        names.Sort(StringComparer.Ordinal);
        return names;
    }
}

// A bitmap font (the art itself is not loaded).
public class UIFont : MonoBehaviour
{
}

// Shows the atlas sprites whose names start with namePrefix one after another, framesPerSecond
// a second, on the sprite of its object.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public string namePrefix = "";
    [SerializeField] private bool loop = true;

    private List<string> mFrames = new List<string>();
    private string mFramesFor;
    private int mIndex;
    private float mDelta;

    public void ResetToBeginning()
    {
        mIndex = 0;
        mDelta = 0f;
        LoadFrames();
        UISprite sprite = NGUITools.Find<UISprite>(gameObject);
        if (sprite != null && mFrames.Count > 0)
        {
            sprite.spriteName = mFrames[0];
        }
    }

    private void LoadFrames()
    {
        UISprite sprite = NGUITools.Find<UISprite>(gameObject);
        mFrames = sprite != null && sprite.atlas != null ? sprite.atlas.GetSpriteNames(namePrefix) : new List<string>();
        mFramesFor = namePrefix;
    }

    private void Update()
    {
        if (mFramesFor != namePrefix)
        {
            LoadFrames();
        }
        if (mFrames.Count < 2 || framesPerSecond <= 0)
        {
            return;
        }
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        if (mDelta < rate)
        {
            return;
        }
        mDelta = 0f;
        if (++mIndex >= mFrames.Count)
        {
            if (!loop)
            {
                enabled = false;
                return;
            }
            mIndex = 0;
        }
        UISprite sprite = NGUITools.Find<UISprite>(gameObject);
        if (sprite != null)
        {
            sprite.spriteName = mFrames[mIndex];
        }
    }
}

// Plays a sound on a click (there is no sound output here).
public class UIPlaySound : MonoBehaviour
{
}

// Plays the tweens of its object's group (tweenGroup) forward or back.
public class UIPlayTween : MonoBehaviour
{
    [SerializeField] private int tweenGroup;

    public void Play(bool forward)
    {
        UITweener[] tweens = gameObject.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; ++i)
        {
            if (tweens[i].tweenGroup == tweenGroup)
            {
                tweens[i].Play(forward);
            }
        }
    }
}

// Names the screen area (between topLeft and bottomRight, as sourceCamera sees them) that the
// camera on its object draws into; nothing is drawn here, so the area is only kept.
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
}

// Base of an item that can be dragged and dropped (the engine's input does not drag).
public class UIDragDropItem : MonoBehaviour
{
}

// Writes NGUI's debug lines to the log.
public static class NGUIDebug
{
    public static void Log(params object[] objs)
    {
        Debug.Log(string.Join(", ", objs));
    }

    // The lines go to the log, which is not cleared.
    public static void Clear()
    {
    }
}
