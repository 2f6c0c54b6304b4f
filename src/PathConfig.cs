/*
 * Builds file paths for version info and resource updates by joining fixed names, each starting
 * with a slash, onto Unity's persistent data, temporary cache and streaming assets folders,
 * reached through one shared instance.
 */
using UnityEngine;

public class PathConfig	{
	private const string m_VersionFileName = "/VersionInfo.txt";
	public const string m_UpdateInfoFileName = "/UpdateInfo.txt";
	private const string m_ResourceFolderName = "/Res";
	private const string m_ABDepFile = "/dep.all";
	/// <summary>
	/// Created once when the class loads; the class holds no instance state beyond these constants.
	/// </summary>
	private static readonly PathConfig m_sInstance = new PathConfig();
	public static PathConfig Instance
	{
		get
		{
			return m_sInstance;
		}
	}

	public string ABDepFile
	{
		get { return m_ABDepFile; }
	}

	public string VersionFileName
	{
		get{ return m_VersionFileName; }
	}

	public string LocalVersionFilePath
	{
		get{ return Application.persistentDataPath + VersionFileName; }
	}

	public string UpdateInfoFileName
	{
		get{ return m_UpdateInfoFileName; }
	}

	public string LocalUpdateInfoFilePath
	{
		get{ return Application.persistentDataPath + UpdateInfoFileName; }
	}

	public string ResFolderPath
	{
		get{ return m_ResourceFolderName; }
	}

	public string PersistenPath
	{
		get{ return Application.persistentDataPath + m_ResourceFolderName; }
	}

	public string DownLoadCachePath
	{
		// Uses the same Res suffix as PersistenPath, but under the temporary cache folder.
		get{ return Application.temporaryCachePath + m_ResourceFolderName; }
	}

	public string GetAppDataURL(string relatedPath)
	{
        return string.Format("file:///{0}",Application.streamingAssetsPath + relatedPath);
	}
}
