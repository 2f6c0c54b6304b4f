// Stands in for the photo SDK bridge (screen snapshot, saving to the photo album). This stand-in
// answers as a device does, through the game's object SDKCallBack: asked for a snapshot, it tells
// the game on the next frame to hide its photo UI (an operation other than the fixed camera's),
// captures on the frame after a blank picture of the screen's size (nothing is rendered), hands
// its raw pixels, PNG bytes and texture to the callback, and then tells the game the fixed
// camera's operation (the flash and the result). The album writes the PNG it is given into the
// player's folder (PersistentData/Album).
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

public class TakePhotoEventListener
{
    public delegate void TakePhotoFinishDelegate(byte[] rawBytes, byte[] pngBytes, Texture2D texture);
}

public class TakePhotoConnector
{
    private static readonly TakePhotoConnector s_Instance = new TakePhotoConnector();

    // FreeCameraType: 0 the fixed camera (the flash and the result), any other the capture's start
    private const string HidePhotoUI = "1";
    private const string FixedCamera = "0";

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
        PlayerLoop.AtFrameStart(() =>
        {
            Messages.Send(GameObject.Find("SDKCallBack"), "OnFreeCameraOpera", HidePhotoUI, true);
            PlayerLoop.AtFrameStart(() =>
            {
                int width = Screen.width;
                int height = Screen.height;
                byte[] raw = new byte[width * height * 3];
                onFinish(raw, EncodePng(raw, width, height), new Texture2D(width, height));
                Messages.Send(GameObject.Find("SDKCallBack"), "OnFreeCameraOpera", FixedCamera, true);
                return true;
            });
            return true;
        });
    }

    public void SaveToAlbum(byte[] pngBytes)
    {
        if (pngBytes == null)
        {
            return;
        }
        string folder = Application.persistentDataPath + "/Album";
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(folder + "/Photo_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png", pngBytes);
    }

    // an 8-bit RGB PNG of the rows of raw, each row led by filter byte 0
    private static byte[] EncodePng(byte[] raw, int width, int height)
    {
        MemoryStream rows = new MemoryStream();
        using (ZLibStream z = new ZLibStream(rows, CompressionLevel.Optimal, true))
        {
            for (int y = 0; y < height; y++)
            {
                z.WriteByte(0);
                z.Write(raw, y * width * 3, width * 3);
            }
        }
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
        byte[] header = new byte[13];
        WriteInt(header, 0, width);
        WriteInt(header, 4, height);
        header[8] = 8;
        header[9] = 2;
        WriteChunk(png, "IHDR", header);
        WriteChunk(png, "IDAT", rows.ToArray());
        WriteChunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    private static void WriteChunk(Stream s, string type, byte[] data)
    {
        byte[] chunk = new byte[data.Length + 12];
        WriteInt(chunk, 0, data.Length);
        for (int i = 0; i < 4; i++)
        {
            chunk[4 + i] = (byte)type[i];
        }
        Array.Copy(data, 0, chunk, 8, data.Length);
        uint crc = 0xFFFFFFFF;
        for (int i = 4; i < data.Length + 8; i++)
        {
            crc ^= chunk[i];
            for (int k = 0; k < 8; k++)
            {
                crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
        }
        WriteInt(chunk, data.Length + 8, (int)~crc);
        s.Write(chunk, 0, chunk.Length);
    }

    private static void WriteInt(byte[] b, int at, int v)
    {
        b[at] = (byte)(v >> 24);
        b[at + 1] = (byte)(v >> 16);
        b[at + 2] = (byte)(v >> 8);
        b[at + 3] = (byte)v;
    }
}
