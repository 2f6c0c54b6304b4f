// Stands in for the photo SDK bridge (screen snapshot, saving to the photo album). This stand-in
// answers as a device without that SDK: no snapshot is taken, so none is reported, and nothing is
// saved.
using UnityEngine;

public class TakePhotoEventListener
{
    public delegate void TakePhotoFinishDelegate(byte[] rawBytes, byte[] pngBytes, Texture2D texture);
}

public class TakePhotoConnector
{
    private static readonly TakePhotoConnector s_Instance = new TakePhotoConnector();

    public static TakePhotoConnector Instance
    {
        get { return s_Instance; }
    }

    /// <summary>
    /// Whether the device tells the player once a photo is saved.
    /// </summary>
    public static bool IsShouldNotify = false;

    public void SnapShot(TakePhotoEventListener.TakePhotoFinishDelegate onFinish)
    {
    }

    public void SaveToAlbum(byte[] pngBytes)
    {
    }
}
