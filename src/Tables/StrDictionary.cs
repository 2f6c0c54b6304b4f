using System.Text;
using Shark;

/// <summary>
/// The client's strings, from the string dictionary table (Tab_StrDictionary). Code names a
/// string by its key "#{id}" or by its id; arguments fill the string's {0}, {1} ... places as
/// string.Format does. A key that is not in the dictionary comes back as it was given.
/// </summary>
public static class StrDictionary
{
    private const string KeyStart = "#{";
    private const string KeyEnd = "}";

    public static string GetClientDictionaryString(string strKey, params object[] args)
    {
        int nId;
        if (!TryGetId(strKey, out nId))
        {
            return strKey;
        }

        Tab_StrDictionary row = DataInstance<Tab_StrDictionary>.Instance.GetDataById(nId);
        if (row == null)
        {
            return strKey;
        }
        return Format(row.StrDictionary, args);
    }

    /// <summary>
    /// The string nId; its id as text when the dictionary has no such string.
    /// </summary>
    public static string GetSimpleString(int nId, params object[] args)
    {
        Tab_StrDictionary row = DataInstance<Tab_StrDictionary>.Instance.GetDataById(nId);
        if (row == null)
        {
            return nId.ToString();
        }
        return Format(row.StrDictionary, args);
    }

    /// <summary>
    /// A text from the server with dictionary keys in it: each "#{id}" is replaced by its string,
    /// and a key that is not in the dictionary stays as it is.
    /// </summary>
    public static string GetServerDictionaryFormatString(string strText)
    {
        StringBuilder sb = new StringBuilder();
        int nPos = 0;
        while (nPos < strText.Length)
        {
            int nStart = strText.IndexOf(KeyStart, nPos);
            int nEnd = nStart < 0 ? -1 : strText.IndexOf(KeyEnd, nStart);
            if (nEnd < 0)
            {
                sb.Append(strText, nPos, strText.Length - nPos);
                break;
            }

            sb.Append(strText, nPos, nStart - nPos);
            sb.Append(GetClientDictionaryString(strText.Substring(nStart, nEnd + 1 - nStart)));
            nPos = nEnd + 1;
        }
        return sb.ToString();
    }

    private static bool TryGetId(string strKey, out int nId)
    {
        nId = 0;
        return strKey != null && strKey.StartsWith(KeyStart) && strKey.EndsWith(KeyEnd)
            && int.TryParse(strKey.Substring(KeyStart.Length, strKey.Length - KeyStart.Length - KeyEnd.Length), out nId);
    }

    private static string Format(string strText, object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return strText;
        }
        return string.Format(strText, args);
    }
}
