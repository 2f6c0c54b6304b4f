using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ixlavo.main;
using ixlavo.hotfix;

/// <summary>
/// The resource update of the update screen: compares the version file on the CDN with the one the
/// player has, downloads the files that the update list names when they differ, then goes on to the
/// server list.
/// </summary>
public class ResDownload
{
    private UpdateUILogic m_UpdateUI;

    public ResDownload(UpdateUILogic updateUI)
    {
        m_UpdateUI = updateUI;
    }

    /// <summary>
    /// The local version is the one last downloaded, else the one shipped in the package. On a
    /// failed download only a tip is shown and start-up stops there, as for the server list.
    /// </summary>
    public IEnumerator CheckResVersion()
    {
        SetTips(UpdateTips.GetTipByID(10));

        string strLocalVersion = null;
        if (File.Exists(PathConfig.Instance.LocalVersionFilePath))
        {
            strLocalVersion = File.ReadAllText(PathConfig.Instance.LocalVersionFilePath).Trim();
        }
        else
        {
            WWW wwwPackage = new WWW(PathConfig.Instance.GetAppDataURL(PathConfig.Instance.VersionFileName));
            yield return wwwPackage;
            if (string.IsNullOrEmpty(wwwPackage.error))
            {
                strLocalVersion = wwwPackage.text.Trim();
            }
        }

        WWW wwwVersion = null;
        yield return StartCoroutineManager.inst.StartCoroutine(DownloadHelper.GetCDNWWW(PathConfig.Instance.VersionFileName, (WWW value) =>
        {
            wwwVersion = value;
        }));
        if (!string.IsNullOrEmpty(wwwVersion.error))
        {
            SetTips(UpdateTips.GetTipByID(11));
            yield break;
        }
        string strRemoteVersion = wwwVersion.text.Trim();

        if (strRemoteVersion != strLocalVersion)
        {
            bool bSucc = false;
            yield return StartCoroutineManager.inst.StartCoroutine(DownloadUpdate((bool value) =>
            {
                bSucc = value;
            }));
            if (!bSucc)
            {
                SetTips(UpdateTips.GetTipByID(13));
                yield break;
            }
            // Written last, so an update cut short is downloaded again on the next start.
            Directory.CreateDirectory(Path.GetDirectoryName(PathConfig.Instance.LocalVersionFilePath));
            File.WriteAllText(PathConfig.Instance.LocalVersionFilePath, strRemoteVersion);
        }

        HotFixStart1.instance.BeginRequestServerLst();
    }

    /// <summary>
    /// The update list holds one resource path a line, relative to the resource folder. Each file
    /// goes to the download cache first and is moved to the resource folder once it is whole.
    /// </summary>
    private IEnumerator DownloadUpdate(System.Action<bool> onDone)
    {
        SetTips(UpdateTips.GetTipByID(12));
        SetProgress(0f);

        WWW wwwList = null;
        yield return StartCoroutineManager.inst.StartCoroutine(DownloadHelper.GetCDNWWW(PathConfig.Instance.UpdateInfoFileName, (WWW value) =>
        {
            wwwList = value;
        }));
        if (!string.IsNullOrEmpty(wwwList.error))
        {
            onDone(false);
            yield break;
        }

        List<string> lstFiles = new List<string>();
        foreach (string strLine in wwwList.text.Split('\n'))
        {
            string strFile = strLine.Trim();
            if (strFile.Length > 0 && !strFile.StartsWith("#"))
            {
                lstFiles.Add(strFile.TrimStart('/'));
            }
        }

        for (int i = 0; i < lstFiles.Count; i++)
        {
            WWW wwwFile = null;
            yield return StartCoroutineManager.inst.StartCoroutine(DownloadHelper.GetCDNWWW(PathConfig.Instance.ResFolderPath + "/" + lstFiles[i], (WWW value) =>
            {
                wwwFile = value;
            }));
            if (!string.IsNullOrEmpty(wwwFile.error))
            {
                onDone(false);
                yield break;
            }
            string strCachePath = PathConfig.Instance.DownLoadCachePath + "/" + lstFiles[i];
            string strResPath = PathConfig.Instance.PersistenPath + "/" + lstFiles[i];
            Directory.CreateDirectory(Path.GetDirectoryName(strCachePath));
            File.WriteAllBytes(strCachePath, wwwFile.bytes);
            Directory.CreateDirectory(Path.GetDirectoryName(strResPath));
            if (File.Exists(strResPath))
            {
                File.Delete(strResPath);
            }
            File.Move(strCachePath, strResPath);
            SetProgress((i + 1) / (float)lstFiles.Count);
        }

        File.WriteAllText(PathConfig.Instance.LocalUpdateInfoFilePath, wwwList.text);
        SetProgress(1f);
        onDone(true);
    }

    private void SetTips(string strTips)
    {
        m_UpdateUI.m_LblTips.text = strTips;
    }

    private void SetProgress(float fProgress)
    {
        m_UpdateUI.m_LblProgress.text = (int)(fProgress * 100) + "%";
    }
}
