/*
 * Static helpers for a Unity game client. They cover string splitting and width counting, colour
 * tags and hex colours, time text and large-number text in Chinese units, file and folder reads
 * and writes, packing decimal digit fields into ints, scene-id checks, and lookups from currency
 * or quality ids to names and icons. Most methods stand alone. The only static field is the epoch
 * base for time conversion; everything else reads the GameManager, ObjManager and data-table
 * singletons. For equip-star effects, AnalyzeEquipStarEffect chooses table rows, and
 * OnEquipStarCountChange or ProcessEquipStarEffect passes them to AddEquipStarEffect, which queues
 * an asynchronous prefab load. The load's callback, OnLoadEquipStarEffect, parents the instance
 * and sets shader parameters, while the activity-avatar methods look up table rows and play
 * effects through the model's effect logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using Games.GlobeDefine;
public class HotUtils
    {
        /// <summary>
        /// Splits str on the separator regix into exactly nTypeList.Length slots, with one type
        /// name per expected field. An empty field becomes "--", unless its type name is "string"
        /// (case-insensitive), in which case it becomes an empty string. Slots past the last field
        /// found stay null. Example: "a,,b" with "," and types {"int","int","string"} gives
        /// {"a","--","b"}. Null or empty input returns null rather than an array.
        /// </summary>
        public static string[] MySplit(string str, string[] nTypeList, string regix)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }

            string[] splitStrList = new string[nTypeList.Length];

            int nIndex = 0;
            int nOff = 0;

            // The bound is <= so that a separator at the very end still produces one more, empty
            // field. For "a," with types {"int","int"}, the second pass starts at index 2, finds
            // no separator, takes the empty tail and stores "--". Each pass resumes one character
            // after the separator just found.
            for (int i = 0; i <= str.Length; i = nOff + 1)
            {
                nOff = str.IndexOf(regix, i);

                // No separator is left, so the rest of the string is the last field and the loop
                // ends here.
                if (nOff < 0)
                {
                    string nStr = str.Substring(i);
                    if (string.IsNullOrEmpty(nStr) && !nTypeList[nIndex].ToLower().Equals("string"))
                    {
                        splitStrList[nIndex++] = "--";
                        break;
                    }

                    splitStrList[nIndex++] = nStr;
                    break;
                }

                // A separator at the current start means the field between two separators is
                // empty.
                if (i == nOff)
                {
                    if (!nTypeList[nIndex].ToLower().Equals("string"))
                    {
                        splitStrList[nIndex++] = "--";
                    }
                    else
                    {
                        splitStrList[nIndex++] = string.Empty;
                    }

                }
                else
                {
                    splitStrList[nIndex++] = str.Substring(i, nOff - i);
                }
            }

            return splitStrList;
        }

        /// <summary>
        /// Clones resObject, puts the clone under parentObject, and resets its local position to
        /// zero and its local scale to one, so it sits at the parent's origin at unit size whatever
        /// the prefab's saved values. Local rotation is not reset. Returns null without cloning
        /// when either object is null. The optional name replaces the clone's default name.
        /// </summary>
        public static GameObject BindObjToParent(GameObject resObject, GameObject parentObject, string name=null)
	{
		if(null == resObject
		   || null == parentObject
	   		)
		{
            return null;
		}

		GameObject cloneObject = UnityEngine.Object.Instantiate(resObject) as GameObject;
		
		// Assigning transform.parent keeps the world pose, which is why local position and scale
		// are forced on the next lines.
		cloneObject.transform.parent = parentObject.transform;
		cloneObject.transform.localPosition = Vector3.zero;
		cloneObject.transform.localScale = Vector3.one;
        if (name != null)
        {
            cloneObject.name = name;
        }
		
	    return cloneObject;
	}

        /// <summary>
        /// Parses a six-digit hex colour, given either bare as "RRGGBB" or wrapped as "[RRGGBB]"
        /// like the name-colour helpers below return. Each pair is read in base 16 and divided by
        /// 255. "[FF7800]" gives R 255, G 120, B 0, which is (1, 0.47, 0), with alpha 1 from the
        /// three-argument Color constructor. A string of any other length yields black, and non-hex
        /// digits make Convert.ToInt32 throw a FormatException.
        /// </summary>
        public static Color GetColorByString(string strColor)
        {
            	int nR = 0;
		int nG = 0;
		int nB = 0;
		
		// Only an eight-character string with "[" first and "]" last is unwrapped. "[FF7800" stays
		// at seven characters and so falls through to black.
		if(8 == strColor.Length && 0 == strColor.IndexOf("[") && 7 == strColor.IndexOf("]"))
		{
			strColor = strColor.Substring(1, 6);
		}
		
		if (6 == strColor.Length)
		{
			string tempChar1 = strColor[0].ToString() + strColor[1].ToString();
			string tempChar2 = strColor[2].ToString() + strColor[3].ToString();
			string tempChar3 = strColor[4].ToString() + strColor[5].ToString();

			nR = System.Convert.ToInt32(tempChar1, 16);
            nG = System.Convert.ToInt32(tempChar2, 16);
            nB = System.Convert.ToInt32(tempChar3, 16);
		}
		
		return new Color((float)nR / 255.0f, (float)nG / 255.0f, (float)nB / 255.0f);
        }

        /// <summary>
        /// Maps item quality 1 to 5 to a bracketed colour tag in the form GetColorByString accepts.
        /// Any other quality keeps the white default.
        /// </summary>
        public static string GetItemNameColor(int nQuality)
	{
		string nColor  = "[FFFFFF]";	// 白色
		
		switch(nQuality)
		{
		case 1:	// 白色
			nColor = "[FFFFFF]";
			break;
		case 2:	// 蓝色
			nColor = "[399FF6]";
			break;
		case 3:	// 紫色
			nColor = "[C042DC]";
			break;
		case 4:	// 橙色
			nColor = "[FF7800]";
			break;
		case 5:	// 红色
			nColor = "[FF0A0A]";
			break;
		}
		
		return nColor;
	}

        /// <summary>
        /// Works like GetItemNameColor, but its scale starts at 0 and it uses a separate palette,
        /// so the same quality number gives different tags in the two methods. Values outside 0 to
        /// 4 return white.
        /// </summary>
        public static string GetFellowNameColor(int nQuality)
	{
		string nColor  = "[FFFFFF]";	// 白色
		
		switch(nQuality)
		{
		case 0:	// 白色品质
			nColor = "[FFFFFF]";
			break;
		case 1:	// 绿色品质
			nColor = "[33CC66]";
			break;
		case 2:	// 蓝色品质
			nColor = "[33CCFF]";
			break;
		case 3:	// 紫色品质
			nColor = "[CC66FF]";
			break;
		case 4:	// 橙色品质
			nColor = "[FF9933]";
			break;
		}
		
		return nColor;
	}
        /// <summary>
        /// True only when "[em=" occurs and some "]" follows its first occurrence. "x ] [em=3" is
        /// false because its only "]" comes before the tag.
        /// </summary>
        public static bool IsContainEmotion(string text)
    {
        return text.Contains("[em=") && text.Substring(text.IndexOf("[em=")).Contains("]");
    }

    /// <summary>
    /// Checks only that both tags occur somewhere. Their order is not checked, so "&lt;/a&gt;
    /// &lt;a&gt;" also returns true.
    /// </summary>
    public static bool IsContainChatLink(string text)
    {
        return text.Contains("<a>") && text.Contains("</a>");
    }


    /// <summary>
    /// Counts display width: each UTF-16 unit below 128 counts 1 and every other unit counts 2, so
    /// "ab中" gives 4. A character outside the basic plane is two units and therefore counts 4.
    /// </summary>
    public static int GetStrCharNum(string text)
    {
        int num = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] < 128)
            {
                num++;
            }
            else
            {
                num += 2;
            }
        }

        return num;
    }

    /// <summary>
    /// Converts GetStrCharNum's width into wide-character units, rounding up. "ab中" is 4 / 2 = 2,
    /// and "a" is 0.5 rounded up to 1.
    /// </summary>
    public static int GetStrTextNum(string text)
    {
        return Mathf.CeilToInt(HotUtils.GetStrCharNum(text) / 2.0f);
    }

    /// <summary>
    /// Cuts text to at most num wide units, which is a width of 2 * num counted as GetStrCharNum
    /// counts. "ab中文" with num 2 reaches width 4 exactly at "中" and returns "ab中". "a中文" with num 1
    /// overshoots to 3 at "中" and cuts before it, giving "a". Text already within the limit comes
    /// back unchanged, and a num of 0 or less returns an empty string.
    /// </summary>
    public static string GetStrTextWithNum(string text, int num)
    {
        int len = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] < 128)
            {
                len++;
            }
            else
            {
                len += 2;
            }

            // Hitting the limit exactly keeps the current character, so both branches cut at i +
            // 1.
            if (len == 2 * num)
            {
                if (text[i] < 128)
                {
                    text = text.Substring(0, i + 1);
                }
                else
                {
                    text = text.Substring(0, i + 1);
                }
                break;
            }
            else if (len > 2 * num)
            {
                // Overshooting means a wide character crosses the limit, so that character is
                // dropped. The loop has no break here, but the shortened text has length i, so the
                // next check i < text.Length fails and the loop ends.
                text = text.Substring(0, i);
            }
        }

        return text;
    }
        /// <summary>
        /// Orders raycast hits by distance, so an ascending sort puts the nearest hit first. The
        /// distance difference is scaled by 1000 and truncated to int. Hits at 1.5 and 2.0 give
        /// -500, while hits less than 0.001 apart compare as equal.
        /// </summary>
        public class RaycastHitCompare : IComparer<RaycastHit>
		{
			/// <param name="left">投射距离短</param>
			/// <param name="right">投射距离长</param>
			/// <returns>离角色近的拣选碰撞体</returns>
			public int Compare(RaycastHit left, RaycastHit right)
			{
				return (int)((left.distance - right.distance) * 1000.0f);
			}
		}
        /// <summary>
        /// Writes a second count to the label as hh:mm:ss, and shows zero or negative values as all
        /// zeros. Hours are not wrapped at 24, so 90000 seconds shows "25:00:00", and from 100
        /// hours on the hour field grows past two digits. A null label is ignored.
        /// </summary>
        public static void SetTimeDiffToLabel(UILabel label, int timeDiff)
        {
            if (null == label)
            {
                return;
            }
            // 时间小于0，则显示00:00:00
            if (timeDiff <= 0)
            {
                label.text = "00:00:00";
            }
            // 时间大于0
            else
            {
                // D2 pads each field to two digits. For 3725 seconds the fields are 1, 2 and 5,
                // shown as "01:02:05".
                label.text = string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}",
                    timeDiff / 3600,
                    (timeDiff % 3600) / 60,
                    timeDiff % 60);
            }
        }

        /// <summary>
        /// Returns the same hh:mm:ss text that SetTimeDiffToLabel writes, for callers that need the
        /// string rather than a label.
        /// </summary>
        public static string GetTimeDiffFormatString(int timeDiff)
        {
            string retStr = "00:00:00";
            // 时间小于0，则显示00:00:00
            if (timeDiff <= 0)
            {
                
            }
            // 时间大于0
            else
            {
                retStr = string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}",
                     timeDiff / 3600,
                     (timeDiff % 3600) / 60,
                     timeDiff % 60);
            }

            return retStr;
        }

        /// <summary>
        /// A 64-bit overload with the same output. Hours are still not wrapped, so large values
        /// simply lengthen the hour field.
        /// </summary>
        public static string GetTimeDiffFormatString(long timeDiff)
        {
            string retStr = "00:00:00";
            // 时间小于0，则显示00:00:00
            if (timeDiff <= 0)
            {

            }
            // 时间大于0
            else
            {
                retStr = string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}",
                     timeDiff / 3600,
                     (timeDiff % 3600) / 60,
                     timeDiff % 60);
            }

            return retStr;
        }
        /// <summary>
        /// Destroys every child of grid at once instead of at the end of the frame. A null grid
        /// does nothing.
        /// </summary>
        public static void CleanGrid(GameObject grid)
        {
            if (null == grid)
            {
                return;
            }
            
            // Counting down keeps the indices valid while DestroyImmediate removes the children
            // from the list one at a time.
            for (int i = grid.transform.childCount - 1; i >= 0; --i)
            {
                UnityEngine.Object.DestroyImmediate(grid.transform.GetChild(i).gameObject);
            }

            grid.transform.DetachChildren();
        }
        /// <summary>
        /// Converts a server heading in radians into a Unity yaw rotation, where the yaw in degrees
        /// is 90 minus the heading. Heading 0 faces yaw 90 and heading π/2 faces yaw 0, so the
        /// heading turns the opposite way to Unity's yaw.
        /// </summary>
        public static Quaternion DirServerToClient(float rad)
        {
            return Quaternion.Euler(0, 90 - rad * 180 / Mathf.PI, 0);
        }

        /// <summary>
        /// The inverse of DirServerToClient: returns π/2 minus the yaw in radians. The result is
        /// not wrapped, so yaw 270 gives -π, which NormaliseDirection maps to π.
        /// </summary>
        public static float DirClientToServer(Quaternion rotate)
        {
            return 90 * Mathf.Deg2Rad - rotate.eulerAngles.y * Mathf.Deg2Rad;
        }

        /// <summary>
        /// Wraps an angle in radians into the range 0 to 2π by adding or subtracting whole turns. 7
        /// becomes 7 − 2π ≈ 0.717, and −1 becomes −1 + 2π ≈ 5.283. An exact negative multiple such
        /// as −2π gets two turns added and comes back as 2π, the upper end of the clamp, rather
        /// than 0.
        /// </summary>
        public static float NormaliseDirection(float fDirection)
        {
            float milis = Mathf.PI * 2;
            float nDircetion = fDirection;
            // The clamps after each branch absorb float rounding so that the result stays within
            // [0, 2π].
            if (nDircetion >= milis)
            {
                nDircetion -= (int)(fDirection / milis) * milis;
                nDircetion = nDircetion <= 0 ? 0 : nDircetion;
                nDircetion = nDircetion >= milis ? milis : nDircetion;
            }
            else if (nDircetion < 0)
            {
                nDircetion += ((int)(-fDirection / milis) + 1) * milis;
                nDircetion = nDircetion <= 0 ? 0 : nDircetion;
                nDircetion = nDircetion >= milis ? milis : nDircetion;
            }

            return nDircetion;
        }

        /// <summary>
        /// Returns the bundled-asset folder. On iOS this is the app's data path plus "/Raw"; on
        /// every other platform it is Unity's streamingAssetsPath.
        /// </summary>
        public static string GetStreamingAssetPath()
        {
            string streamPath = string.Empty;

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                streamPath = Application.dataPath + "/Raw";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                streamPath = Application.streamingAssetsPath;
            }
            else
            {
                streamPath = Application.streamingAssetsPath;
            }
            return streamPath;
        }
        // 确保目标路径文件夹在存在. 
        public static void CheckTargetPath(string targetPath)
        {
            // Backslashes become forward slashes so that Windows-style paths split on one
            // separator. If the part after the last slash contains a dot, it is taken as a file
            // name and dropped, so "a/b/c.txt" becomes "a/b". "a.b/c" stays a folder path because
            // its last slash comes after the dot.
            targetPath = targetPath.Replace('\\', '/');
            int nDotIndex = targetPath.LastIndexOf('.');
            int nSepIndex = targetPath.LastIndexOf('/');
            if (nDotIndex > 0 && nSepIndex < nDotIndex)
            {
                targetPath = targetPath.Substring(0, nSepIndex);
            }

            if (Directory.Exists(targetPath))
            {
                return;
            }

            // Each prefix is checked and created in turn: for "a/b" the loop visits "a/" and then
            // "a/b/". An absolute path such as "/x/y" splits with an empty first piece, so the
            // first prefix is the root "/", which already exists.
            string[] pathList = targetPath.Split(new char[] { '/' });
            string currPath = string.Empty;
            for (int i = 0, count = pathList.Length; i < count; ++i)
            {
                currPath = currPath + pathList[i] + "/";
                if (false == Directory.Exists(currPath))
                {
                    Directory.CreateDirectory(currPath);
                }
            }
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="path">路径</param>
        public static void DeleteFolder(string path)
        {
            // Deletes recursively: first the files, then each subfolder through this same method,
            // and last the now-empty folder itself, since Directory.Delete without the recursive
            // flag requires an empty folder. A missing path does nothing.
            if (!Directory.Exists(path))
            {
                return;
            }
            string[] files = Directory.GetFiles(path);
            foreach (string file in files)
            {
                File.Delete(file);
            }
            string[] directories = Directory.GetDirectories(path);
            foreach (string directory in directories)
            {
                DeleteFolder(directory);
            }
            Directory.Delete(path);
        }

        /// <summary>
        /// Deletes only the files directly inside path. Subfolders and their contents stay in
        /// place, and a missing path does nothing.
        /// </summary>
        public static void DltAllFiles(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            string[] files = Directory.GetFiles(path);
            foreach (string file in files)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Copies the top-level files of srcPath into distPath, overwriting files of the same name,
        /// and does not copy subfolders. distPath is first created through CheckTargetPath, so a
        /// destination whose last segment contains a dot is treated there as a file name and only
        /// its parent is created. A missing source does nothing.
        /// </summary>
        public static void CopyPathFile(string srcPath, string distPath)
        {
            if (!Directory.Exists(srcPath))
            {
                return;
            }

            CheckTargetPath(distPath);

            string[] files = Directory.GetFiles(srcPath);
            foreach (string file in files)
            {
                File.Copy(file, distPath + "/" + Path.GetFileName(file), true);
            }
        }
        /// <summary>
        /// Returns the file's MD5 as 32 uppercase hex characters, which is BitConverter's
        /// dash-separated form with the dashes removed. The file is opened with
        /// FileShare.ReadWrite, so it can be hashed while another handle has it open for writing.
        /// Any failure, such as a missing file, is logged and yields an empty string, so callers
        /// must treat an empty result as no hash.
        /// </summary>
        public static string GetMD5Hash(string pathName)
        {
            string strResult = string.Empty;

            MD5CryptoServiceProvider oMD5Hasher = new MD5CryptoServiceProvider();

            try
            {
                FileStream pathHandle = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Byte[] aryHashData = oMD5Hasher.ComputeHash(pathHandle);

                pathHandle.Close();

                strResult = BitConverter.ToString(aryHashData).Replace("-", "");
            }
            catch (Exception ex)
            {
                LogModule.ErrorLog("read md5 file error :" + pathName + " e: " + ex.ToString());
            }

            return strResult;
        }
        /// <summary>
        /// Looks up the sound row by id and starts it as background music with the row's fade-out
        /// and fade-in times, but only when the music preference is 1. A missing sound manager or
        /// row returns before the event. Otherwise ES_SET_SCENEMUSIC fires with true whether or not
        /// the music actually started.
        /// </summary>
        public static void PlaySceneMusic(int nSoundID)
        {
            if (null == GameManager.gameManager.SoundManager)
            {
                return;
            }

            Shark.Tab_Sounds sound = Shark.DataInstance<Shark.Tab_Sounds>.Instance.GetDataById(nSoundID);
            if (null == sound)
            {
                return;
            }
            //User have open the music  1.ON 2.OFF
            if (PlayerPreferenceData.SystemMusic == 1)
            {
                GameManager.gameManager.SoundManager.PlayBGMusic(nSoundID, sound.FadeOutTime, sound.FadeInTime);
            }
            //Notification broadcast
            CEventManager.Instance.FireEvent<bool>((EEventType.ES_SET_SCENEMUSIC), true);
        }
        /// <summary>
        /// Stops background music only while it is enabled, then fires ES_SET_SCENEMUSIC with
        /// false, which listeners receive even if nothing was playing. Without a sound manager
        /// nothing happens and no event fires.
        /// </summary>
        public static void StopSceneMusic()
        {
            if (null == GameManager.gameManager.SoundManager)
            {
                return;
            }

            if (GameManager.gameManager.SoundManager.EnableBGM)
            {
                GameManager.gameManager.SoundManager.StopBGM();
            }
            //Notification broadcast
            CEventManager.Instance.FireEvent<bool>((EEventType.ES_SET_SCENEMUSIC), false);
        }
        /// <summary>
        /// Reads a run of decimal digits out of an int, counting positions from the least
        /// significant digit as 0. With src 12345, start 1 and len 2, it takes the digit 4 at
        /// position 1 and the digit 3 at position 2, and returns 4 + 3 × 10 = 34. It reads the
        /// fields that SetIntNumber writes. A start outside 0 to 9 or a len below 1 returns -1.
        /// </summary>
        public static int GetIntNumber(int src, int start, int len)
        {
            if (start < 0 || start > 9)
            {
                return -1;
            }
            if (len < 1)
            {
                return -1;
            }
            int ret = 0;

            for (int i = 0; i < len; ++i)
            {
                // Each step shifts src right by start + i digits, keeps the lowest digit, and puts
                // it back at position i of the result.
                ret += src / (int)Mathf.Pow(10, start + i) % 10 * (int)Mathf.Pow(10, i);
            }

            return ret;
        }

        /// <summary>
        /// Writes val into digits start to start + len − 1 of src and leaves the other digits
        /// alone. Example: src 12345, start 1, len 2, val 78. The first pass removes the 4 and
        /// inserts 8, giving 12385; the second removes the 3 and inserts 7, giving 12785. An
        /// invalid start or len, or a val with more than len digits, returns false and leaves src
        /// unchanged.
        /// </summary>
        public static bool SetIntNumber(ref int src, int start, int len, int val)
        {
            if (start < 0 || start > 9)
            {
                return false;
            }
            if (len < 1)
            {
                return false;
            }
            if (val >= Mathf.Pow(10, len))
            {
                return false;
            }
            for (int i = 0; i < len; ++i)
            {
                // Clears one digit by subtracting its value at its place, then adds the matching
                // digit of val at that same place.
                src = src - src / (int)Mathf.Pow(10, start + i) % 10 * (int)Mathf.Pow(10, start + i);
                src = src + val / (int)Mathf.Pow(10, i) % 10 * (int)Mathf.Pow(10, start + i);
            }

            return true;
        }
        /// <summary>
        /// Reads the whole file and parses it as an int. Int32.TryParse accepts leading and
        /// trailing white space, so a value written by WriteStringToFile, which appends a line
        /// break, reads back correctly. A missing file, unparsable text or any exception returns
        /// false with retInt 0. Parse failures and exceptions are logged; a missing file is not.
        /// </summary>
        public static bool GetFileInt(string path, out int retInt)
        {
            try
            {                
                if (!File.Exists(path))
                {
                    retInt = 0;
                    return false;
                }
                FileStream fs;
                StreamReader sr;
                fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(fs);
                string read = sr.ReadToEnd();
                sr.Close();
                fs.Close();

                if (!Int32.TryParse(read, out retInt))
                {
                    LogModule.ErrorLog("parse int error path:" + path);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogModule.ErrorLog(ex.ToString());
                retInt = 0;
                return false;
            }
        }

        /// <summary>
        /// Returns the whole file's text, or an empty string if the file is missing or reading
        /// throws. The exception is discarded without logging, so an empty file and a failed read
        /// look the same to the caller.
        /// </summary>
        public static string GetFileString(string path)
        {
            string retStr = "";
            try
            {
                if (File.Exists(path))
                {
                    FileStream fs;
                    StreamReader sr;
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    sr = new StreamReader(fs);

                    retStr = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();
                }

            }
            catch (Exception)
            {

            }

            return retStr;
        }

        /// <summary>
        /// Replaces the file with text followed by a line break: FileMode.Create truncates an
        /// existing file and WriteLine appends a newline. The folder must already exist, and
        /// CheckTargetPath can create it. Failures are logged and return false.
        /// </summary>
        public static bool WriteStringToFile(string path, string text)
        {
            try
            {
                FileStream fs;
                StreamWriter sw;
                fs = new FileStream(path, FileMode.Create);
                sw = new StreamWriter(fs);
                sw.WriteLine(text);
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                LogModule.ErrorLog(ex.ToString());
                return false;
            }

            return true;
        }
        /// <summary>
        /// Turns seconds since the Unix epoch into local time. The multiplication with
        /// TicksPerSecond widens seconds to long, so large counts do not overflow int. The value is
        /// built with Unspecified kind, which ToLocalTime treats as UTC, so the local zone offset
        /// is added exactly once.
        /// </summary>
        public static DateTime GetAnsiDateTime(int seconds)
        {
            DateTime time = new DateTime((long)(seconds * TimeSpan.TicksPerSecond) + m_startTime.Ticks, DateTimeKind.Unspecified);
            time = time.ToLocalTime();//方法内部先判TimeZone.IsDaylightSavingTime(time, TimeZone.CurrentTimeZone.GetDaylightChanges(time.Year));后再加时区，所以传入的time必须先把时区去掉
            return time;
        }

        /// <summary>
        /// The Unix epoch base for GetAnsiDateTime. As a static field initialiser it is set before
        /// its first use, even though it is declared after the method that reads it.
        /// </summary>
        private static DateTime m_startTime = new DateTime(1970, 1, 1);

        /// <summary>  
        /// 根据门派id获取主角hp下方的心法icon  
        /// </summary>  
        /// <param name="MenPai"></param>  
        /// <returns></returns>  
        public static string GetHeadNameByMenPai(CharacterDefine.MenPai MenPai)
        {
            // Values outside the four listed cases return null, so callers must handle null.
            string strHeadName = null;
            switch (MenPai)
            {
                case CharacterDefine.MenPai.FEIYUN_MEN: //飞云门   
                    strHeadName = "head-feiyun";
                    break;
                case CharacterDefine.MenPai.SHENFENT_MEN: //神风门   
                    strHeadName = "head-shenfeng";
                    break;
                case CharacterDefine.MenPai.DUANQING_MEN: //断情门   
                    strHeadName = "head-duanqing";
                    break;
                case CharacterDefine.MenPai.MENGWU_MEN: //梦武门   
                    strHeadName = "head-mengwu";
                    break;
            }
            return strHeadName;
        }
        /// <summary>
        /// Returns GetAnsiDateTime(0), which is the epoch itself converted to local time; no clock
        /// or server value is read.
        /// </summary>
        public static DateTime GetServerDateTime()
        {
            return GetAnsiDateTime(0);
        }
        /// <summary>
        /// Maps a currency type to its icon sprite name. Types that are not listed, such as
        /// MONEY_CASH, get an empty string. Some types share an icon: MONEY_COST_SKILL and
        /// MONEY_COST_BIND_GOLD both use gold_008, and MONEY_DRINK and MONEY_DRINK_BIND both use
        /// gold_010.
        /// </summary>
        public static string GetMoneyIcon(MONEYTYPE type)
    {
        string moneyIcon = "";
        switch(type)
        {
            case MONEYTYPE.MONEY_COPPER:
                moneyIcon = "gold_001";
                break;
            case MONEYTYPE.MONEY_SILVER:
                moneyIcon = "gold_003";
                break;
            case MONEYTYPE.MONEY_GOLD:
                moneyIcon = "gold_005";
                break;
            case MONEYTYPE.MONEY_COST_SKILL:
                moneyIcon = "gold_008";
                break;
            case MONEYTYPE.MONEY_DRINK:
                moneyIcon = "gold_010";
                break;
            case MONEYTYPE.MONEY_COST_BIND_GOLD:
                moneyIcon = "gold_008";
                break;
            case MONEYTYPE.MONEY_DRINK_FRIENDLIVE:
                moneyIcon = "gold_009";
                break;
            case MONEYTYPE.MONEY_EXCHANGE_BINDGOLD:
                moneyIcon = "gold_012";
                break;
            case MONEYTYPE.MONEY_DRINK_BIND:
                moneyIcon = "gold_010";
                break;
            case MONEYTYPE.MONEY_VITALITY:
                moneyIcon = "gold_013";
                break;
            case MONEYTYPE.MONEY_BUDDY:
                moneyIcon = "gold_007";
                break;
            case MONEYTYPE.MONEY_Travel:
                moneyIcon = "gold_015";
                break;
            case MONEYTYPE.MONEY_ClanOffering:
                moneyIcon = "gold_017";
                break;
            case MONEYTYPE.MONEY_Boss:
                moneyIcon = "gold_016";
                break;
            case MONEYTYPE.MONEY_Coin:
                moneyIcon = "gold_019";
                break;
            case MONEYTYPE.MONEY_BuddyFriendship:
                moneyIcon = "gold_020";
                break;
            case MONEYTYPE.MONEY_TeamOffering:
                moneyIcon = "gold_021";
                break;
            case MONEYTYPE.MONEY_QieCuoZhi:
                moneyIcon = "gold_023";
                break;
            case MONEYTYPE.MONEY_YuanSuMingCiExchangeMoney:
                moneyIcon = "gold_028";
                break;
            case MONEYTYPE.MONEY_TianLuoLingLi:
                moneyIcon = "gold_029";
                break;
            case MONEYTYPE.MONEY_DiLuoLingLi:
                moneyIcon = "gold_030";
                break;
            case MONEYTYPE.MONEY_ShiJieZhiLuo:
                moneyIcon = "gold_031";
                break;
            case MONEYTYPE.MONEY_ShiJieLingLi:
                moneyIcon = "gold_032";
                break;
            case MONEYTYPE.MONEY_FXZXLD:
                moneyIcon = "gold_033";
                break;
            case MONEYTYPE.MONEY_BBMM:
                moneyIcon = "gold_034";
                break;
            case MONEYTYPE.MONEY_FXZXBM:
                moneyIcon = "gold_036";
                break;
            case MONEYTYPE.MONEY_SCZT:
                moneyIcon = "gold_035";
                break;
        }
        return moneyIcon;
    }

        /// <summary>
        /// Looks up the currency's display name in the client string dictionary by key. Unlisted
        /// types return an empty string, and these include MONEY_YuanSuMingCiExchangeMoney and
        /// MONEY_TianLuoLingLi, which do have icons in GetMoneyIcon.
        /// </summary>
        public static string GetMoneyName(MONEYTYPE type)
    {
        string moneyName = "";
        switch (type)
        {
            case MONEYTYPE.MONEY_CASH:
                moneyName = StrDictionary.GetClientDictionaryString("#{11306}");
                break;
            case MONEYTYPE.MONEY_COPPER:
                moneyName = StrDictionary.GetClientDictionaryString("#{11305}");
                break;
            case MONEYTYPE.MONEY_SILVER:
                moneyName = StrDictionary.GetClientDictionaryString("#{11307}");
                break;
            case MONEYTYPE.MONEY_GOLD:
                moneyName = StrDictionary.GetClientDictionaryString("#{11308}");
                break;
            case MONEYTYPE.MONEY_DRINK:
                moneyName = StrDictionary.GetClientDictionaryString("#{11310}");
                break;
            case MONEYTYPE.MONEY_COST_BIND_GOLD:
                moneyName = StrDictionary.GetClientDictionaryString("#{11318}");
                break;
            case MONEYTYPE.MONEY_COST_SKILL:
                moneyName = StrDictionary.GetClientDictionaryString("#{11316}");
                break;
            case MONEYTYPE.MONEY_DRINK_FRIENDLIVE:
                moneyName = StrDictionary.GetClientDictionaryString("#{20037}");
                break;
            case MONEYTYPE.MONEY_EXCHANGE_BINDGOLD:
                moneyName = StrDictionary.GetClientDictionaryString("#{11311}");
                break;
            case MONEYTYPE.MONEY_DRINK_BIND:
                moneyName = StrDictionary.GetClientDictionaryString("#{11312}");
                break;
            case MONEYTYPE.MONEY_BUDDY:
                moneyName = StrDictionary.GetClientDictionaryString("#{11317}");
                break;
            case MONEYTYPE.MONEY_VITALITY:
                moneyName = StrDictionary.GetClientDictionaryString("#{50206}");
                break;
            case MONEYTYPE.MONEY_Travel:
                moneyName = StrDictionary.GetClientDictionaryString("#{11319}");
                break;
            case MONEYTYPE.MONEY_ClanOffering:
                moneyName = StrDictionary.GetClientDictionaryString("#{11320}");
                break;
            case MONEYTYPE.MONEY_Boss:
                moneyName = StrDictionary.GetClientDictionaryString("#{11321}");
                break;
            case MONEYTYPE.MONEY_Coin:
                moneyName = StrDictionary.GetClientDictionaryString("#{11322}");
                break;
            case MONEYTYPE.MONEY_BuddyFriendship:
                moneyName = StrDictionary.GetClientDictionaryString("#{11323}");
                break;
            case MONEYTYPE.MONEY_TeamOffering:
                moneyName = StrDictionary.GetClientDictionaryString("#{11324}");
                break;
            case MONEYTYPE.MONEY_QieCuoZhi:
                moneyName = StrDictionary.GetClientDictionaryString("#{13510}");
                break;
            case MONEYTYPE.MONEY_DiLuoLingLi:
                moneyName = StrDictionary.GetClientDictionaryString("#{11326}");
                break;
            case MONEYTYPE.MONEY_ShiJieZhiLuo:
                moneyName = StrDictionary.GetClientDictionaryString("#{11327}");
                break;
            case MONEYTYPE.MONEY_ShiJieLingLi:
                moneyName = StrDictionary.GetClientDictionaryString("#{11328}");
                break;
            case MONEYTYPE.MONEY_FXZXLD:
                moneyName = StrDictionary.GetClientDictionaryString("#{11329}");
                break;
            case MONEYTYPE.MONEY_BBMM:
                moneyName = StrDictionary.GetClientDictionaryString("#{11331}");
                break;
            case MONEYTYPE.MONEY_SCZT:
                moneyName = StrDictionary.GetClientDictionaryString("#{11332}");
                break;
            case MONEYTYPE.MONEY_FXZXBM:
                moneyName = StrDictionary.GetClientDictionaryString("#{11333}");
                break;
        }
        return moneyName;
    }

        /// <summary>
        /// Maps a currency type to a fixed id for the currencies listed. Every other type returns
        /// -1, including MONEY_COST_BIND_GOLD and MONEY_DRINK_BIND, so callers must check for -1
        /// before using the id.
        /// </summary>
        public static int GetMoneyShowItemId(MONEYTYPE type)
    {
        int iRetId = -1;
        switch (type)
        {
            case MONEYTYPE.MONEY_COPPER:
                iRetId = 150000010;
                break;
            case MONEYTYPE.MONEY_SILVER:
                iRetId = 150000009;
                break;
            case MONEYTYPE.MONEY_GOLD:
                iRetId = 150000011;
                break;
            case MONEYTYPE.MONEY_COST_SKILL:
                iRetId = 150000013;
                break;
            case MONEYTYPE.MONEY_DRINK:
                iRetId = 150000012;
                break;
            case MONEYTYPE.MONEY_DRINK_FRIENDLIVE:
                iRetId = 150000014;
                break;
            case MONEYTYPE.MONEY_EXCHANGE_BINDGOLD:
                iRetId = 150000015;
                break;
            case MONEYTYPE.MONEY_VITALITY:
                iRetId = 150000018;
                break;
            case MONEYTYPE.MONEY_BUDDY:
                iRetId = 160000009;
                break;
            case MONEYTYPE.MONEY_Travel:
                iRetId = 160000030;
                break;
            case MONEYTYPE.MONEY_ClanOffering:
                iRetId = 160000023;
                break;
            case MONEYTYPE.MONEY_Boss:
                iRetId = 160000029;
                break;
        }
        return iRetId;
    }

        /// <summary>
        /// Returns false for every call; no platform or state check is made.
        /// </summary>
        public static bool IsIosPingShen()
    {
        return false;
    }

        /// <summary>
        /// Maps quality 1 to 6 to dictionary strings. Anything else, including 0, falls back to the
        /// quality-1 string.
        /// </summary>
        public static string GetQualityName(Int32 nQuality)
        {
            switch (nQuality)
            {
                case 1:
                    return StrDictionary.GetClientDictionaryString("#{1672006}");
                case 2:
                    return StrDictionary.GetClientDictionaryString("#{1672007}");
                case 3:
                    return StrDictionary.GetClientDictionaryString("#{1672008}");
                case 4:
                    return StrDictionary.GetClientDictionaryString("#{1672009}");
                case 5:
                    return StrDictionary.GetClientDictionaryString("#{1672010}");
                case 6:
                    return StrDictionary.GetClientDictionaryString("#{1672011}");
            }
            return StrDictionary.GetClientDictionaryString("#{1672006}");
        }

        /// <summary>
        /// Accepts the ids 10, 20, 30 and 40, the same values that the effect code below turns into
        /// indices 0 to 3 with / 10 − 1. Any other value returns null.
        /// </summary>
        public static string GetTeamMemPaiSprite(Int32 nMenPai)
        {
            switch (nMenPai)
            {
                case 10:
                    return "New_team_profession_01";
                case 20:
                    return "New_team_profession_02";
                case 30:
                    return "New_team_profession_03";
                case 40:
                    return "New_team_profession_04";
            }
            return null;
        }

        /// <summary>
        /// Returns a bracketed quality label for qualities 2 to 5. Every other value falls back to
        /// the quality-2 label.
        /// </summary>
        public static string GetStarSoulQuality(Int32 nQuality)
        {
            switch (nQuality)
            {
                case 2:
                    return "【精良】";
                case 3:
                    return "【稀有】";
                case 4:
                    return "【史诗】";
                case 5:
                    return "【传说】";
            }
            return "【精良】";
        }

        /// <summary>
        /// Appends to list every T found on the descendants of transform, depth-first, visiting
        /// each child before that child's own children. The transform itself is skipped. Inactive
        /// children are included because GetChild ignores active state, and only the first T on
        /// each object is taken. The list is not cleared, so the results are added to whatever it
        /// already holds.
        /// </summary>
        public static void GetComponentInChilds<T>(Transform transform, List<T> list) where T : Component
        {
            T component_item = null;

            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child_item = transform.GetChild(i);

                component_item = child_item.GetComponent<T>();
                // Unity's bool conversion on a Component is false both for null and for a
                // destroyed component.
                if (component_item)
                {
                    list.Add(component_item);
                }
                GetComponentInChilds<T>(child_item, list);
            }
        }

        /// <summary>
        /// Maps 10, 20, 30 or 40 to a mount-point child name with a leading slash. These are the
        /// same zuoqi_guadian names that OnEquipStarCountChange looks up under "Model". Other ids
        /// give an empty string.
        /// </summary>
        public static string GetBindPointByZhiYe(Int32 nId)
        {
            string strPointName = "";
            switch (nId)
            {
                case 10:
                    strPointName = "/zuoqi_guadian_QK";
                    break;
                case 20:
                    strPointName = "/zuoqi_guadian_JK";
                    break;
                case 30:
                    strPointName = "/zuoqi_guadian_CK";
                    break;
                case 40:
                    strPointName = "/zuoqi_guadian_LL";
                    break;
            }
            return strPointName;
        }

         // 获得格式化的时间字符串
        public static string GetTimeStrBySec(Int32 nSecs)
        {
            // Builds text from hours, minutes and seconds, each with its unit, and leaves out any
            // part that is zero. 3605 seconds gives "1小时5秒" with no minute part, and 60 gives
            // "1分". A total of zero gives "0分", so the result is never empty. Hours are not
            // wrapped at 24.
            StringBuilder strBuilder = new StringBuilder();

            Int32 nHours = 0;
            Int32 nMins = 0;
            Int32 nSec = 0;

            nSec = nSecs % 60;
            nMins = (nSecs / 60) % 60;
            nHours = (nSecs / 60) / 60;

            if (0 != nHours)
            {
                strBuilder.AppendFormat("{0}小时", nHours);
            }
            if (0 != nMins || nSecs == 0)
            {
                strBuilder.AppendFormat("{0}分", nMins);
            }
            if (0 != nSec)
            {
                strBuilder.AppendFormat("{0}秒", nSec);
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Converts milliseconds to whole seconds, dropping the remainder and turning negatives
        /// into 0. It then writes the hours and minutes padded to two digits when they are
        /// non-zero, and always writes the seconds. 3,723,000 ms gives "01小时02分03秒", and 500 ms
        /// gives "00秒".
        /// </summary>
        public static string GetTimeStrByMilSec(Int64 nMil)
        {
            Int64 nSecs = nMil / 1000;

            if (nSecs < 0)
            {
                nSecs = 0;
            }

            StringBuilder strBuilder = new StringBuilder();

            Int64 nHours = 0;
            Int64 nMins = 0;
            Int64 nSec = 0;

            nSec = nSecs % 60;
            nMins = (nSecs / 60) % 60;
            nHours = (nSecs / 60) / 60;

            if (0 != nHours)
            {
                strBuilder.AppendFormat("{0}小时", nHours < 10 ? "0" + nHours : nHours.ToString());
            }

            if (0 != nMins)
            {
                strBuilder.AppendFormat("{0}分", nMins < 10 ? "0" + nMins : nMins.ToString());
            }

            string showValue = nSec < 10 ? "0" + nSec : nSec.ToString();
            strBuilder.AppendFormat("{0}秒", showValue);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Shortens large numbers with the units 万 (10^4), 亿 (10^8) and 万亿 (10^12), keeping two
        /// decimals. The value is first integer-divided to hundredths of the unit and then divided
        /// by 100 as a float, so the decimals are truncated, not rounded. 123456 becomes 1234, then
        /// 12.34, then "12.34万", and 129999 gives "12.99万". N2 also inserts the current culture's
        /// group separators, as in "1,234.56亿".
        /// </summary>
        public static string GetExpString(Int64 nExp)
        {
            string strName = null;
            if (nExp >= (Int64)10000 * 10000 * 10000)
            {
                strName = string.Format("{0:N2}万亿", nExp / ((long)10000 * 10000 * 100) / (float)100);
            }
            else if (nExp >= (Int64)10000 * 10000)
            {
                strName = string.Format("{0:N2}亿", nExp / ((long)10000 * 100) / (float)100);
            }
            else if (nExp >= ((Int64)10000))
            {
                strName = string.Format("{0:N2}万", nExp / (long)100 / (float)100);
            }
            else
            {
                strName = string.Format("{0}", nExp);
            }
            return strName;
        }

        /// <summary>
        /// Uses the same tiers as GetExpString, except that the 万 tier shows a whole count of 万
        /// with no decimals, so 123456 gives "12万".
        /// </summary>
        public static string GetDamageString(Int64 nDamage)
        {
            string strName = null;
            if (nDamage >= ((Int64)10000 * 10000 * 10000))
            {
                strName = string.Format("{0:N2}万亿", nDamage / ((long)10000 * 10000 * 100) / (float)100);
            }
            else if (nDamage >= ((Int64)10000 * 10000))
            {
                strName = string.Format("{0:N2}亿", nDamage / ((long)10000 * 100) / (float)100);
            }
            else if (nDamage >= ((Int64)10000))
            {
                strName = string.Format("{0}万", nDamage / (Int64)10000);
            }
            else
            {
                strName = string.Format("{0}", nDamage);
            }
            return strName;
        }

        /// <summary>
        /// Takes GetExpString's text and removes everything from the decimal point through the last
        /// digit, keeping the unit. "12.34万" loses indices 2 to 4 and becomes "12万", and
        /// "1,234.56亿" becomes "1,234亿". Values below 10000 contain no point and pass through
        /// unchanged.
        /// </summary>
        public static string GetExpStringNoDot(Int64 nExp)
        {
            string strExp = GetExpString(nExp);

            if (null != strExp && strExp.Contains("."))
            {
                char[] strIndex = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
                int pointIndex = strExp.IndexOf(".");
                int lastNumIndex = strExp.LastIndexOfAny(strIndex);

                return strExp.Remove(pointIndex, lastNumIndex - pointIndex + 1);
            }
            return strExp;
        }

        /// <summary>
        /// Works like GetExpString with an extra 亿亿 tier (10^16), truncating decimals the same way.
        /// With bIsNeedFloatPoint false, the 亿 and 万 tiers keep two decimals only while the count
        /// of units is below 100. So 56789 gives "5.67万", but 1234567 gives 1234567 / 100 / 100 =
        /// "123万". In that mode the 万亿 and 亿亿 tiers drop decimals entirely.
        /// </summary>
        public static string GetHpString(Int64 lHp, bool bIsNeedFloatPoint = true)
        {
            string strRet = null;

            if (lHp >= ((Int64)10000 * 10000 * 10000 * 10000))
            {
                if (bIsNeedFloatPoint)
                {
                    // The chained divisions reduce the value to hundredths of 亿亿 (10^4 × 10^4 ×
                    // 10^6 = 10^14) before the final float division by 100.
                    strRet = string.Format("{0:N2}亿亿", lHp / (long)10000 / (long)10000 / ((long)10000 * 100) / (float)100);
                }
                else
                {
                    strRet = string.Format("{0}亿亿", lHp / (long)10000 / (long)10000 / ((long)10000 * 100) / (long)100);
                }
            }
            else if (lHp >= ((Int64)10000 * 10000 * 10000))
            {
                if (bIsNeedFloatPoint)
                {
                    strRet = string.Format("{0:N2}万亿", lHp / (long)10000 / ((long)10000 * 100) / (float)100);
                }
                else
                {
                    strRet = string.Format("{0}万亿", lHp / (long)10000 / ((long)10000 * 100) / (long)100);
                }
            }
            else if (lHp >= ((Int64)10000 * 10000))
            {
                if (bIsNeedFloatPoint)
                {
                    strRet = string.Format("{0:N2}亿", lHp / ((long)10000 * 100) / (float)100);
                }
                else
                {
                    if (lHp < ((Int64)10000 * 10000 * 100))
                    {
                        strRet = string.Format("{0:N2}亿", lHp / ((long)10000 * 100) / (float)100);
                    }
                    else
                    {
                        strRet = string.Format("{0}亿", lHp / ((long)10000 * 100) / (Int64)100);
                    }
                }
            }
            else if (lHp >= ((Int64)10000))
            {
                if (bIsNeedFloatPoint)
                {
                    strRet = string.Format("{0:N2}万", lHp / (long)100 / (float)100);
                }
                else
                {
                    if (lHp < ((Int64)10000 * 100))
                    {
                        strRet = string.Format("{0:N2}万", lHp / (long)100 / (float)100);
                    }
                    else
                    {
                        strRet = string.Format("{0}万", (lHp / (long)100) / (Int64)100);
                    }
                }
            }
            else
            {
                strRet = string.Format("{0}", lHp);
            }

            return strRet;
        }

        /// <summary>
        /// Divides in float and formats with "f2", so values are rounded rather than truncated:
        /// 15000 gives "1.50万" and 19999 gives "2.00万". There is no 万亿 tier, so values from 10^12
        /// up to 10^16 stay in 亿; 10^12 shows as "10000.00亿". A float holds about seven significant
        /// digits, which limits the precision of the digits shown.
        /// </summary>
        public static string GetBigValueStringByRank(Int64 lValue)
        {
            string strRet = null;
            if (lValue >= ((Int64)10000 * 10000 * 10000 * 10000))
            {
                strRet = string.Format("{0}亿亿", (lValue / (10000.0f * 10000.0f * 10000.0f * 10000.0f)).ToString("f2"));
            }
            else if (lValue >= ((Int64)10000 * 10000))
            {
                strRet = string.Format("{0}亿", (lValue / (10000.0f * 10000.0f)).ToString("f2"));
            }
            else if (lValue >= (Int64)10000)
            {
                strRet = string.Format("{0}万", (lValue / 10000.0f).ToString("f2"));
            }
            else
            {
                strRet = string.Format("{0}", lValue);
            }

            return strRet;
        }

        /// <summary>
        /// Uses the same tiers as GetBigValueStringByRank but with integer division, so the count
        /// is truncated and shown without decimals: 19999 gives "1万" and 250000000 gives "2亿".
        /// </summary>
        public static string GetBigValueString(Int64 lValue)
        {
            string strRet = null;
            if (lValue >= ((Int64)10000 * 10000 * 10000 * 10000))
            {
                strRet = string.Format("{0}亿亿", lValue / ((Int64)10000 * 10000 * 10000 * 10000));
            }
            else if (lValue >= ((Int64)10000 * 10000))
            {
                strRet = string.Format("{0}亿", lValue / ((Int64)10000 * 10000));
            }
            else if (lValue >= (Int64)10000)
            {
                strRet = string.Format("{0}万", lValue / ((Int64)10000));
            }
            else
            {
                strRet = string.Format("{0}", lValue);
            }

            return strRet;
        }

        /// <summary>
        /// Levels up to 370 (180 + 148 + 42) show as the plain number. Higher levels show only the
        /// amount above 370, prefixed with a dictionary string unless bIsNeedPrefix is false. 375
        /// gives the prefix followed by "5", or "5" alone, and 370 gives "370".
        /// </summary>
        public static string GetLvlString(Int32 nLvl, bool bIsNeedPrefix = true)
        {
            string strRet = null;
            if (nLvl > ((Int32)180 + 148 + 42))
            {
                if (bIsNeedPrefix)
                {
                    strRet = StrDictionary.GetClientDictionaryString("#{11450}") + (nLvl - (Int32)(180 + 148 + 42));
                }
                else
                {
                    strRet = "" + (nLvl - (Int32)(180 + 148 + 42));
                }
            }
            else
            {
                strRet = "" + nLvl;
            }

            return strRet;
        }

        /// <summary>
        /// Chooses the rows of the whole star-effect table that apply at nStarCount and keys them
        /// by ExclusionId. A row applies when its StarCount is at most nStarCount and it is no more
        /// than one below it, or at any distance below once both values are 28 or more. With 5
        /// stars, the rows for 5 and 4 qualify and the row for 3 does not; with 30 stars, the rows
        /// for 28 to 30 qualify and 27 does not. Among rows that share an ExclusionId, the first
        /// one in table order wins.
        /// </summary>
        public static Dictionary<int, Tab_EquipStarEffect> AnalyzeEquipStarEffect(Int32 nStarCount)
        {
            Dictionary<int, Tab_EquipStarEffect> oRetDict = new Dictionary<int, Tab_EquipStarEffect>();
            var oEnumerator = DataInstance<Tab_EquipStarEffect>.Instance.GetData().GetEnumerator();
            while (oEnumerator.MoveNext())
            {
                if (nStarCount < oEnumerator.Current.Value.StarCount)
                {
                    continue;
                }
                //这个if判断是防止有一坨分析回来重复叠加特效的问题
                //T1S4(21) = 凤凰T1S3(21) + 凤凰T1S4(18)
                //T4S4(68) = 凤凰T4S3(68) + 凤凰T4S4(64)
                if ((nStarCount - oEnumerator.Current.Value.StarCount) > 1)
                {
                    if (oEnumerator.Current.Value.StarCount < 28 || nStarCount < 28)
                    {
                        continue;
                    }
                }

                Tab_EquipStarEffect vInfo = null;
                if (oEnumerator.Current.Value.StarCount <= nStarCount)
                {
                    vInfo = oEnumerator.Current.Value;

                    if (false == oRetDict.ContainsKey(vInfo.ExclusionId))
                    {
                        oRetDict.Add(vInfo.ExclusionId, oEnumerator.Current.Value);
                    }
                }
            }
            // The enumerator is disposed by hand because the loop does not use foreach.
            oEnumerator.Dispose();

            return oRetDict;
        }

        /// <summary>
        /// Swaps the equip-star look on objGo from the nOld star count to nNew. It destroys the
        /// effect objects of the old set, resets the light and rim shader values on the model's
        /// renderers, and then queues loads for every effect in the new set through
        /// AddEquipStarEffect. nMenPai values of 10, 20, 30 and 40 become indices 0 to 3 into each
        /// row's per-entry lists. Old effects are found by their effect name under the mount point,
        /// the same name OnLoadEquipStarEffect checks for.
        /// </summary>
        public static void OnEquipStarCountChange(GameObject objGo, Int32 nOld, Int32 nNew, Int32 nMenPai)
        {
            Dictionary<int, Tab_EquipStarEffect> oOldDict = AnalyzeEquipStarEffect(nOld);
            Dictionary<int, Tab_EquipStarEffect> oNewDict = AnalyzeEquipStarEffect(nNew);


            // Example: an nMenPai of 30 gives 30 / 10 − 1 = 2, which selects the third entry of
            // EffectPathList and of the colour lists.
            int nIdx = (nMenPai / 10) - 1;

            var oEnumerator = oOldDict.GetEnumerator();
            while (oEnumerator.MoveNext())
            {
                string path = "Model" + oEnumerator.Current.Value.MountPoint + "/" + oEnumerator.Current.Value.EffectPathList[nIdx];
                Transform oDelChild = objGo.transform.Find(path);
                if (oDelChild != null)
                {
                    // Object.Destroy removes the object at the end of the current frame, not
                    // immediately.
                    UnityEngine.Object.Destroy(oDelChild.gameObject);
                }
            }
            oEnumerator.Dispose();

            Transform oFindTrans = objGo.transform.Find("Model");
            if (oFindTrans != null)
            {
                // Without a zuoqi_guadian_CK child, every renderer under Model is reset. With one,
                // only the renderers under the four named mount points are reset, and other
                // children are left as they are.
                if (oFindTrans.transform.Find("zuoqi_guadian_CK") == null)
                {
                    if (oFindTrans != null)
                    {
                        Renderer[] m_meshArr = oFindTrans.GetComponentsInChildren<Renderer>(true);
                        for (int i = 0; i < m_meshArr.Length; ++i)
                        {
                            // Reading Renderer.material gives each renderer its own material
                            // instance, so these writes do not change the shared material asset.
                            // _LightPower 0 and this fixed rim colour are the same reset values
                            // that OnLoadEquipStarEffect writes before applying a row's values.
                            m_meshArr[i].material.SetFloat("_LightPower", 0);
                            m_meshArr[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                        }
                    }
                }
                else
                {
                    oFindTrans = objGo.transform.Find("Model/zuoqi_guadian_CK");
                    if (oFindTrans != null)
                    {
                        Renderer[] m_meshArr = oFindTrans.GetComponentsInChildren<Renderer>(true);
                        for (int i = 0; i < m_meshArr.Length; ++i)
                        {
                            m_meshArr[i].material.SetFloat("_LightPower", 0);
                            m_meshArr[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));

                        }
                    }
                    oFindTrans = objGo.transform.Find("Model/zuoqi_guadian_QK");
                    if (oFindTrans != null)
                    {
                        Renderer[] m_meshArr = oFindTrans.GetComponentsInChildren<Renderer>(true);
                        for (int i = 0; i < m_meshArr.Length; ++i)
                        {
                            m_meshArr[i].material.SetFloat("_LightPower", 0);
                            m_meshArr[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                        }
                    }
                    oFindTrans = objGo.transform.Find("Model/zuoqi_guadian_JK");
                    if (oFindTrans != null)
                    {
                        Renderer[] m_meshArr = oFindTrans.GetComponentsInChildren<Renderer>(true);
                        for (int i = 0; i < m_meshArr.Length; ++i)
                        {
                            m_meshArr[i].material.SetFloat("_LightPower", 0);
                            m_meshArr[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                        }
                    }
                    oFindTrans = objGo.transform.Find("Model/zuoqi_guadian_LL");
                    if (oFindTrans != null)
                    {
                        Renderer[] m_meshArr = oFindTrans.GetComponentsInChildren<Renderer>(true);
                        for (int i = 0; i < m_meshArr.Length; ++i)
                        {
                            m_meshArr[i].material.SetFloat("_LightPower", 0);
                            m_meshArr[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                        }
                    }
                }
            }

            // Every entry in the new set is queued. An instance whose effect name already exists
            // under its mount point is discarded later in OnLoadEquipStarEffect.
            oEnumerator = oNewDict.GetEnumerator();
            while (oEnumerator.MoveNext())
            {
                AddEquipStarEffect(objGo, oEnumerator.Current.Value, nIdx);
            }
            oEnumerator.Dispose();
        }

        /// <summary>
        /// Adds the effects for nStarCount to objGo. Unlike OnEquipStarCountChange, it destroys
        /// nothing and resets no shader values first. Before each AddEquipStarEffect call it
        /// applies the same star-gap rule as AnalyzeEquipStarEffect.
        /// </summary>
        public static void ProcessEquipStarEffect(GameObject objGo, Int32 nStarCount, Int32 nMenPai)
        {
            Dictionary<int, Tab_EquipStarEffect> oColl = AnalyzeEquipStarEffect(nStarCount);
            var oEnumerator = oColl.GetEnumerator();

            Tab_EquipStarEffect vInfo = null;
            int nIdx = (nMenPai / 10) - 1;

            while (oEnumerator.MoveNext())
            {
                if ((nStarCount - oEnumerator.Current.Value.StarCount) > 1)
                {
                    if (oEnumerator.Current.Value.StarCount < 28 || nStarCount < 28)
                    {
                        continue;
                    }
                }

                if (oEnumerator.Current.Value.StarCount <= nStarCount)
                {
                    vInfo = oEnumerator.Current.Value;

                    AddEquipStarEffect(objGo, vInfo, nIdx);
                }
            }
        }

        /// <summary>
        /// True for a fixed set of scene ids and for the ids IsInYiLuoZhanJing accepts, and
        /// otherwise for any scene whose table row has Type 6. The id checks run first, so those
        /// scenes need no table row. An id that matches nothing and has no row returns false.
        /// </summary>
        public static bool IsInWorldBossScene(int sceneId)
        {
            if (sceneId == 120 || sceneId == 121 || sceneId == 122 || sceneId == 123)
            {
                return true;
            }
            else if (sceneId == 999)
            {
                return true;
            }
            else if (IsInYiLuoZhanJing(sceneId))
            {
                return true;
            }
            else if (sceneId == 601)
            {
                return true;
            }

            Shark.Tab_SceneClass vData = DataInstance<Shark.Tab_SceneClass>.Instance.GetDataById(sceneId);
            if (null != vData)
            {
                if (vData.Type == 6)
                {
                    return true;
                }
            }
            
            return false;
        }

        //幕溪涯
        public static bool IsInMoXiangYa(int sceneId)
        {
            // Matches by id alone and does not consult the scene table.
            if (sceneId == 102 || sceneId == 103)
            {
                return true;
            }
            return false;
        }
        
        //亦洛战境
        public static bool IsInYiLuoZhanJing(int sceneId)
        {
            // Only ids 500 to 502 count; IsInWorldBossScene accepts these ids too.
            if (sceneId == 500 || sceneId == 501 || sceneId == 502)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Queues an asynchronous load of the row's effect prefab for index nIdx from the
        /// "Prefab/Effect/zhuangbeiqianghua/" folder and returns at once. Placement and shader
        /// setup happen later in OnLoadEquipStarEffect, once the load completes. The row and the
        /// target object travel with the task so the callback can find the mount point and the
        /// per-index values.
        /// </summary>
        public static void AddEquipStarEffect(GameObject objGo, Tab_EquipStarEffect vInfo, Int32 nIdx)
        {
            EffectLogic.AddEffectData addPar = new EffectLogic.AddEffectData(objGo, null,null, nIdx, 0, 0);
            ABManagerConvert.inst.AddLoadTask(new EffectLoadTask().CreateOne("Prefab/Effect/zhuangbeiqianghua/" + vInfo.EffectPathList[nIdx], addPar,
                OnLoadEquipStarEffect, objGo, vInfo));
        }
		
        /// <summary>
        /// The completion callback for AddEquipStarEffect. It places the loaded instance under
        /// "Model" plus the row's mount point, or destroys it if a child with the same effect name
        /// is already there. It then sets the row's light and rim shader values at index nIdx on
        /// the model's renderers. A param that is not a row, or a null instance, makes it return
        /// early. If the mount point is missing, the instance is left unparented but the shader
        /// step still runs.
        /// </summary>
        public static void OnLoadEquipStarEffect(string name, GameObject instGo, EffectLogic.AddEffectData addEffectData, System.Object param)
        {
            Shark.Tab_EquipStarEffect vInfo = param as Shark.Tab_EquipStarEffect;
            if (null == vInfo)
            {
                return;
            }

            if (instGo == null)
            {
                return;
            }
            
            // This index must match the one used to pick the prefab, because it selects both the
            // effect name and the colour values from the same row lists.
            int nIdx = (int)addEffectData._param;

            Transform oFindTrans = addEffectData._parentObj.transform.Find("Model" + vInfo.MountPoint);
            if (oFindTrans != null)
            {
                //4.12 解决挂点父节点动态添加孩子的时候自身发缩放，将原来判定修改为如果存在parent对象则只添加到挂点下面。下一个判定开始挂在身上的特效
                Transform desTransform = instGo.transform;

                // The name check keeps a single instance of each effect under a mount point when
                // the same effect is loaded twice.
                bool bIsDuplicate = false;
                for(int i = 0; i < oFindTrans.childCount; i++)
                {
                    if (oFindTrans.GetChild(i).name.Equals(vInfo.EffectPathList[nIdx]))
                    {
                        bIsDuplicate = true;
                        break;
                    }
                }
                if (bIsDuplicate == false)
                {
                    desTransform.parent = oFindTrans;
                    // The local transform is reset after parenting so the effect sits exactly on
                    // the mount point at unit scale and without rotation.
                    desTransform.localScale = Vector3.one;
                    desTransform.localPosition = Vector3.zero;
                    desTransform.localRotation = Quaternion.identity;
                }
                else
                {
                    UnityEngine.Object.DestroyObject(instGo);
                }
            }

            Transform oFindTrans1 = addEffectData._parentObj.transform.Find("Model");
            if (null == oFindTrans1)
            {
                return;
            }

            // The name of Model's first child decides the branch. If it contains CK, JK, LL or QK,
            // the whole model is tinted; otherwise child 0 is skipped and each later child is
            // tinted separately.
            string effectName = oFindTrans1.GetChild(0).name;
			
            if (effectName.Contains("CK") || effectName.Contains("JK") || effectName.Contains("LL") || effectName.Contains("QK"))
            {
                if (oFindTrans1 != null)
                {
                    Renderer[] m_meshArr = oFindTrans1.GetComponentsInChildren<Renderer>(true);
                    for (int i = 0; i < m_meshArr.Length; ++i)
                    {
                        // Each renderer is first reset to the same values OnEquipStarCountChange
                        // uses. It then gets the row's light colour and power and its rim colour,
                        // power and width for index nIdx.
                        m_meshArr[i].material.SetFloat("_LightPower", 0);
                        m_meshArr[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                    }
                    Renderer[] target = oFindTrans1.GetComponentsInChildren<Renderer>(true);
                    for (int i = 0; i < target.Length; ++i)
                    {
                        target[i].material.SetColor("_LightColor", UIManager.Instance().getColorByString(vInfo.LightColorList[nIdx]));
                        target[i].material.SetFloat("_LightPower", vInfo.LightPowerList[nIdx]);
                        target[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString(vInfo.RimbColorList[nIdx]));
                        target[i].material.SetFloat("_RimbPower", vInfo.RimbPowerList[nIdx]);
                        target[i].material.SetFloat("_RimbWidth", (float)vInfo.RimbWidthList[nIdx]);
                    }
                }
                return;
            }

            // The loop starts at 1, so in this branch the renderers under Model's first child keep
            // their current values.
            for (int i = 1; i < oFindTrans1.childCount; i++)
            {
                Transform oModelTrans = oFindTrans1.GetChild(i);
                if (oModelTrans != null)
                {
                    Renderer[] m_meshArr = oModelTrans.GetComponentsInChildren<Renderer>(true);
                    for(int n = 0;n<m_meshArr.Length;++n)
                    {
                        m_meshArr[n].material.SetFloat("_LightPower", 0);
                        m_meshArr[n].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                    }
                    Renderer[] target = oModelTrans.GetComponentsInChildren<Renderer>(true);
                    for (int n = 0; n < target.Length; ++n)
                    {
                        target[n].material.SetColor("_LightColor", UIManager.Instance().getColorByString(vInfo.LightColorList[nIdx]));
                        target[n].material.SetFloat("_LightPower", vInfo.LightPowerList[nIdx]);
                        target[n].material.SetColor("_RimbColor", UIManager.Instance().getColorByString(vInfo.RimbColorList[nIdx]));
                        target[n].material.SetFloat("_RimbPower", vInfo.RimbPowerList[nIdx]);
                        target[n].material.SetFloat("_RimbWidth", (float)vInfo.RimbWidthList[nIdx]);
                    }
                }
            }
        }
		
        /// <summary>
        /// Plays the effect row's EffectID through the model's own effect logic. A null model does
        /// nothing.
        /// </summary>
        public static void AddActivityAvatarEffect(ObjAnimModel objGo, Shark.Tab_Effect vInfo)
        {
            if (null != objGo)
            {
                EffectLogic.AddEffectData effectpar = new EffectLogic.AddEffectData(objGo.rootObj, vInfo, null, null, 0, 0);
                objGo.m_EffectLogic.PlayEffect(vInfo.EffectID, null, null, null);
            }
        }

        /// <summary>
        /// Picks the effect for id nId, using MenPai / 10 − 1 of the other player's data as the
        /// index into EffectIDList, and plays it without clearing existing effects first. Ids of 0
        /// or less, or missing rows, play nothing.
        /// </summary>
        public static void OnOtherPlayerActivityAvatarChange(ObjAnimModel objGo, Int32 nId)
        {
            if (nId <= 0)
            {
                return;
            }

            Shark.Tab_ActivityShowBase table = DataInstance<Shark.Tab_ActivityShowBase>.Instance.GetDataById(nId);
            if (null != table)
            {
                int nMenpaiIdx = GameManager.gameManager.OtherPlayerData.MenPai / 10 - 1;
                Shark.Tab_Effect vInfoNew = DataInstance<Shark.Tab_Effect>.Instance.GetDataById(table.EffectIDList[nMenpaiIdx]);
                if (null != vInfoNew)
                {
                    AddActivityAvatarEffect(objGo, vInfoNew);
                }
            }
        }
        /// <summary>
        /// Swaps activity-avatar effects from row nOld to row nNew, indexing each row's
        /// EffectIDList by ChangeJobId / 10 − 1. When both rows exist, the model's effects are
        /// cleared only if the old row's effect exists, and then the new effect plays. With no old
        /// row, the new effect simply plays. A new id of 0 or less, or a missing new row, changes
        /// nothing, so the old effect stays.
        /// </summary>
        public static void OnPlayerActivityAvatarChange(ObjAnimModel objGo, Int32 nOld, Int32 nNew)
        {
            if (nNew <= 0)
            {
                return;
            }

            Shark.Tab_ActivityShowBase vInfoOld = DataInstance<Shark.Tab_ActivityShowBase>.Instance.GetDataById(nOld);
            Shark.Tab_ActivityShowBase vInfoNew = DataInstance<Shark.Tab_ActivityShowBase>.Instance.GetDataById(nNew);
			int nMenpaiIdx = GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 - 1;
            if (null != vInfoOld)
            {
                if (null != vInfoNew)
                {
                    Shark.Tab_Effect vEffectOld = DataInstance<Shark.Tab_Effect>.Instance.GetDataById(vInfoOld.EffectIDList[nMenpaiIdx]);
                    if (null != vEffectOld)
                    {
                        if (null != objGo)
                        {
                            objGo.m_EffectLogic.ClearEffect();
                        }
                    }

                    Shark.Tab_Effect vInfoNewEffect = DataInstance<Shark.Tab_Effect>.Instance.GetDataById(vInfoNew.EffectIDList[nMenpaiIdx]);
                    if (null != vInfoNewEffect)
                    {
                        AddActivityAvatarEffect(objGo, vInfoNewEffect);
                    }
                }
            }
            else if(null !=vInfoNew)
            {
                Shark.Tab_Effect vInfoNewEffect = DataInstance<Shark.Tab_Effect>.Instance.GetDataById(vInfoNew.EffectIDList[nMenpaiIdx]);
                if (null != vInfoNewEffect)
                {
                    AddActivityAvatarEffect(objGo, vInfoNewEffect);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as OnPlayerActivityAvatarChange, but takes the effect from each
        /// row's single FakeObjShowId instead of the per-index EffectIDList.
        /// </summary>
        public static void OnActivityAvatarChange(ObjAnimModel objGo, Int32 nOld, Int32 nNew)
        {
            if (nNew <= 0)
            {
                return;
            }

            Shark.Tab_ActivityShowBase vInfoOld = DataInstance<Shark.Tab_ActivityShowBase>.Instance.GetDataById(nOld);
            Shark.Tab_ActivityShowBase vInfoNew = DataInstance<Shark.Tab_ActivityShowBase>.Instance.GetDataById(nNew);
            int nMenpaiIdx = GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 - 1;
            if (null != vInfoOld)
            {
                if (null != vInfoNew)
                {
                    Shark.Tab_Effect vEffectOld = DataInstance<Shark.Tab_Effect>.Instance.GetDataById(vInfoOld.FakeObjShowId);
                    if (null != vEffectOld)
                    {
                        if (null != objGo)
                        {
                            objGo.m_EffectLogic.ClearEffect();
                        }
                    }

                    Shark.Tab_Effect vInfoNewEffect = DataInstance<Shark.Tab_Effect>.Instance.GetDataById(vInfoNew.FakeObjShowId);
                    if (null != vInfoNewEffect)
                    {
                        AddActivityAvatarEffect(objGo, vInfoNewEffect);
                    }
                }
            }
            else if (null != vInfoNew)
            {
                Shark.Tab_Effect vInfoNewEffect = DataInstance<Shark.Tab_Effect>.Instance.GetDataById(vInfoNew.FakeObjShowId);
                if (null != vInfoNewEffect)
                {
                    AddActivityAvatarEffect(objGo, vInfoNewEffect);
                }
            }
        }

        /// <summary>
        /// Returns false for every call; no device check is made.
        /// </summary>
        public static bool IsIphoneX()
        {
		    return false;
        }

	/// <summary>
	/// Checks two conditions in order and shows at most one tip. A dead main player fails with tip
	/// 1133. Otherwise, being outside scene 999 without the IsInOtherWorld flag fails with tip
	/// 1134. Only when neither condition holds is the result true.
	/// </summary>
	public static bool CanGoBack()
        {
	    var can_go_back = true;	
			if (Singleton<ObjManager>.Instance.MainPlayer.IsDie())
                {
                    can_go_back = false;
                    MessageTipManager.ShowTips(1133);
                }
                else if (GameManager.gameManager.RunningScene != 999 && !GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.IsInOtherWorld)
                {
                    can_go_back = false;

                    MessageTipManager.ShowTips(1134);
                }
	    return can_go_back;
	}
        /// <summary>
        /// 是否在战斗场景
        ///  北邙圣冢
        /// </summary>
        /// <returns></returns>
        public static bool IsInOtherWorld(bool showTips = true)
    {
        // True when the running scene has a table row and either its Type is 7 or the player's
        // IsInOtherWorld flag is set. Without a row the result is false, even when the flag is
        // set. The tip shows only on a true result and only when showTips is set.
        var bIsOwSence = false;
        Shark.Tab_SceneClass scene = DataInstance<Shark.Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if(scene != null && (scene.Type == 7 ||  GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.IsInOtherWorld))
        {
            if (showTips)
            {
                MessageTipManager.ShowTips(99115);
            }
            bIsOwSence = true;
        }

        return bIsOwSence;
    }

        /// <summary>
        /// Running scene ids from 160 to 178 inclusive count.
        /// </summary>
        public static bool IsPrisonScene()
        {
            if (GameManager.gameManager.RunningScene > 159 && GameManager.gameManager.RunningScene <= 178)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds an instance of ttype through its public parameterless constructor and casts it to
        /// ComponentBase. A type that is not a ComponentBase throws InvalidCastException.
        /// </summary>
        public static ComponentBase Create(Type ttype,GameObject o = null)
        {
            ComponentBase cma =(ComponentBase)Activator.CreateInstance(ttype);
            return cma ;
        }
        /// <summary>
        /// An untyped overload that returns the new instance as object, without a cast.
        /// </summary>
        public static object Create(Type type)
        {
            return Activator.CreateInstance(type);
        }
        /// <summary>
        /// Returns the T on obj, adding one first when none is found, so the caller gets an
        /// attached component either way. The second lookup returns the component just added. T
        /// must be a Component type for AddComponent to accept it.
        /// </summary>
        public static T GetComponent<T>(GameObject obj)
        {
            T baseComponent = obj.GetComponent<T>();
            if (null == baseComponent)
            {
                obj.AddComponent(typeof(T));
            }
            baseComponent = obj.GetComponent<T>();
            return baseComponent;
        }
    }
