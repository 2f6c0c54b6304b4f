/*
 * Static helpers for a Unity game client. They cover component lookup, splitting delimited text by
 * a column-type list, color tags, time and large-number formatting with unit suffixes from
 * StrDictionary, conversion between server radians and Unity yaw, and file and folder utilities.
 * The effect methods share one flow: they read rows from Shark.DataInstance tables, turn a class
 * value into an index with value / 10 - 1, queue an asynchronous load through ABManager, and then
 * either attach the loaded instance in an OnLoad callback or recycle it. Scene predicates combine
 * hard-coded scene ids with Tab_SceneClass types. The only static state is m_startTime.
 */
using Games;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;

namespace ixlavo.hotfix
{
    /// <summary>
    /// Every member is static, so callers use Utils directly without creating an instance.
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// Epoch used by GetAnsiDateTime to turn a count of seconds into a DateTime. It is built
        /// with Kind Unspecified, and because the field is public and mutable, reassigning it
        /// shifts every time that method converts afterwards.
        /// </summary>
        public static DateTime m_startTime = new DateTime(1970, 1, 1);

        /// <summary>
        /// Returns the component of type T on obj, adding one first if none exists. Unlike
        /// AddComponent below, it always calls GetComponent a second time, even when the first
        /// lookup already found the component.
        /// </summary>
        public static T GetComponent<T>(GameObject obj)
        {
            T result = obj.GetComponent<T>();
            if (result == null)
            {
                // Uses the Type overload of AddComponent because T carries no Component
                // constraint, so the generic AddComponent<T> cannot be called here.
                obj.AddComponent(typeof(T));
            }
            // Reads the component again so that a freshly added one is the value returned.
            result = obj.GetComponent<T>();
            return result;
        }

        /// <summary>
        /// Returns the existing T, or adds one and returns it. The second lookup runs only when the
        /// first lookup found nothing.
        /// </summary>
        public static T AddComponent<T>(GameObject obj)
        {
            T t = obj.GetComponent<T>();
            if (t == null)
            {
                obj.AddComponent(typeof(T));
                t = obj.GetComponent<T>();
            }
            return t;
        }

        /// <summary>
        /// Splits str at each occurrence of regix into one field per entry of nTypeList. An empty
        /// field becomes "--" when its type is not "string" (compared case-insensitively) and an
        /// empty string when it is. Example: "a,,b" with types int, int, string and separator ","
        /// gives "a", "--", "b". A null or empty str returns null. Fewer fields than types leaves
        /// the remaining slots null.
        /// </summary>
        public static string[] MySplit(string str, string[] nTypeList, string regix)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            // The array length is fixed by the type list, so the input must not hold more fields
            // than there are types, or count runs past the end of the array.
            string[] fields = new string[nTypeList.Length];
            int count = 0;
            int i = 0;
            // Uses <= so that the pass after a trailing separator, where i equals the length,
            // still runs. That pass records the empty last field, for example the "--" in "a,"
            // when the types are int, int.
            while (i <= str.Length)
            {
                int sepPos = str.IndexOf(regix, i);
                if (sepPos < 0)
                {
                    string lastField = str.Substring(i);
                    // The last field is the text after the final separator. Emptiness there
                    // follows the same rule as for the middle fields.
                    if (string.IsNullOrEmpty(lastField) && nTypeList[count].ToLower() != "string")
                    {
                        fields[count++] = "--";
                        break;
                    }
                    fields[count++] = lastField;
                    break;
                }
                else if (i == sepPos)
                {
                    // The separator sits exactly at i, so the field between two adjacent
                    // separators (or before a leading separator) is empty.
                    if (nTypeList[count].ToLower() != "string")
                    {
                        fields[count++] = "--";
                    }
                    else
                    {
                        fields[count++] = string.Empty;
                    }
                }
                else
                {
                    fields[count++] = str.Substring(i, sepPos - i);
                }
                // Moves one character past the start of the separator, which steps over a
                // single-character separator.
                i = sepPos + 1;
            }
            return fields;
        }

        /// <summary>
        /// Clones resObject under parentObject and returns the clone with a zero local position and
        /// unit local scale, renamed when a name is given. Returns null without cloning if either
        /// object is null. Rotation is left as it was after parenting.
        /// </summary>
        public static GameObject BindObjToParent(GameObject resObject, GameObject parentObject, string name = null)
        {
            if (null == resObject || null == parentObject)
            {
                return null;
            }
            GameObject gameObject = GameObject.Instantiate<GameObject>(resObject);
            // Setting transform.parent keeps the world position, so the next line must reset
            // localPosition to place the clone at the parent's origin.
            gameObject.transform.parent = parentObject.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            if (name != null)
            {
                gameObject.name = name;
            }
            return gameObject;
        }

        /// <summary>
        /// Parses "RRGGBB", or the bracketed "[RRGGBB]" form produced by GetItemNameColor and
        /// GetFellowNameColor, into a Color with alpha 1. Example: "[FF8000]" becomes "FF8000",
        /// which gives 255, 128, 0, or (1, 0.502, 0). Any other length falls through and gives
        /// black.
        /// </summary>
        public static Color GetColorByString(string strColor)
        {
            int red = 0;
            int green = 0;
            int blue = 0;
            // Removes the brackets only when the string is exactly eight characters long, with "["
            // first and "]" last.
            if (strColor.Length == 8 && strColor.IndexOf("[") == 0 && strColor.IndexOf("]") == 7)
            {
                strColor = strColor.Substring(1, 6);
            }
            if (strColor.Length == 6)
            {
                string redHex = strColor[0].ToString() + strColor[1].ToString();
                string greenHex = strColor[2].ToString() + strColor[3].ToString();
                string blueHex = strColor[4].ToString() + strColor[5].ToString();
                // Convert.ToInt32 with base 16 throws FormatException for a pair that is not valid
                // hex, so a six-character string that is not hex does not fall back to black.
                red = Convert.ToInt32(redHex, 16);
                green = Convert.ToInt32(greenHex, 16);
                blue = Convert.ToInt32(blueHex, 16);
            }
            // Divides by 255 to map each channel from 0–255 into Unity's 0–1 range. The
            // three-argument Color constructor sets alpha to 1.
            return new Color((float)red / 255f, (float)green / 255f, (float)blue / 255f);
        }

        /// <summary>
        /// Maps item quality 1–5 to a bracketed hex color tag. Any other quality gets the same tag
        /// as quality 1.
        /// </summary>
        public static string GetItemNameColor(int nQuality)
        {
            string result = "[FFFFFF]";
            switch (nQuality)
            {
                case 1:
                    result = "[FFFFFF]";
                    break;
                case 2:
                    result = "[399FF6]";
                    break;
                case 3:
                    result = "[C042DC]";
                    break;
                case 4:
                    result = "[FF7800]";
                    break;
                case 5:
                    result = "[FF0A0A]";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps fellow quality 0–4 to a bracketed hex color tag. The range starts at 0 here, not at
        /// 1 as in GetItemNameColor, and unknown values get the same tag as quality 0.
        /// </summary>
        public static string GetFellowNameColor(int nQuality)
        {
            string result = "[FFFFFF]";
            switch (nQuality)
            {
                case 0:
                    result = "[FFFFFF]";
                    break;
                case 1:
                    result = "[33CC66]";
                    break;
                case 2:
                    result = "[33CCFF]";
                    break;
                case 3:
                    result = "[CC66FF]";
                    break;
                case 4:
                    result = "[FF9933]";
                    break;
            }
            return result;
        }

        /// <summary>
        /// True when "[em=" occurs and a "]" follows somewhere after its first occurrence. Example:
        /// "]x[em=1" is false because the only "]" comes before the tag.
        /// </summary>
        public static bool IsContainEmotion(string text)
        {
            return text.Contains("[em=") && text.Substring(text.IndexOf("[em=")).Contains("]");
        }

        /// <summary>
        /// Checks only that both tags occur somewhere in the text. Their order and nesting are not
        /// checked.
        /// </summary>
        public static bool IsContainChatLink(string text)
        {
            return text.Contains("<a>") && text.Contains("</a>");
        }

        /// <summary>
        /// Counts display width: each UTF-16 unit below U+0080 counts 1 and any other counts 2.
        /// Example: "ab中" gives 4. A character outside the BMP is two UTF-16 units and therefore
        /// counts 4.
        /// </summary>
        public static int GetStrCharNum(string text)
        {
            int count = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] < '\u0080')
                {
                    count++;
                }
                else
                {
                    count += 2;
                }
            }
            return count;
        }

        /// <summary>
        /// Converts the width from GetStrCharNum into wide-character units, rounding up. Example:
        /// "abc" has width 3, and 3 / 2 = 1.5 rounds up to 2.
        /// </summary>
        public static int GetStrTextNum(string text)
        {
            return Mathf.CeilToInt((float)Utils.GetStrCharNum(text) / 2f);
        }

        /// <summary>
        /// Truncates text to a width budget of 2 * num, using the same 1-or-2 weighting as
        /// GetStrCharNum. Text that fits within the budget is returned unchanged.
        /// </summary>
        public static string GetStrTextWithNum(string text, int num)
        {
            int charCount = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] < '\u0080')
                {
                    charCount++;
                }
                else
                {
                    charCount += 2;
                }
                // The budget is 2*num units. If it is hit exactly, the character that hits
                // it is kept. Example: num 2 on "ab中d" returns "ab中".
                if (charCount == 2 * num)
                {
                    if (text[i] < '\u0080')
                    {
                        text = text.Substring(0, i + 1);
                        break;
                    }
                    text = text.Substring(0, i + 1);
                    break;
                }
                else
                {
                    if (charCount > 2 * num)
                    {
                        // A wide character that would overshoot the budget is dropped whole.
                        // Example: num 2 on "abc中" reaches width 5 at 中 and keeps "abc".
                        // Shortening text to i characters also ends the loop, because the next
                        // index lies past the new length.
                        text = text.Substring(0, i);
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// Writes the seconds in timeDiff to label as hh:mm:ss. A null label is ignored, and zero
        /// or negative values show all zeros.
        /// </summary>
        public static void SetTimeDiffToLabel(UILabel label, int timeDiff)
        {
            if (label == null)
            {
                return;
            }
            if (timeDiff <= 0)
            {
                label.text = "00:00:00";
                return;
            }
            // Hours are not wrapped at 24 and may use more than two digits. Example: 90061 gives
            // 25:01:01, and 360000 gives 100:00:00.
            label.text = string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}", timeDiff / 3600, timeDiff % 3600 / 60, timeDiff % 60);
        }

        /// <summary>
        /// Same hh:mm:ss formatting as SetTimeDiffToLabel, but returned as a string instead of
        /// assigned to a label.
        /// </summary>
        public static string GetTimeDiffFormatString(int timeDiff)
        {
            if (timeDiff <= 0)
            {
                return "00:00:00";
            }
            return string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}", timeDiff / 3600, timeDiff % 3600 / 60, timeDiff % 60);
        }

        /// <summary>
        /// Long overload, so durations beyond the int range format the same way.
        /// </summary>
        public static string GetTimeDiffFormatString(long timeDiff)
        {
            if (timeDiff <= 0L)
            {
                return "00:00:00";
            }
            return string.Format("{0,2:D2}:{1,2:D2}:{2,2:D2}", timeDiff / 3600L, timeDiff % 3600L / 60L, timeDiff % 60L);
        }

        /// <summary>
        /// Destroys every child of grid immediately, then detaches whatever is left. A null grid is
        /// ignored.
        /// </summary>
        public static void CleanGrid(GameObject grid)
        {
            if (null == grid)
            {
                return;
            }
            // Iterates from the last child down, because DestroyImmediate removes each child at
            // once and would otherwise shift the indices still to be visited.
            for (int i = grid.transform.childCount - 1; i >= 0; i--)
            {
                UnityEngine.Object.DestroyImmediate(grid.transform.GetChild(i).gameObject);
            }
            grid.transform.DetachChildren();
        }

        /// <summary>
        /// Turns a server direction in radians into a Unity rotation about Y, using yaw in degrees
        /// = 90 − radians × 180/π. Example: 0 rad gives 90°, and π/2 gives 0°.
        /// </summary>
        public static Quaternion DirServerToClient(float rad)
        {
            return Quaternion.Euler(0f, 90f - rad * 180f / 3.1415926f, 0f);
        }

        /// <summary>
        /// Inverse of DirServerToClient: π/2 − yaw in radians. Because eulerAngles.y lies in [0,
        /// 360), the result can be negative. Example: yaw 270 gives −π, which NormaliseDirection
        /// can bring into range.
        /// </summary>
        public static float DirClientToServer(Quaternion rotate)
        {
            return 1.5707964f - rotate.eulerAngles.y * 3.1415926f / 180f;
        }

        /// <summary>
        /// Brings an angle in radians into [0, 2π] by adding or removing whole turns. Values
        /// already in range are returned unchanged.
        /// </summary>
        public static float NormaliseDirection(float fDirection)
        {
            float twoPi = 6.2831855f;
            float result = fDirection;
            if (result >= twoPi)
            {
                // Removes whole turns using the truncated quotient. Example: 7.0 − 1 × 6.2831855 =
                // 0.7168. The clamps that follow keep float rounding inside the range.
                result -= (float)((int)(fDirection / twoPi)) * twoPi;
                result = ((result <= 0f) ? 0f : result);
                result = ((result >= twoPi) ? twoPi : result);
            }
            else if (result < 0f)
            {
                // Adds one more turn than the truncated quotient so the result becomes
                // non-negative. Example: −1 + 2π = 5.283. For exactly −2π the two added turns give
                // 2π, which the clamp keeps as 2π, not 0.
                result += (float)((int)(-(fDirection / twoPi)) + 1) * twoPi;
                result = ((result <= 0f) ? 0f : result);
                result = ((result >= twoPi) ? twoPi : result);
            }
            return result;
        }

        /// <summary>
        /// Returns the directory for bundled streaming assets: dataPath plus "/Raw" on iPhone, and
        /// Application.streamingAssetsPath on Android and every other platform.
        /// </summary>
        public static string GetStreamingAssetPath()
        {
            string result = string.Empty;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                result = Application.dataPath + "/Raw";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                result = Application.streamingAssetsPath;
            }
            else
            {
                result = Application.streamingAssetsPath;
            }
            return result;
        }

        /// <summary>
        /// Makes sure the directory for targetPath exists, creating each missing level from the
        /// root down. A path whose last segment contains a dot is treated as a file, so its parent
        /// is used instead.
        /// </summary>
        public static void CheckTargetPath(string targetPath)
        {
            // Normalizes to forward slashes so that the dot and slash searches and the split below
            // treat Windows-style input the same way.
            targetPath = targetPath.Replace('\\', '/');
            int dotIndex = targetPath.LastIndexOf('.');
            int slashIndex = targetPath.LastIndexOf('/');
            // Example: "a/b/c.txt" has its last dot after its last slash, so it is cut back to
            // "a/b". "a/b.c/d" keeps its full path because the last slash comes after the dot.
            if (dotIndex > 0 && slashIndex < dotIndex)
            {
                targetPath = targetPath.Substring(0, slashIndex);
            }
            if (Directory.Exists(targetPath))
            {
                return;
            }
            string[] parts = targetPath.Split(new char[]
            {
                '/'
            });
            string partPath = string.Empty;
            int i = 0;
            int partCount = parts.Length;
            while (i < partCount)
            {
                // Builds the path one segment at a time. For an absolute path the first segment is
                // empty, so the first prefix is "/".
                partPath = partPath + parts[i] + "/";
                if (!Directory.Exists(partPath))
                {
                    Directory.CreateDirectory(partPath);
                }
                i++;
            }
        }

        /// <summary>
        /// Clears the button's existing onClick delegates before adding callback, so repeated calls
        /// leave only the latest callback and do not stack.
        /// </summary>
        internal static void RegistButtonOnClickEnvent(UIButton uIButton, EventDelegate.Callback callback)
        {
            uIButton.onClick.Clear();
            uIButton.onClick.Add(new EventDelegate(callback));
        }

        /// <summary>
        /// Recursively deletes path: the files first, then each subdirectory through this same
        /// method, then the folder itself. Does nothing if the folder is missing.
        /// </summary>
        public static void DeleteFolder(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            LogModule.DebugLog("del folder" + path);
            string[] files = Directory.GetFiles(path);
            for (int i = 0; i < files.Length; i++)
            {
                File.Delete(files[i]);
            }
            string[] directories = Directory.GetDirectories(path);
            for (int i = 0; i < directories.Length; i++)
            {
                Utils.DeleteFolder(directories[i]);
            }
            // Directory.Delete without the recursive flag needs an empty folder, which the two
            // loops above produce.
            Directory.Delete(path);
        }

        /// <summary>
        /// Deletes only the files directly in path. Subdirectories and the folder itself stay. Does
        /// nothing if the folder is missing.
        /// </summary>
        public static void DltAllFiles(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            string[] files = Directory.GetFiles(path);
            for (int i = 0; i < files.Length; i++)
            {
                File.Delete(files[i]);
            }
        }

        /// <summary>
        /// Copies the top-level files of srcPath into distPath, overwriting same-named files.
        /// Subdirectories are not copied, and a missing source does nothing.
        /// </summary>
        public static void CopyPathFile(string srcPath, string distPath)
        {
            if (!Directory.Exists(srcPath))
            {
                return;
            }
            Utils.CheckTargetPath(distPath);
            string[] files = Directory.GetFiles(srcPath);
            for (int i = 0; i < files.Length; i++)
            {
                // The third argument, true, lets File.Copy replace an existing destination file
                // instead of throwing.
                File.Copy(files[i], distPath + "/" + Path.GetFileName(files[i]), true);
            }
        }

        /// <summary>
        /// Hashes the file's bytes with MD5 and returns 32 uppercase hex characters. Any exception
        /// is logged and yields an empty string, so callers should treat "" as a failure.
        /// </summary>
        public static string GetMD5Hash(string pathName)
        {
            string result = string.Empty;
            MD5 md = new MD5CryptoServiceProvider();
            try
            {
                // FileShare.ReadWrite allows the file to be hashed while another handle has it
                // open for writing.
                FileStream fileStream = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                byte[] value = md.ComputeHash(fileStream);
                fileStream.Close();
                // BitConverter.ToString separates the bytes with dashes, so removing them gives
                // the compact hex form.
                result = BitConverter.ToString(value).Replace("-", string.Empty);
            }
            catch (Exception ex)
            {
                LogModule.ErrorLog("read md5 file error :" + pathName + " e: " + ex.ToString(), new object[0]);
            }
            return result;
        }

        /// <summary>
        /// Plays the background music for a Tab_Sounds row, using its fade times. Returns silently
        /// if there is no SoundManager or no row for the id.
        /// </summary>
        public static void PlaySceneMusic(int nSoundID)
        {
            if (null == GameManager.gameManager.SoundManager)
            {
                return;
            }
            Tab_Sounds dataById = Shark.DataInstance<Tab_Sounds>.Instance.GetDataById(nSoundID);
            if (dataById == null)
            {
                return;
            }
            // Actual playback depends on the music preference being 1, but the state-change event
            // below fires with true either way.
            if (PlayerPreferenceData.SystemMusic == 1)
            {
                GameManager.gameManager.SoundManager.PlayBGMusic(nSoundID, dataById.FadeOutTime, dataById.FadeInTime);
            }
            // Listeners to SceneMusicStateChange hear true even when the preference stopped
            // playback.
            CEventManager.Instance.FireEvent<bool>(EEventType.SceneMusicStateChange, true);
        }

        /// <summary>
        /// Stops background music with no fade if it is enabled. The false state event fires
        /// whenever a SoundManager exists.
        /// </summary>
        public static void StopSceneMusic()
        {
            if (null == GameManager.gameManager.SoundManager)
            {
                return;
            }
            if (GameManager.gameManager.SoundManager.EnableBGM)
            {
                GameManager.gameManager.SoundManager.StopBGM(0f);
            }
            CEventManager.Instance.FireEvent<bool>(EEventType.SceneMusicStateChange, false);
        }

        /// <summary>
        /// Extracts len decimal digits of src starting at digit position start, where 0 is the ones
        /// place. Example: src 123456, start 2, len 3 gives 4 + 30 + 200 = 234. Returns −1 if start
        /// is outside 0–9 or len is below 1.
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
            int result = 0;
            for (int i = 0; i < len; i++)
            {
                // Takes digit (start + i) of src and places it at position i of the result.
                result += src / (int)Mathf.Pow(10f, (float)(start + i)) % 10 * (int)Mathf.Pow(10f, (float)i);
            }
            return result;
        }

        /// <summary>
        /// Writes val into the len digits of src beginning at position start, updating src in
        /// place. Example: src 123456, start 2, len 2, val 78 becomes 127856. Returns false with
        /// src unchanged when the arguments are invalid.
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
            // Rejects any val that needs more than len digits, for example 100 with len 2.
            if ((float)val >= Mathf.Pow(10f, (float)len))
            {
                return false;
            }
            for (int i = 0; i < len; i++)
            {
                // Subtracts the old digit at position start+i, then adds digit i of val at the
                // same position. Example, first step of the case above: 123456 − 400 + 800 =
                // 123856.
                src -= src / (int)Mathf.Pow(10f, (float)(start + i)) % 10 * (int)Mathf.Pow(10f, (float)(start + i));
                src += val / (int)Mathf.Pow(10f, (float)i) % 10 * (int)Mathf.Pow(10f, (float)(start + i));
            }
            return true;
        }

        /// <summary>
        /// Reads the whole file and parses it as an int. Returns false with retInt 0 if the file is
        /// missing, the text does not parse, or any exception is thrown. Exceptions and parse
        /// failures are logged.
        /// </summary>
        public static bool GetFileInt(string path, out int retInt)
        {
            bool result;
            try
            {
                if (!File.Exists(path))
                {
                    retInt = 0;
                    result = false;
                }
                else
                {
                    string s;
                    using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(fileStream))
                        {
                            s = streamReader.ReadToEnd();
                        }
                    }
                    // int.TryParse with default styles accepts surrounding whitespace, so the
                    // trailing newline that WriteStringToFile appends still parses. On failure
                    // TryParse sets retInt to 0.
                    if (!int.TryParse(s, out retInt))
                    {
                        LogModule.ErrorLog("parse int error path:" + path, new object[0]);
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogModule.ErrorLog(ex.ToString(), new object[0]);
                retInt = 0;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the whole file as a string, or an empty string if the file is missing or reading
        /// throws. Exceptions are swallowed without logging. The text is returned as read,
        /// including any trailing newline.
        /// </summary>
        public static string GetFileString(string path)
        {
            string result = "";
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(fileStream))
                        {
                            result = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Creates or truncates path and writes text followed by a line terminator. Returns false
        /// and logs if anything throws, for example when the directory does not exist;
        /// CheckTargetPath can create it first.
        /// </summary>
        public static bool WriteStringToFile(string path, string text)
        {
            bool result;
            try
            {
                // FileMode.Create replaces any existing content rather than appending.
                using (FileStream fileStream = new FileStream(path, FileMode.Create))
                {
                    using (StreamWriter streamWriter = new StreamWriter(fileStream))
                    {
                        streamWriter.WriteLine(text);
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                LogModule.ErrorLog(ex.ToString(), new object[0]);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Converts a count of seconds since m_startTime to local time. One second is 10,000,000
        /// ticks, so 86400 lands one day after the epoch before the time-zone shift.
        /// </summary>
        public static DateTime GetAnsiDateTime(int seconds)
        {
            // The Unspecified kind makes ToLocalTime treat the value as UTC and shift it by the
            // local offset.
            DateTime dateTime = new DateTime((long)seconds * 10000000L + Utils.m_startTime.Ticks, DateTimeKind.Unspecified);
            return dateTime.ToLocalTime();
        }

        /// <summary>
        /// Maps each of the four MenPai values to a head sprite name. Any other value returns null.
        /// </summary>
        public static string GetHeadNameByMenPai(Games.GlobeDefine.CharacterDefine.MenPai MenPai)
        {
            string result = null;
            switch (MenPai)
            {
                case Games.GlobeDefine.CharacterDefine.MenPai.MenPai_FeiYun:
                    result = "head-feiyun";
                    break;
                case Games.GlobeDefine.CharacterDefine.MenPai.MenPai_ShenFeng:
                    result = "head-shenfeng";
                    break;
                case Games.GlobeDefine.CharacterDefine.MenPai.MenPai_DuanQing:
                    result = "head-duanqing";
                    break;
                case Games.GlobeDefine.CharacterDefine.MenPai.MenPai_MengWu:
                    result = "head-mengwu";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Passes zero seconds to GetAnsiDateTime, so the result is m_startTime shifted to local
        /// time.
        /// </summary>
        public static DateTime GetServerDateTime()
        {
            return Utils.GetAnsiDateTime(0);
        }

        /// <summary>
        /// Maps a money type to its icon sprite name. Types not listed here, such as MONEY_COPPER,
        /// give an empty string. ROLEVALUE and BINDROLEVALUE share a sprite, as do CONTRIBUTE and
        /// SCOIN.
        /// </summary>
        public static string GetMoneyIcon(Shark.MONEYTYPE type)
        {
            string result = "";
            switch (type)
            {
                case Shark.MONEYTYPE.MONEY_SILVER:
                    result = "gold_001";
                    break;
                case Shark.MONEYTYPE.MONEY_GOLD:
                    result = "gold_003";
                    break;
                case Shark.MONEYTYPE.MONEY_BANDGOLD:
                    result = "gold_005";
                    break;
                case Shark.MONEYTYPE.MONEY_ROLEVALUE:
                    result = "gold_008";
                    break;
                case Shark.MONEYTYPE.MONEY_CONTRIBUTE:
                    result = "gold_010";
                    break;
                case Shark.MONEYTYPE.MONEY_BINDROLEVALUE:
                    result = "gold_008";
                    break;
                case Shark.MONEYTYPE.MONEY_MENPAIGONGXUN:
                    result = "gold_009";
                    break;
                case Shark.MONEYTYPE.MONEY_DOUFA:
                    result = "gold_012";
                    break;
                case Shark.MONEYTYPE.MONEY_SCOIN:
                    result = "gold_010";
                    break;
                case Shark.MONEYTYPE.MONEY_SCOREGIFTGIVE:
                    result = "gold_013";
                    break;
                case Shark.MONEYTYPE.MONEY_REPUTATION:
                    result = "gold_007";
                    break;
                case Shark.MONEYTYPE.MONEY_SCOREVIP:
                    result = "gold_015";
                    break;
                case Shark.MONEYTYPE.MONEY_PKPOINT:
                    result = "gold_017";
                    break;
                case Shark.MONEYTYPE.MONEY_PVPPOINT:
                    result = "gold_016";
                    break;
                case Shark.MONEYTYPE.MONEY_WORLDGIFTSCOREGIVE:
                    result = "gold_019";
                    break;
                case Shark.MONEYTYPE.MONEY_WORLDGIFTSCOREEXCHANGE:
                    result = "gold_020";
                    break;
                case Shark.MONEYTYPE.MONEY_GUILDCONTRIBUTION:
                    result = "gold_021";
                    break;
                case Shark.MONEYTYPE.MONEY_GLORYPOINT:
                    result = "gold_023";
                    break;
                case Shark.MONEYTYPE.MONEY_REALGODEXP:
                    result = "gold_028";
                    break;
                case Shark.MONEYTYPE.MONEY_FUNNYSERVERSCORE:
                    result = "gold_029";
                    break;
                case Shark.MONEYTYPE.MONEY_HAKIEXP:
                    result = "gold_030";
                    break;
                case Shark.MONEYTYPE.MONEY_BOSSTOEKN:
                    result = "gold_031";
                    break;
                case Shark.MONEYTYPE.MONEY_BUILDDEVELOP:
                    result = "gold_032";
                    break;
                case Shark.MONEYTYPE.MONEY_GULID_EXPLOIT:
                    result = "gold_033";
                    break;
                case Shark.MONEYTYPE.MONEY_INTEGRITY:
                    result = "gold_034";
                    break;
                case Shark.MONEYTYPE.MONEY_PARTNERSHARD:
                    result = "gold_035";
                    break;
                case Shark.MONEYTYPE.MONEY_RANDOMBATTLEPOPICON:
                    result = "gold_036";
                    break;
                case Shark.MONEYTYPE.MONEY_RANDOMBATTLEPOINT:
                    result = "gold_037";
                    break;
                case Shark.MONEYTYPE.MONEY_TREASURYSCORE:
                    result = "gold_038";
                    break;
                case Shark.MONEYTYPE.MONEY_SPECIAL_TOKEN:
                    result = "gold_039";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Resolves a money type to its localized display name through StrDictionary. Unlisted
        /// types give an empty string. This switch covers MONEY_COPPER, which has no icon, but has
        /// no case for REALGODEXP or FUNNYSERVERSCORE, which do have icons.
        /// </summary>
        public static string GetMoneyName(Shark.MONEYTYPE type)
        {
            string result = "";
            switch (type)
            {
                case Shark.MONEYTYPE.MONEY_COPPER:
                    result = StrDictionary.GetClientDictionaryString("#{11306}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_SILVER:
                    result = StrDictionary.GetClientDictionaryString("#{11305}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_GOLD:
                    result = StrDictionary.GetClientDictionaryString("#{11307}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_BANDGOLD:
                    result = StrDictionary.GetClientDictionaryString("#{11308}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_CONTRIBUTE:
                    result = StrDictionary.GetClientDictionaryString("#{11310}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_BINDROLEVALUE:
                    result = StrDictionary.GetClientDictionaryString("#{11318}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_ROLEVALUE:
                    result = StrDictionary.GetClientDictionaryString("#{11316}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_MENPAIGONGXUN:
                    result = StrDictionary.GetClientDictionaryString("#{20037}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_DOUFA:
                    result = StrDictionary.GetClientDictionaryString("#{11311}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_SCOIN:
                    result = StrDictionary.GetClientDictionaryString("#{11312}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_REPUTATION:
                    result = StrDictionary.GetClientDictionaryString("#{11317}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_SCOREGIFTGIVE:
                    result = StrDictionary.GetClientDictionaryString("#{50206}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_SCOREVIP:
                    result = StrDictionary.GetClientDictionaryString("#{11319}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_PKPOINT:
                    result = StrDictionary.GetClientDictionaryString("#{11320}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_PVPPOINT:
                    result = StrDictionary.GetClientDictionaryString("#{11321}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_WORLDGIFTSCOREGIVE:
                    result = StrDictionary.GetClientDictionaryString("#{11322}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_WORLDGIFTSCOREEXCHANGE:
                    result = StrDictionary.GetClientDictionaryString("#{11323}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_GUILDCONTRIBUTION:
                    result = StrDictionary.GetClientDictionaryString("#{11324}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_GLORYPOINT:
                    result = StrDictionary.GetClientDictionaryString("#{13510}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_HAKIEXP:
                    result = StrDictionary.GetClientDictionaryString("#{11326}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_BOSSTOEKN:
                    result = StrDictionary.GetClientDictionaryString("#{11327}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_BUILDDEVELOP:
                    result = StrDictionary.GetClientDictionaryString("#{11328}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_GULID_EXPLOIT:
                    result = StrDictionary.GetClientDictionaryString("#{11329}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_INTEGRITY:
                    result = StrDictionary.GetClientDictionaryString("#{11331}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_PARTNERSHARD:
                    result = StrDictionary.GetClientDictionaryString("#{11332}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_RANDOMBATTLEPOPICON:
                    result = StrDictionary.GetClientDictionaryString("#{11333}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_RANDOMBATTLEPOINT:
                    result = StrDictionary.GetClientDictionaryString("#{11334}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_TREASURYSCORE:
                    result = StrDictionary.GetClientDictionaryString("#{11335}", new object[0]);
                    break;
                case Shark.MONEYTYPE.MONEY_SPECIAL_TOKEN:
                    result = StrDictionary.GetClientDictionaryString("#{11337}", new object[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps twelve money types to the item id shown for them. Every other type, including
        /// BINDROLEVALUE, returns −1.
        /// </summary>
        public static int GetMoneyShowItemId(Shark.MONEYTYPE type)
        {
            int result = -1;
            switch (type)
            {
                case Shark.MONEYTYPE.MONEY_SILVER:
                    result = 150000010;
                    break;
                case Shark.MONEYTYPE.MONEY_GOLD:
                    result = 150000009;
                    break;
                case Shark.MONEYTYPE.MONEY_BANDGOLD:
                    result = 150000011;
                    break;
                case Shark.MONEYTYPE.MONEY_ROLEVALUE:
                    result = 150000013;
                    break;
                case Shark.MONEYTYPE.MONEY_CONTRIBUTE:
                    result = 150000012;
                    break;
                case Shark.MONEYTYPE.MONEY_MENPAIGONGXUN:
                    result = 150000014;
                    break;
                case Shark.MONEYTYPE.MONEY_DOUFA:
                    result = 150000015;
                    break;
                case Shark.MONEYTYPE.MONEY_SCOREGIFTGIVE:
                    result = 150000018;
                    break;
                case Shark.MONEYTYPE.MONEY_REPUTATION:
                    result = 160000009;
                    break;
                case Shark.MONEYTYPE.MONEY_SCOREVIP:
                    result = 160000030;
                    break;
                case Shark.MONEYTYPE.MONEY_PKPOINT:
                    result = 160000023;
                    break;
                case Shark.MONEYTYPE.MONEY_PVPPOINT:
                    result = 160000029;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Always returns false; it reads no input or state.
        /// </summary>
        public static bool IsIosPingShen()
        {
            return false;
        }

        /// <summary>
        /// Maps quality 1–6 to its localized name. Any other value gets the name for quality 1.
        /// </summary>
        public static string GetQualityName(int nQuality)
        {
            switch (nQuality)
            {
                case 1:
                    return StrDictionary.GetClientDictionaryString("#{1672006}", new object[0]);
                case 2:
                    return StrDictionary.GetClientDictionaryString("#{1672007}", new object[0]);
                case 3:
                    return StrDictionary.GetClientDictionaryString("#{1672008}", new object[0]);
                case 4:
                    return StrDictionary.GetClientDictionaryString("#{1672009}", new object[0]);
                case 5:
                    return StrDictionary.GetClientDictionaryString("#{1672010}", new object[0]);
                case 6:
                    return StrDictionary.GetClientDictionaryString("#{1672011}", new object[0]);
            }
            return StrDictionary.GetClientDictionaryString("#{1672006}", new object[0]);
        }

        /// <summary>
        /// Maps a MenPai value of 10, 20, 30 or 40 to a team sprite name, and anything else to
        /// null. These are the multiples of 10 that value / 10 − 1 elsewhere turns into indices
        /// 0–3.
        /// </summary>
        public static string GetTeamMemPaiSprite(int nMenPai)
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
        /// Maps quality 2–5 to its localized name. Any other value, including 1, gets the name for
        /// quality 2.
        /// </summary>
        public static string GetStarSoulQuality(int nQuality)
        {
            switch (nQuality)
            {
                case 2:
                    return StrDictionary.GetClientDictionaryString("#{1669016}", new object[0]);
                case 3:
                    return StrDictionary.GetClientDictionaryString("#{1669017}", new object[0]);
                case 4:
                    return StrDictionary.GetClientDictionaryString("#{1669018}", new object[0]);
                case 5:
                    return StrDictionary.GetClientDictionaryString("#{1669019}", new object[0]);
            }
            return StrDictionary.GetClientDictionaryString("#{1669016}", new object[0]);
        }

        /// <summary>
        /// Collects every T below transform, depth first and parent before its children, appending
        /// to the caller's list without clearing it. The starting transform itself is not checked.
        /// Inactive children are visited too.
        /// </summary>
        public static void GetComponentInChilds<T>(Transform transform, List<T> list) where T : Component
        {
            T component = default(T);
            int i = 0;
            while (i < transform.childCount)
            {
                Transform child = transform.GetChild(i);
                component = child.GetComponent<T>();
                // Uses UnityEngine.Object's bool conversion, so a missing or destroyed component
                // is skipped.
                if (component)
                {
                    list.Add(component);
                }
                Utils.GetComponentInChilds<T>(child, list);
                i++;
            }
        }

        /// <summary>
        /// Maps a ZhiYe value of 10–40 to a mount bind-point path with a leading slash, so that
        /// "Model" + result forms paths such as "Model/zuoqi_guadian_CK" as used in
        /// OnEquipStarCountChange. Any other value returns an empty string.
        /// </summary>
        public static string GetBindPointByZhiYe(int nId)
        {
            string result = "";
            switch (nId)
            {
                case 10:
                    result = "/zuoqi_guadian_QK";
                    break;
                case 20:
                    result = "/zuoqi_guadian_JK";
                    break;
                case 30:
                    result = "/zuoqi_guadian_CK";
                    break;
                case 40:
                    result = "/zuoqi_guadian_LL";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Builds a duration from whole seconds, appending a localized hours, minutes and seconds
        /// part. Each dictionary string is resolved with its number before being appended. Example:
        /// 3605 gives only the hours part (1) and the seconds part (5).
        /// </summary>
        public static string GetTimeStrBySec(int nSecs)
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            int hours = 0;
            int minutes = 0;
            int seconds = nSecs % 60;
            minutes = nSecs / 60 % 60;
            hours = nSecs / 60 / 60;
            if (hours != 0)
            {
                stringBuilder.AppendFormat(StrDictionary.GetClientDictionaryString("#{1663035}", new object[]
                {
                    hours
                }), new object[0]);
            }
            // Minutes are also shown when the total is zero, so 0 seconds still produces one part
            // instead of an empty string.
            if (minutes != 0 || nSecs == 0)
            {
                stringBuilder.AppendFormat(StrDictionary.GetClientDictionaryString("#{1663036}", new object[]
                {
                    minutes
                }), new object[0]);
            }
            if (seconds != 0)
            {
                stringBuilder.AppendFormat(StrDictionary.GetClientDictionaryString("#{1663037}", new object[]
                {
                    seconds
                }), new object[0]);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Like GetTimeStrBySec but starts from milliseconds and zero-pads each number to two
        /// digits. Hours and minutes are omitted when zero, and seconds always appear. Example:
        /// 65000 ms gives minutes "01" and seconds "05".
        /// </summary>
        public static string GetTimeStrByMilSec(long nMil)
        {
            // Integer division drops the leftover milliseconds, so 1999 counts as 1 second.
            // Negative inputs are clamped to zero just below.
            long totalSecs = nMil / 1000L;
            if (totalSecs < 0L)
            {
                totalSecs = 0L;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            long hours = 0L;
            long minutes = 0L;
            long seconds = 0L;
            seconds = totalSecs % 60L;
            minutes = totalSecs / 60L % 60L;
            hours = totalSecs / 60L / 60L;
            if (hours != 0L)
            {
                string hourStr = hours.ToString();
                if (hours < 10L)
                {
                    hourStr = "0" + hourStr;
                }
                stringBuilder.AppendFormat(StrDictionary.GetClientDictionaryString("#{1663035}", new object[]
                {
                    hourStr
                }), new object[0]);
            }
            if (minutes != 0L)
            {
                string minuteStr = minutes.ToString();
                if (minutes < 10L)
                {
                    minuteStr = "0" + minuteStr;
                }
                stringBuilder.AppendFormat(StrDictionary.GetClientDictionaryString("#{1663036}", new object[]
                {
                    minuteStr
                }), new object[0]);
            }
            // Seconds are appended unconditionally, so the result is never empty, unlike in
            // GetTimeStrBySec.
            string secondStr = seconds.ToString();
            if (seconds < 10L)
            {
                secondStr = "0" + secondStr;
            }
            stringBuilder.AppendFormat(StrDictionary.GetClientDictionaryString("#{1663037}", new object[]
            {
                secondStr
            }), new object[0]);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Shortens experience values in three tiers, 10^4, 10^8 and 10^12, each shown with two
        /// decimals and that tier's suffix. Values below 10,000 print as plain numbers. The N2
        /// format adds the culture's group separators.
        /// </summary>
        public static string GetExpString(long nExp)
        {
            if (nExp >= 1000000000000L)
            {
                // Integer division by 10^10 first, then float division by 100, truncates to two
                // decimals instead of rounding. The two lower tiers apply the same pattern at
                // their own scales.
                return string.Format("{0:N2}{1}", nExp / 10000000000L / 100f, StrDictionary.GetClientDictionaryString("#{1669007}", new object[0]));
            }
            if (nExp >= 100000000L)
            {
                return string.Format("{0:N2}{1}", nExp / 1000000L / 100f, StrDictionary.GetClientDictionaryString("#{1669006}", new object[0]));
            }
            if (nExp >= 10000L)
            {
                // Example: 123456 / 100 = 1234, and 1234 / 100f gives "12.34" followed by the 10^4
                // suffix.
                return string.Format("{0:N2}{1}", nExp / 100L / 100f, StrDictionary.GetClientDictionaryString("#{1669005}", new object[0]));
            }
            return string.Format("{0}", nExp);
        }

        /// <summary>
        /// Same tiers and truncation as GetExpString, using the 1663031–1663033 suffixes, except
        /// that the 10^4 tier shows a whole number.
        /// </summary>
        public static string GetDamageString(long nDamage)
        {
            if (nDamage >= 1000000000000L)
            {
                return string.Format("{0:N2}{1}", nDamage / 10000000000L / 100f, StrDictionary.GetClientDictionaryString("#{1663031}", new object[0]));
            }
            if (nDamage >= 100000000L)
            {
                return string.Format("{0:N2}{1}", nDamage / 1000000L / 100f, StrDictionary.GetClientDictionaryString("#{1663032}", new object[0]));
            }
            if (nDamage >= 10000L)
            {
                // Example: 123456 becomes "12" and the suffix. The fractional part is dropped, not
                // rounded.
                return string.Format("{0}{1}", nDamage / 10000L, StrDictionary.GetClientDictionaryString("#{1663033}", new object[0]));
            }
            return string.Format("{0}", nDamage);
        }

        /// <summary>
        /// Gives GetExpString's text with the decimal part removed. Example: "12.34" plus suffix
        /// becomes "12" plus suffix.
        /// </summary>
        public static string GetExpStringNoDot(long nExp)
        {
            string expString = Utils.GetExpString(nExp);
            if (expString != null && expString.Contains("."))
            {
                char[] anyOf = new char[]
                {
                    '0',
                    '1',
                    '2',
                    '3',
                    '4',
                    '5',
                    '6',
                    '7',
                    '8',
                    '9'
                };
                int dotIndex = expString.IndexOf(".");
                int lastDigitIndex = expString.LastIndexOfAny(anyOf);
                // Removes from the dot through the last digit in the string, which takes out the
                // decimal digits while leaving the suffix after them.
                return expString.Remove(dotIndex, lastDigitIndex - dotIndex + 1);
            }
            return expString;
        }

        /// <summary>
        /// Shortens an HP value in four tiers (10^16, 10^12, 10^8, 10^4), truncating to two
        /// decimals. With bIsNeedFloatPoint false, the upper two tiers print whole numbers, while
        /// the lower two keep decimals below 100 units (see the checks there). Values below 10,000
        /// print plainly.
        /// </summary>
        public static string GetHpString(long lHp, bool bIsNeedFloatPoint = true)
        {
            if (lHp >= 10000000000000000L)
            {
                if (bIsNeedFloatPoint)
                {
                    return string.Format("{0:N2}{1}", lHp / 10000L / 10000L / 1000000L / 100f, StrDictionary.GetClientDictionaryString("#{1663030}", new object[0]));
                }
                return string.Format("{0}{1}", lHp / 10000L / 10000L / 1000000L / 100L, StrDictionary.GetClientDictionaryString("#{1663030}", new object[0]));
            }
            else if (lHp >= 1000000000000L)
            {
                if (bIsNeedFloatPoint)
                {
                    return string.Format("{0:N2}{1}", lHp / 10000L / 1000000L / 100f, StrDictionary.GetClientDictionaryString("#{1663031}", new object[0]));
                }
                return string.Format("{0}{1}", lHp / 10000L / 1000000L / 100L, StrDictionary.GetClientDictionaryString("#{1663031}", new object[0]));
            }
            else if (lHp >= 100000000L)
            {
                if (bIsNeedFloatPoint)
                {
                    return string.Format("{0:N2}{1}", lHp / 1000000L / 100f, StrDictionary.GetClientDictionaryString("#{1663032}", new object[0]));
                }
                // Without the decimal flag, values under 100 units of 10^8 still show two
                // decimals. Example: 250,000,000 gives "2.50", while 25,000,000,000 gives "250".
                if (lHp < 10000000000L)
                {
                    return string.Format("{0:N2}{1}", lHp / 1000000L / 100f, StrDictionary.GetClientDictionaryString("#{1663032}", new object[0]));
                }
                return string.Format("{0}{1}", lHp / 1000000L / 100L, StrDictionary.GetClientDictionaryString("#{1663032}", new object[0]));
            }
            else
            {
                if (lHp < 10000L)
                {
                    return string.Format("{0}", lHp);
                }
                if (bIsNeedFloatPoint)
                {
                    return string.Format("{0:N2}{1}", lHp / 100L / 100f, StrDictionary.GetClientDictionaryString("#{1663033}", new object[0]));
                }
                // The same rule in the 10^4 tier: 56,789 gives "5.67", while 5,678,900 gives
                // "567".
                if (lHp < 1000000L)
                {
                    return string.Format("{0:N2}{1}", lHp / 100L / 100f, StrDictionary.GetClientDictionaryString("#{1663033}", new object[0]));
                }
                return string.Format("{0}{1}", lHp / 100L / 100L, StrDictionary.GetClientDictionaryString("#{1663033}", new object[0]));
            }
        }

        /// <summary>
        /// Scales by 10^16, 10^8 or 10^4 through float division and formats with "f2", which rounds
        /// rather than truncates. Example: 123456 gives "12.35". There is no 10^12 tier, so 10^12
        /// shows as "10000.00" with the 10^8 suffix.
        /// </summary>
        public static string GetBigValueStringByRank(long lValue)
        {
            if (lValue >= 10000000000000000L)
            {
                return string.Format("{0}{1}", (lValue / 1E+16f).ToString("f2"), StrDictionary.GetClientDictionaryString("#{1663030}", new object[0]));
            }
            if (lValue >= 100000000L)
            {
                return string.Format("{0}{1}", (lValue / 1E+08f).ToString("f2"), StrDictionary.GetClientDictionaryString("#{1663032}", new object[0]));
            }
            if (lValue >= 10000L)
            {
                return string.Format("{0}{1}", (lValue / 10000f).ToString("f2"), StrDictionary.GetClientDictionaryString("#{1663033}", new object[0]));
            }
            return string.Format("{0}", lValue);
        }

        /// <summary>
        /// Same tiers as GetBigValueStringByRank, but uses integer division with no decimals.
        /// Example: 123456 gives "12" plus the 10^4 suffix.
        /// </summary>
        public static string GetBigValueString(long lValue)
        {
            if (lValue >= 10000000000000000L)
            {
                return string.Format("{0}{1}", lValue / 10000000000000000L, StrDictionary.GetClientDictionaryString("#{1663030}", new object[0]));
            }
            if (lValue >= 100000000L)
            {
                return string.Format("{0}{1}", lValue / 100000000L, StrDictionary.GetClientDictionaryString("#{1663032}", new object[0]));
            }
            if (lValue >= 10000L)
            {
                return string.Format("{0}{1}", lValue / 10000L, StrDictionary.GetClientDictionaryString("#{1663033}", new object[0]));
            }
            return string.Format("{0}", lValue);
        }

        /// <summary>
        /// Levels above 370 are shown as the amount over 370, preceded by a dictionary prefix
        /// unless bIsNeedPrefix is false. Example: 375 gives prefix + "5", and 370 gives "370".
        /// </summary>
        public static string GetLvlString(int nLvl, bool bIsNeedPrefix = true)
        {
            if (nLvl > 370)
            {
                if (bIsNeedPrefix)
                {
                    return StrDictionary.GetClientDictionaryString("#{11450}", new object[0]) + (nLvl - 370);
                }
                return (nLvl - 370).ToString();
            }
            else
            {
                return nLvl.ToString();
            }
        }

        /// <summary>
        /// Picks the Tab_EquipStarEffect rows active at nStarCount, keyed by ExclusionId. A row
        /// qualifies when its StarCount is nStarCount or one below it, or when both its StarCount
        /// and nStarCount are at least 28. Example: 10 stars accepts rows at 9 and 10, and 30 stars
        /// accepts rows from 28 to 30.
        /// </summary>
        public static Dictionary<int, Tab_EquipStarEffect> AnalyzeEquipStarEffect(int nStarCount)
        {
            Dictionary<int, Tab_EquipStarEffect> dictionary = new Dictionary<int, Tab_EquipStarEffect>();
            using (Dictionary<int, Tab_EquipStarEffect>.Enumerator enumerator = Shark.DataInstance<Tab_EquipStarEffect>.Instance.GetData().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (nStarCount >= enumerator.Current.Value.StarCount)
                    {
                        Tab_EquipStarEffect tab_EquipStarEffect = null;
                        if (nStarCount - enumerator.Current.Value.StarCount <= 1 || (enumerator.Current.Value.StarCount >= 28 && nStarCount >= 28))
                        {
                            if (enumerator.Current.Value.StarCount <= nStarCount)
                            {
                                tab_EquipStarEffect = enumerator.Current.Value;
                                // Only the first qualifying row met for each ExclusionId is kept,
                                // so which row survives depends on the table's enumeration order.
                                if (!dictionary.ContainsKey(tab_EquipStarEffect.ExclusionId))
                                {
                                    dictionary.Add(tab_EquipStarEffect.ExclusionId, enumerator.Current.Value);
                                }
                            }
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Resolves the object that carries the visuals (the mount's root while mounted) and
        /// applies the star-count change to it. Does nothing if no object is found.
        /// </summary>
        public static void OnEquipStarCountChange(Obj_OtherPlayer vObj, int nOld, int nNew, int nMenpai)
        {
            GameObject playerGo = Utils.GetPlayerGo(vObj);
            if (playerGo != null)
            {
                Utils.OnEquipStarCountChange(playerGo, nOld, nNew, nMenpai);
            }
        }

        /// <summary>
        /// Swaps equipment-star visuals: removes the effect objects for nOld, resets rim and light
        /// shader values on the model, then queues loads for the effects of nNew. The new effects
        /// arrive asynchronously through OnLoadEquipStarEffect.
        /// </summary>
        public static void OnEquipStarCountChange(GameObject objGo, int nOld, int nNew, int nMenPai)
        {
            Dictionary<int, Tab_EquipStarEffect> oldEffects = Utils.AnalyzeEquipStarEffect(nOld);
            Dictionary<int, Tab_EquipStarEffect> newEffects = Utils.AnalyzeEquipStarEffect(nNew);
            // Turns MenPai 10, 20, 30, 40 into index 0–3 for the per-class lists in each row.
            int menPaiIndex = nMenPai / 10 - 1;
            using (Dictionary<int, Tab_EquipStarEffect>.Enumerator enumerator = oldEffects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Builds the same path under which OnLoadEquipStarEffect attaches each effect:
                    // "Model", then the mount point, then the per-class effect name.
                    string path = "Model" + enumerator.Current.Value.MountPoint + "/" + enumerator.Current.Value.EffectPathList[menPaiIndex];
                    Transform transform = objGo.transform.Find(path);
                    if (transform != null)
                    {
                        // Object.Destroy removes the object at the end of the frame, so these
                        // children still exist while the rest of this method runs.
                        UnityEngine.Object.Destroy(transform.gameObject);
                    }
                }
            }
            // With no zuoqi_guadian_CK under Model, the whole model is reset. Otherwise each of
            // the four mount-point subtrees is reset separately.
            Transform shaderRoot = objGo.transform.Find("Model");
            if (shaderRoot != null)
            {
                if (shaderRoot.transform.Find("zuoqi_guadian_CK") == null)
                {
                    if (shaderRoot != null)
                    {
                        Renderer[] renderers = shaderRoot.GetComponentsInChildren<Renderer>(true);
                        for (int i = 0; i < renderers.Length; i++)
                        {
                            // Renderers whose name contains "chibang" are left untouched. Every
                            // other renderer gets light power 0 and its rim color set from
                            // "000000FF". Reading Renderer.material gives each renderer its own
                            // material instance, so the shared asset is not changed.
                            if (renderers[i].name.IndexOf("chibang") == -1)
                            {
                                renderers[i].material.SetFloat("_LightPower", 0f);
                                renderers[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                            }
                        }
                    }
                }
                else
                {
                    shaderRoot = objGo.transform.Find("Model/zuoqi_guadian_CK");
                    if (shaderRoot != null)
                    {
                        Renderer[] renderers = shaderRoot.GetComponentsInChildren<Renderer>(true);
                        for (int j = 0; j < renderers.Length; j++)
                        {
                            if (renderers[j].name.IndexOf("chibang") == -1)
                            {
                                renderers[j].material.SetFloat("_LightPower", 0f);
                                renderers[j].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                            }
                        }
                    }
                    shaderRoot = objGo.transform.Find("Model/zuoqi_guadian_QK");
                    if (shaderRoot != null)
                    {
                        Renderer[] renderers = shaderRoot.GetComponentsInChildren<Renderer>(true);
                        for (int k = 0; k < renderers.Length; k++)
                        {
                            if (renderers[k].name.IndexOf("chibang") == -1)
                            {
                                renderers[k].material.SetFloat("_LightPower", 0f);
                                renderers[k].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                            }
                        }
                    }
                    shaderRoot = objGo.transform.Find("Model/zuoqi_guadian_JK");
                    if (shaderRoot != null)
                    {
                        Renderer[] renderers = shaderRoot.GetComponentsInChildren<Renderer>(true);
                        for (int l = 0; l < renderers.Length; l++)
                        {
                            if (renderers[l].name.IndexOf("chibang") == -1)
                            {
                                renderers[l].material.SetFloat("_LightPower", 0f);
                                renderers[l].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                            }
                        }
                    }
                    shaderRoot = objGo.transform.Find("Model/zuoqi_guadian_LL");
                    if (shaderRoot != null)
                    {
                        Renderer[] renderers = shaderRoot.GetComponentsInChildren<Renderer>(true);
                        for (int m = 0; m < renderers.Length; m++)
                        {
                            if (renderers[m].name.IndexOf("chibang") == -1)
                            {
                                renderers[m].material.SetFloat("_LightPower", 0f);
                                renderers[m].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                            }
                        }
                    }
                }
            }
            // Loads are queued only after the reset above, so the callback applies its colors on
            // top of the cleared values.
            using (Dictionary<int, Tab_EquipStarEffect>.Enumerator enumerator = newEffects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Utils.AddEquipStarEffect(objGo, enumerator.Current.Value, menPaiIndex);
                }
            }
        }

        /// <summary>
        /// Returns the mount's rootObj when MountID is positive and the mount object exists.
        /// Otherwise returns the player's own rootObj.
        /// </summary>
        public static GameObject GetPlayerGo(Obj_OtherPlayer vObj)
        {
            GameObject result = vObj.rootObj;
            if (vObj.MountID > 0)
            {
                Obj_Mount mountObj = vObj.MountObj;
                if (mountObj != null)
                {
                    result = mountObj.rootObj;
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the star effects for nStarCount to the object returned by GetPlayerGo, using the
        /// player's own MenPai.
        /// </summary>
        public static void ProcessEquipStarEffect(Obj_OtherPlayer vObj, int nStarCount)
        {
            int menPai = vObj.MenPai;
            GameObject playerGo = Utils.GetPlayerGo(vObj);
            if (playerGo != null)
            {
                Utils.ProcessEquipStarEffect(playerGo, nStarCount, menPai);
            }
        }

        /// <summary>
        /// Queues a load for every effect row active at nStarCount without removing any earlier
        /// effects first. The duplicate-name check in OnLoadEquipStarEffect prevents a second copy
        /// under the same mount point.
        /// </summary>
        public static void ProcessEquipStarEffect(GameObject objGo, int nStarCount, int nMenPai)
        {
            Dictionary<int, Tab_EquipStarEffect> dictionary = Utils.AnalyzeEquipStarEffect(nStarCount);
            using (Dictionary<int, Tab_EquipStarEffect>.Enumerator enumerator = dictionary.GetEnumerator())
            {
                Tab_EquipStarEffect tab_EquipStarEffect = null;
                int menPaiIndex = nMenPai / 10 - 1;
                while (enumerator.MoveNext())
                {
                    // Rows from AnalyzeEquipStarEffect already pass these StarCount tests, so
                    // every returned row reaches AddEquipStarEffect.
                    if (nStarCount - enumerator.Current.Value.StarCount > 1)
                    {
                        if (enumerator.Current.Value.StarCount < 28 || nStarCount < 28)
                        {
                            continue;
                        }
                    }
                    if (enumerator.Current.Value.StarCount <= nStarCount)
                    {
                        tab_EquipStarEffect = enumerator.Current.Value;
                        Utils.AddEquipStarEffect(objGo, tab_EquipStarEffect, menPaiIndex);
                    }
                }
            }
        }

        /// <summary>
        /// True for a fixed set of scene ids, for the YiLuoZhanJing and ShenShiKuangMai ranges, or
        /// for any scene whose Tab_SceneClass row has Type 6.
        /// </summary>
        public static bool IsInWorldBossScene(int sceneId)
        {
            if (sceneId == 120 || sceneId == 121 || sceneId == 122 || sceneId == 123 || sceneId == 124)
            {
                return true;
            }
            if (sceneId == 999)
            {
                return true;
            }
            if (Utils.IsInYiLuoZhanJing(sceneId))
            {
                return true;
            }
            if (Utils.IsInShenShiKuangMai(sceneId))
            {
                return true;
            }
            if (sceneId == 601)
            {
                return true;
            }
            // Reached only when no hard-coded id matched. A scene with no table row returns false.
            Tab_SceneClass dataById = Shark.DataInstance<Tab_SceneClass>.Instance.GetDataById(sceneId);
            return dataById != null && dataById.Type == 6;
        }

        /// <summary>
        /// True only for scene ids 102 and 103.
        /// </summary>
        public static bool IsInMoXiangYa(int sceneId)
        {
            return sceneId == 102 || sceneId == 103;
        }

        public static bool IsInShenShiKuangMai(int sceneId)
        {
            return sceneId == 610 || sceneId == 611 || sceneId == 612;
        }

        public static bool IsInYiLuoZhanJing(int sceneId)
        {
            return sceneId == 500 || sceneId == 501 || sceneId == 502;
        }

        /// <summary>
        /// Queues an asynchronous load of the star effect prefab named for class index nIdx.
        /// OnLoadEquipStarEffect later takes the parent from _parentObj, the row from param and the
        /// index from _param.
        /// </summary>
        public static void AddEquipStarEffect(GameObject objGo, Tab_EquipStarEffect vInfo, int nIdx)
        {
            EffectLogic.AddEffectData eff = new EffectLogic.AddEffectData(objGo, null, null, nIdx, 0, 0);
            GameManager.gameManager.ABManager.AddLoadTask(new EffectLoadTask().CreateOne("Prefab/Effect/zhuangbeiqianghua/" + vInfo.EffectPathList[nIdx], eff, new EffectLoadTask.OnEffectLoad(Utils.OnLoadEquipStarEffect), objGo, vInfo));
        }

        /// <summary>
        /// Load callback for equipment-star effects. It attaches the instance at the row's mount
        /// point, or returns it to ABManager if the row, the mount point or an existing same-named
        /// child rules it out. Then it applies the row's light and rim values for the class index
        /// to the model's renderers.
        /// </summary>
        public static void OnLoadEquipStarEffect(string name, GameObject instGo, EffectLogic.AddEffectData addEffectData, object param)
        {
            if (instGo == null)
            {
                return;
            }
            Tab_EquipStarEffect tab_EquipStarEffect = param as Tab_EquipStarEffect;
            if (tab_EquipStarEffect == null)
            {
                GameManager.gameManager.ABManager.Recycle(instGo);
                return;
            }
            // Reads back the class index passed by AddEquipStarEffect, selecting entries from each
            // per-class list in the row.
            int menPaiIndex = (int)addEffectData._param;
            Transform mountPoint = addEffectData._parentObj.transform.Find("Model" + tab_EquipStarEffect.MountPoint);
            if (mountPoint == null)
            {
                GameManager.gameManager.ABManager.Recycle(instGo);
                return;
            }
            Transform effectTransform = instGo.transform;
            bool exists = false;
            // Looks for a child with the effect's name so that repeated loads do not stack
            // duplicate effects on one mount point.
            for (int i = 0; i < mountPoint.childCount; i++)
            {
                if (mountPoint.GetChild(i).name.Equals(tab_EquipStarEffect.EffectPathList[menPaiIndex]))
                {
                    exists = true;
                    break;
                }
            }
            if (!exists)
            {
                // Resets the local transform after parenting so the effect sits exactly on the
                // mount point.
                effectTransform.parent = mountPoint;
                effectTransform.localScale = Vector3.one;
                effectTransform.localPosition = Vector3.zero;
                effectTransform.localRotation = Quaternion.identity;
            }
            else
            {
                GameManager.gameManager.ABManager.Recycle(instGo);
            }
            Transform model = addEffectData._parentObj.transform.Find("Model");
            if (model == null)
            {
                return;
            }
            // Checks the name of the first child of Model. When it contains none of the CK, JK, LL
            // or QK markers, the loop below styles only children from index 1 onward. Otherwise
            // the whole Model is styled, which includes the effect just attached under it.
            string firstChildName = model.GetChild(0).name;
            if (!firstChildName.Contains("CK") && !firstChildName.Contains("JK") && !firstChildName.Contains("LL") && !firstChildName.Contains("QK"))
            {
                for (int j = 1; j < model.childCount; j++)
                {
                    Transform child = model.GetChild(j);
                    if (child != null)
                    {
                        Renderer[] resetRenderers = child.GetComponentsInChildren<Renderer>(true);
                        for (int i = 0; i < resetRenderers.Length; i++)
                        {
                            if (resetRenderers[i].name.IndexOf("chibang") == -1)
                            {
                                resetRenderers[i].material.SetFloat("_LightPower", 0f);
                                resetRenderers[i].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                            }
                        }
                        Renderer[] starRenderers = child.GetComponentsInChildren<Renderer>(true);
                        for (int k = 0; k < starRenderers.Length; k++)
                        {
                            if (resetRenderers[k].name.IndexOf("chibang") == -1)
                            {
                                starRenderers[k].material.SetColor("_LightColor", UIManager.Instance().getColorByString(tab_EquipStarEffect.LightColorList[menPaiIndex]));
                                starRenderers[k].material.SetFloat("_LightPower", tab_EquipStarEffect.LightPowerList[menPaiIndex]);
                                starRenderers[k].material.SetColor("_RimbColor", UIManager.Instance().getColorByString(tab_EquipStarEffect.RimbColorList[menPaiIndex]));
                                starRenderers[k].material.SetFloat("_RimbPower", tab_EquipStarEffect.RimbPowerList[menPaiIndex]);
                                starRenderers[k].material.SetFloat("_RimbWidth", (float)tab_EquipStarEffect.RimbWidthList[menPaiIndex]);
                            }
                        }
                    }
                }
                return;
            }
            // Here every renderer under Model, "chibang" ones included, is reset first. Only the
            // others then receive the row's light and rim values.
            if (model != null)
            {
                Renderer[] resetRenderers = model.GetComponentsInChildren<Renderer>(true);
                for (int l = 0; l < resetRenderers.Length; l++)
                {
                    resetRenderers[l].material.SetFloat("_LightPower", 0f);
                    resetRenderers[l].material.SetColor("_RimbColor", UIManager.Instance().getColorByString("000000FF"));
                }
                Renderer[] starRenderers = model.GetComponentsInChildren<Renderer>(true);
                for (int m = 0; m < starRenderers.Length; m++)
                {
                    if (resetRenderers[m].name.IndexOf("chibang") == -1)
                    {
                        starRenderers[m].material.SetColor("_LightColor", UIManager.Instance().getColorByString(tab_EquipStarEffect.LightColorList[menPaiIndex]));
                        starRenderers[m].material.SetFloat("_LightPower", tab_EquipStarEffect.LightPowerList[menPaiIndex]);
                        starRenderers[m].material.SetColor("_RimbColor", UIManager.Instance().getColorByString(tab_EquipStarEffect.RimbColorList[menPaiIndex]));
                        starRenderers[m].material.SetFloat("_RimbPower", tab_EquipStarEffect.RimbPowerList[menPaiIndex]);
                        starRenderers[m].material.SetFloat("_RimbWidth", (float)tab_EquipStarEffect.RimbWidthList[menPaiIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Maps equipment points 0–10 to localized names. Points 8 and 9 share one key, and any
        /// other point returns null.
        /// </summary>
        public static string GetEquipPointStr(int nPoint)
        {
            string result = null;
            switch (nPoint)
            {
                case 0:
                    result = StrDictionary.GetClientDictionaryString("#{1662406}", new object[0]);
                    break;
                case 1:
                    result = StrDictionary.GetClientDictionaryString("#{1662407}", new object[0]);
                    break;
                case 2:
                    result = StrDictionary.GetClientDictionaryString("#{1662408}", new object[0]);
                    break;
                case 3:
                    result = StrDictionary.GetClientDictionaryString("#{1662409}", new object[0]);
                    break;
                case 4:
                    result = StrDictionary.GetClientDictionaryString("#{1662410}", new object[0]);
                    break;
                case 5:
                    result = StrDictionary.GetClientDictionaryString("#{1662411}", new object[0]);
                    break;
                case 6:
                    result = StrDictionary.GetClientDictionaryString("#{1662412}", new object[0]);
                    break;
                case 7:
                    result = StrDictionary.GetClientDictionaryString("#{1662413}", new object[0]);
                    break;
                case 8:
                    result = StrDictionary.GetClientDictionaryString("#{1669134}", new object[0]);
                    break;
                case 9:
                    result = StrDictionary.GetClientDictionaryString("#{1669134}", new object[0]);
                    break;
                case 10:
                    result = StrDictionary.GetClientDictionaryString("#{1669145}", new object[0]);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Plays the Tab_Effect's EffectID through the model's EffectLogic. A null model is
        /// ignored.
        /// </summary>
        public static void AddActivityAvatarEffect(ObjAnimModel objGo, Tab_Effect vInfo)
        {
            if (objGo != null)
            {
                objGo.m_EffectLogic.PlayEffect(vInfo.EffectID, null, null, null);
            }
        }

        /// <summary>
        /// Adds the activity avatar effect for another player. The class index comes from
        /// OtherPlayerData.MenPai, not from a parameter. Existing effects are not cleared first,
        /// and ids of 0 or below are ignored.
        /// </summary>
        public static void OnOtherPlayerActivityAvatarChange(ObjAnimModel objGo, int nId)
        {
            if (nId <= 0)
            {
                return;
            }
            Tab_ActivityShowBase dataById = Shark.DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nId);
            if (dataById != null)
            {
                int menPaiIndex = GameManager.gameManager.OtherPlayerData.MenPai / 10 - 1;
                Tab_Effect dataById2 = Shark.DataInstance<Tab_Effect>.Instance.GetDataById(dataById.EffectIDList[menPaiIndex]);
                if (dataById2 != null)
                {
                    Utils.AddActivityAvatarEffect(objGo, dataById2);
                }
            }
        }

        /// <summary>
        /// Switches the local player's activity avatar effect from the row nOld to the row nNew,
        /// using the player's ChangeJobId as the class index. A non-positive nNew returns early,
        /// leaving current effects in place. An old row without a new row changes nothing.
        /// </summary>
        public static void OnPlayerActivityAvatarChange(ObjAnimModel objGo, int nOld, int nNew)
        {
            if (nNew <= 0)
            {
                return;
            }
            Tab_ActivityShowBase dataById = Shark.DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nOld);
            Tab_ActivityShowBase dataById2 = Shark.DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nNew);
            int menPaiIndex = GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 - 1;
            // All effects are cleared only when the old row, its effect and the new row all exist.
            // When there is no old row, the new effect is added without clearing.
            if (dataById != null)
            {
                if (dataById2 != null)
                {
                    if (Shark.DataInstance<Tab_Effect>.Instance.GetDataById(dataById.EffectIDList[menPaiIndex]) != null)
                    {
                        if (objGo != null)
                        {
                            objGo.m_EffectLogic.ClearEffect();
                        }
                    }
                    Tab_Effect dataById3 = Shark.DataInstance<Tab_Effect>.Instance.GetDataById(dataById2.EffectIDList[menPaiIndex]);
                    if (dataById3 != null)
                    {
                        Utils.AddActivityAvatarEffect(objGo, dataById3);
                        return;
                    }
                }
            }
            else if (dataById2 != null)
            {
                Tab_Effect dataById4 = Shark.DataInstance<Tab_Effect>.Instance.GetDataById(dataById2.EffectIDList[menPaiIndex]);
                if (dataById4 != null)
                {
                    Utils.AddActivityAvatarEffect(objGo, dataById4);
                }
            }
        }

        /// <summary>
        /// Same switch logic as OnPlayerActivityAvatarChange, but each row gives a single
        /// FakeObjShowId as the effect id, so no class index is involved.
        /// </summary>
        public static void OnActivityAvatarChange(ObjAnimModel objGo, int nOld, int nNew)
        {
            if (nNew <= 0)
            {
                return;
            }
            Tab_ActivityShowBase dataById = Shark.DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nOld);
            Tab_ActivityShowBase dataById2 = Shark.DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nNew);
            if (dataById != null)
            {
                if (dataById2 != null)
                {
                    if (Shark.DataInstance<Tab_Effect>.Instance.GetDataById(dataById.FakeObjShowId) != null)
                    {
                        if (objGo != null)
                        {
                            objGo.m_EffectLogic.ClearEffect();
                        }
                    }
                    Tab_Effect dataById3 = Shark.DataInstance<Tab_Effect>.Instance.GetDataById(dataById2.FakeObjShowId);
                    if (dataById3 != null)
                    {
                        Utils.AddActivityAvatarEffect(objGo, dataById3);
                        return;
                    }
                }
            }
            else if (dataById2 != null)
            {
                Tab_Effect dataById4 = Shark.DataInstance<Tab_Effect>.Instance.GetDataById(dataById2.FakeObjShowId);
                if (dataById4 != null)
                {
                    Utils.AddActivityAvatarEffect(objGo, dataById4);
                }
            }
        }

        /// <summary>
        /// Always returns false; it reads no input or state.
        /// </summary>
        public static bool IsIphoneX()
        {
            return false;
        }

        /// <summary>
        /// Allows going back only for a living main player who is in scene 999 or flagged as in the
        /// other world. At most one tip is shown: death is checked first.
        /// </summary>
        public static bool CanGoBack()
        {
            bool result = true;
            if (Singleton<ObjManager>.Instance.MainPlayer.IsDie())
            {
                result = false;
                MessageTipManager.ShowTips(1133, new object[0]);
            }
            else if (GameManager.gameManager.RunningScene != 999 && !GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.IsInOtherWorld)
            {
                result = false;
                MessageTipManager.ShowTips(1134, new object[0]);
            }
            return result;
        }

        /// <summary>
        /// True when the running scene's Tab_SceneClass row has Type 7 or the player's
        /// IsInOtherWorld flag is set. When showTips is true, ActivityID 11 in scene 601 shows tip
        /// 99112 and every other case shows 99115.
        /// </summary>
        public static bool IsInOtherWorld(bool showTips = true, int ActivityID = 0)
        {
            bool result = false;
            // Both conditions sit inside this row check, so a running scene with no table row
            // returns false even when the flag is set.
            Tab_SceneClass dataById = Shark.DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
            if (dataById != null)
            {
                if (dataById.Type == 7 || GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.IsInOtherWorld)
                {
                    if (showTips)
                    {
                        if (ActivityID == 11)
                        {
                            if (GameManager.gameManager.RunningScene == 601)
                            {
                                MessageTipManager.ShowTips(99112, new object[0]);
                            }
                            else
                            {
                                MessageTipManager.ShowTips(99115, new object[0]);
                            }
                        }
                        else
                        {
                            MessageTipManager.ShowTips(99115, new object[0]);
                        }
                    }
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// True for running scene ids 160 through 178 inclusive.
        /// </summary>
        public static bool IsPrisonScene()
        {
            return GameManager.gameManager.RunningScene > 159 && GameManager.gameManager.RunningScene <= 178;
        }

        /// <summary>
        /// Shows the star-soul effects for the highest row Level not above nLevel, among rows with
        /// StarSoulId nId, after hiding all of that soul's effects. It then applies that row's rim
        /// values to the renderers. Example: row levels 1, 3, 5 with nLevel 4 select level 3.
        /// </summary>
        public static void AddStarSoulEffect(GameObject go, int nId, int nLevel)
        {
            List<KeyValuePair<int, Tab_StarSoulEffect>> effectRows = (from x in Shark.DataInstance<Tab_StarSoulEffect>.Instance.GetData()
                                                                where x.Value.StarSoulId == nId
                                                                select x).ToList<KeyValuePair<int, Tab_StarSoulEffect>>();
            Tab_StarSoulEffect tab_StarSoulEffect = null;
            int maxLevel = -1;
            for (int i = 0; i < effectRows.Count; i++)
            {
                KeyValuePair<int, Tab_StarSoulEffect> keyValuePair = effectRows[i];
                // The first pass both chooses the best level and deactivates every existing effect
                // object for the soul, so lower-level effects do not stay visible.
                if (keyValuePair.Value.Level <= nLevel && keyValuePair.Value.Level > maxLevel)
                {
                    maxLevel = keyValuePair.Value.Level;
                    tab_StarSoulEffect = keyValuePair.Value;
                }
                Transform bindPoint = go.transform.Find("Model" + keyValuePair.Value.BindPoint);
                if (bindPoint != null)
                {
                    Transform effect = bindPoint.Find(keyValuePair.Value.EffectPath);
                    if (effect != null)
                    {
                        effect.gameObject.SetActive(false);
                    }
                }
            }
            // With no row at or below nLevel, everything stays hidden and the rim values are not
            // changed.
            if (tab_StarSoulEffect == null)
            {
                return;
            }
            for (int j = 0; j < effectRows.Count; j++)
            {
                KeyValuePair<int, Tab_StarSoulEffect> keyValuePair2 = effectRows[j];
                // Every row at the chosen level is shown, so several effects can appear when rows
                // share a level. Missing ones are loaded asynchronously through
                // ReloadStarSoulEffect.
                bool isMaxLevel = keyValuePair2.Value.Level == maxLevel;
                Transform bindPoint = go.transform.Find("Model" + keyValuePair2.Value.BindPoint);
                if (bindPoint != null)
                {
                    Transform effect = bindPoint.Find(keyValuePair2.Value.EffectPath);
                    if (isMaxLevel)
                    {
                        if (effect == null)
                        {
                            Utils.ReloadStarSoulEffect(go, keyValuePair2.Value);
                        }
                        else
                        {
                            effect.gameObject.SetActive(true);
                        }
                    }
                }
            }
            // GetComponentsInChildren without an argument skips inactive objects, and effects
            // still loading are not present yet, so neither receives these rim values.
            Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
            for (int k = 0; k < renderers.Length; k++)
            {
                renderers[k].material.SetColor("_RimbColor", UIManager.Instance().getColorByString(tab_StarSoulEffect.RimbColor));
                renderers[k].material.SetFloat("_RimbPower", tab_StarSoulEffect.RimbPower);
                renderers[k].material.SetFloat("_RimbWidth", tab_StarSoulEffect.RimbWidth);
            }
        }

        /// <summary>
        /// Queues an asynchronous load of the star-soul effect prefab. OnLoadStarSoulEffect then
        /// parents it under the row's bind point.
        /// </summary>
        public static void ReloadStarSoulEffect(GameObject go, Tab_StarSoulEffect effect)
        {
            EffectLogic.AddEffectData eff = new EffectLogic.AddEffectData(go, null, null, null, 0, 0);
            GameManager.gameManager.ABManager.AddLoadTask(new EffectLoadTask().CreateOne("Prefab/Effect/Minionzishen/" + effect.EffectPath, eff, new EffectLoadTask.OnEffectLoad(Utils.OnLoadStarSoulEffect), go, effect));
        }

        /// <summary>
        /// Parents a loaded star-soul effect under "Model" plus the row's BindPoint. The instance
        /// is returned to ABManager if the row, the parent object or the bind point is missing.
        /// </summary>
        public static void OnLoadStarSoulEffect(string name, GameObject instGo, EffectLogic.AddEffectData addEffectData, object param)
        {
            if (instGo == null)
            {
                return;
            }
            Tab_StarSoulEffect tab_StarSoulEffect = param as Tab_StarSoulEffect;
            if (tab_StarSoulEffect == null)
            {
                GameManager.gameManager.ABManager.Recycle(instGo);
                return;
            }
            GameObject parentObj = addEffectData._parentObj;
            if (parentObj == null)
            {
                GameManager.gameManager.ABManager.Recycle(instGo);
                return;
            }
            Transform transform = parentObj.transform.Find("Model" + tab_StarSoulEffect.BindPoint);
            if (transform == null)
            {
                GameManager.gameManager.ABManager.Recycle(instGo);
                return;
            }
            UITool.SetParent(instGo.transform, transform);
        }

        /// <summary>
        /// Scans every Tab_KuaFuActivityBase row and returns true when its copy scene's SceneId
        /// equals nSceneId. Rows without a Tab_CopySceneLimit entry are skipped, and each call
        /// walks the whole table.
        /// </summary>
        public static bool IsInKuaFuActivityScene(int nSceneId)
        {
            using (Dictionary<int, Tab_KuaFuActivityBase>.Enumerator enumerator = Shark.DataInstance<Tab_KuaFuActivityBase>.Instance.GetData().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Tab_CopySceneLimit dataById = Shark.DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(enumerator.Current.Value.CopySceneID);
                    if (dataById != null)
                    {
                        if (dataById.SceneId == nSceneId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes all onClick delegates, including any that were added other than through
        /// RegistButtonOnClickEnvent.
        /// </summary>
        public static void RemoveButtonOnClickEnvent(UIButton btn)
        {
            btn.onClick.Clear();
        }

        /// <summary>
        /// Reports whether the artifact's Class contains another entry with a smaller key (left) or
        /// a larger key (right). Rows in the ladder-start artifact's class with an Index above that
        /// artifact's Index are ignored. An unknown id leaves both false.
        /// </summary>
        public static void GetArtifactLeftAndRightActive(int nId, out bool leftActive, out bool rightActive)
        {
            leftActive = false;
            rightActive = false;
            Tab_ArtifactBase dataById = Shark.DataInstance<Tab_ArtifactBase>.Instance.GetDataById(nId);
            if (dataById == null)
            {
                return;
            }
            Tab_ArtifactBase ladderBeginData = Utils.GetLadderBeginData();
            using (Dictionary<int, Tab_ArtifactBase>.Enumerator enumerator = Shark.DataInstance<Tab_ArtifactBase>.Instance.GetData().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Example: class keys 101, 102, 103 with nId 102 give both flags, unless the
                    // ladder-start artifact is in that class and 103 has a higher Index than it,
                    // in which case right stays false.
                    if (ladderBeginData != null)
                    {
                        if (ladderBeginData.Class == enumerator.Current.Value.Class)
                        {
                            if (enumerator.Current.Value.Index > ladderBeginData.Index)
                            {
                                continue;
                            }
                        }
                    }
                    if (enumerator.Current.Value.Class == dataById.Class)
                    {
                        if (enumerator.Current.Key < dataById.Id)
                        {
                            leftActive = true;
                        }
                        else if (enumerator.Current.Key > dataById.Id)
                        {
                            rightActive = true;
                        }
                    }
                    if (leftActive && rightActive)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the artifact row for the current ladder period: DIdShenQi in odd months and
        /// SIdShenQi in even months, taken from the first Tab_Ladder entry.
        /// </summary>
        public static Tab_ArtifactBase GetLadderBeginData()
        {
            int index = 0;
            // Multiplying by 10000 treats the server time as milliseconds counted from
            // DateTime.MinValue, which is a different base from m_startTime. Only the month is
            // used.
            int month = new DateTime((long)ServerTimeHelper.CurServerTime * 10000L).Month;
            // LINQ First throws InvalidOperationException if the Tab_Ladder table is empty, so the
            // null check below does not cover that case.
            Tab_Ladder tab_Ladder = Shark.DataInstance<Tab_Ladder>.Instance.GetData().First<KeyValuePair<int, Tab_Ladder>>().Value;
            if (tab_Ladder == null)
            {
                return null;
            }
            if (month % 2 == 1)
            {
                index = tab_Ladder.DIdShenQi;
            }
            else
            {
                index = tab_Ladder.SIdShenQi;
            }
            return Shark.DataInstance<Tab_ArtifactBase>.Instance.GetDataById(index);
        }

        /// <summary>
        /// Resolves a dictionary key with args, then applies the substitutions of
        /// GetClientString_WithNameSex.
        /// </summary>
        public static string GetClientDictionaryString_WithNameSex(string ClientDictionaryStr, params object[] args)
        {
            return Utils.GetClientString_WithNameSex(StrDictionary.GetClientDictionaryString(ClientDictionaryStr, args));
        }

        /// <summary>
        /// Replaces "$N" with the main player's RoleName and "#r" with a newline. A null or empty
        /// string returns an empty string without touching the player, but any other string needs
        /// the main player to exist.
        /// </summary>
        public static string GetClientString_WithNameSex(string ClientStr)
        {
            if (string.IsNullOrEmpty(ClientStr))
            {
                return "";
            }
            ClientStr = ClientStr.Replace("$N", Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName);
            ClientStr = ClientStr.Replace("#r", "\n");
            return ClientStr;
        }
    }
}
