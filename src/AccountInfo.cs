/*
 * Fetches an account's character list and the pre-login system notices over HTTP, and hands the
 * parsed results to other code through CEventManager events. GetAccountInfo makes a blocking
 * asynchronous GET: RespCallback and ReadCallBack pass a RequestState between them,
 * TimeoutCallback can abort the request, and the shared allDone event releases the waiting caller.
 * StartGetAccount first tries a character list cached in PlayerPreferenceData for the same account
 * and day. If that cache misses, the RequestCharList coroutine downloads the list, fires the event
 * and refreshes the cache. GetSystemNotice and GetAccountInfo2 send form POSTs built by
 * CreatePostHttpRequest and read the reply synchronously.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net;
using System.Threading;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;

public class AccountInfo
{
	/// <summary>
	/// The outer constant is the byte count passed to every BeginRead, and the inner one sizes
	/// BufferRead; both are 1024, and a count larger than the buffer would make BeginRead throw.
	/// </summary>
	const int BUFFER_SIZE = 1024;
    const int DefaultTimeout = 10000; // 10 seconds timeout
    /// <summary>
    /// Passed as AsyncState from BeginGetResponse to RespCallback and then to each ReadCallBack,
    /// carrying the request, response, open stream, read buffer and the text gathered so far.
    /// </summary>
    public class RequestState
    {
        const int BUFFER_SIZE = 1024;
        public StringBuilder requestData;
        public byte[] BufferRead;
        public HttpWebRequest request;
        public HttpWebResponse response;
        public Stream streamResponse;
        public RequestState()
        {
            BufferRead = new byte[BUFFER_SIZE];
            requestData = new StringBuilder("");
            request = null;
            streamResponse = null;
        }
    }
    // Abort the request if the timer fires.
    private static void TimeoutCallback(object state, bool timedOut)
    {
        // The wait is registered with executeOnlyOnce true, so this runs once: timedOut is true
        // when the response handle was not signaled within DefaultTimeout. Abort then makes
        // EndGetResponse in RespCallback throw a WebException, and that catch sets allDone.
        if (timedOut)
        {
            HttpWebRequest request = state as HttpWebRequest;
            if (request != null)
            {
                request.Abort();
            }
        }
    }

    /// <summary>
    /// Shared by every call; a ManualResetEvent stays signaled after Set until something calls
    /// Reset, and each call waits on this one event.
    /// </summary>
    public static ManualResetEvent allDone = new ManualResetEvent(false);
	/// <summary>
	/// Sends a GET for the account, then blocks the calling thread until one of the callbacks
	/// signals allDone, whether on success, error or timeout.
	/// </summary>
	public static void GetAccountInfo()
	{
        // Port 8849 is fixed, and the account string is appended to the query as it is; for
        // account abc the URL ends in :8849/accountinfo?account=abc.
        string sHttpHeader = "http://" + URLConfig.ApiHost + ":" + 8849 + "/accountinfo";
        string sParameter = "?account=" + GameManager.gameManager.LoginInfo.AccData.m_account;
        try
        {
            //防止IP变更后服务器没响应，将IP地址转为域名
            HttpWebRequest httpWebRequest3 = (HttpWebRequest)WebRequest.Create(sHttpHeader + sParameter);
            // rs.request must be set before BeginGetResponse starts, because RespCallback reads it
            // to call EndGetResponse.
            AccountInfo.RequestState rs = new RequestState();
            rs.request = httpWebRequest3;
            // Register the timeout callback.
            ThreadPool.RegisterWaitForSingleObject(httpWebRequest3.BeginGetResponse(new AsyncCallback(RespCallback), rs).AsyncWaitHandle,
                new WaitOrTimerCallback(TimeoutCallback), httpWebRequest3, DefaultTimeout, true);
            // Returns only after ReadCallBack reaches end of stream or a callback's catch calls
            // Set; anything that skips Set leaves this thread waiting.
            allDone.WaitOne();
            // rs.response is assigned only when EndGetResponse succeeds; on the error paths it
            // stays null, this line throws, and the general catch below logs it.
            rs.response.Close();
        }
        catch (WebException e)
        {
            Debug.LogError("AccountInfo WebException : Message = " + e.Message + " Status = " + e.Status);
        }
        catch (Exception ex)
        {
            Debug.LogError("AccountInfo Exception : Source = " + ex.Source + " Message = " + ex.Message);
        }
	}
    /// <summary>
    /// Completes the response and starts the first chunked read, which ReadCallBack continues.
    /// </summary>
    private static void RespCallback(IAsyncResult asynchronousResult)
    {
        try
        {
            AccountInfo.RequestState rs = (AccountInfo.RequestState)asynchronousResult.AsyncState;
            HttpWebRequest request = rs.request;
            rs.response = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
            Stream responseStream = rs.response.GetResponseStream();
            rs.streamResponse = responseStream;
            responseStream.BeginRead(rs.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), rs);
        }
        catch (WebException e)
        {
            Debug.LogError("AccountInfo RespCallback WebException : Message = " + e.Message + " Status = " + e.Status);
            // Without this Set the thread in GetAccountInfo would wait forever, because no read
            // has started that could signal it.
            allDone.Set();
            return ;
        }
        catch (Exception ex)
        {
            Debug.LogError("AccountInfo RespCallback Exception : Source = " + ex.Source + " Message = " + ex.Message);
            allDone.Set();
        }
    }

    /// <summary>
    /// Handles one completed read: it appends the chunk and schedules the next read, or on end of
    /// stream logs the body and closes the stream.
    /// </summary>
    private static void ReadCallBack(IAsyncResult asyncResult)
    {
        try
        {
            AccountInfo.RequestState rs = (AccountInfo.RequestState)asyncResult.AsyncState;
            Stream responseStream = rs.streamResponse;
            int read = responseStream.EndRead(asyncResult);
            if (read > 0)
            {
                // Each chunk of up to 1024 bytes is decoded on its own as ASCII, so bytes above
                // 0x7F become '?'.
                rs.requestData.Append(Encoding.ASCII.GetString(rs.BufferRead, 0, read));
                // The return skips allDone.Set below, so the waiter stays blocked until a read
                // returns 0 bytes or throws.
                responseStream.BeginRead(rs.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), rs);
                return;
            }
            else
            {
                // A body of 0 or 1 characters is not logged; the stream is still closed.
                if (rs.requestData.Length > 1)
                {
                    string stringContent = rs.requestData.ToString();
                    OutLog.Log(123, new object[]{"AccountInfo: " + stringContent});
                }
                responseStream.Close();
            }
        }
        catch (WebException e)
        {
			Debug.LogError("AccountInfo ReadCallBack WebException : Message = " + e.Message + " Status = " + e.Status);
        }
        catch (Exception ex)
        {
            Debug.LogError("AccountInfo ReadCallBack Exception : Source = " + ex.Source + " Message = " + ex.Message);
        }
        // Reached at end of stream and after any exception, so every finished ReadCallBack chain
        // releases GetAccountInfo.
        allDone.Set();
    }


    /// <summary>
    /// 获取系统公告
    /// </summary>
    static public void GetSystemNotice()
    {
        // Posts the player's channel and server ids, reads the whole UTF-8 reply on the calling
        // thread, and fires System_Placard_Event with one placardInfo per entry in noticeList.
        LoginData loginData = GameManager.gameManager.LoginInfo;
        //查看系统公告地址
        string url = "http://" + URLConfig.ApiHost + "/emailNotice/getBeforeLoginNotice.page";
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        Dictionary<string, string> paraDic = new Dictionary<string, string>();
        paraDic.Add("channelId", loginData.AccData.m_strChannelData.ToString());
        paraDic.Add("serverId", loginData.AccData.m_nServerId.ToString());
        HttpWebRequest request = null;
        try
        {
            // The 15000 ms limit applies to both Timeout and ReadWriteTimeout;
            // CreatePostHttpRequest has already written the form body when it returns.
            request = CreatePostHttpRequest(url, headerDic, paraDic, 15000);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            string responseText = string.Empty;
            using (Stream stream = response.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                {
                    responseText = sr.ReadToEnd();
                    // Any parse error or missing field inside this block is swallowed, so no event
                    // fires and nothing is logged.
                    try
                    {
                        // noticeList is serialized back to JSON and parsed as an array so it can
                        // be walked with foreach.
                        JsonData jdNotice = JsonMapper.ToObject(responseText)["noticeList"];
                        JsonData[] noticeArray = JsonMapper.ToObject<JsonData[]>(jdNotice.ToJson());
                        List<PlacardLeftTableItem.placardInfo> placardInfoList = new List<PlacardLeftTableItem.placardInfo>();
                        PlacardLeftTableItem.placardInfo element;
                        foreach (JsonData item in noticeArray)
                        {
                            jdNotice = item;
                            element = new PlacardLeftTableItem.placardInfo();
                            element.Content = (string)jdNotice["content"];
                            element.Name = (string)jdNotice["leftTitle"];
                            element.RightTitle = (string)jdNotice["noticeTitle"];
                            element.SignatureDate = (string)jdNotice["signatureDate"];
                            element.SignatureName = (string)jdNotice["signature"];
                            // Only the exact string "true" turns the signature on; "True", "1" or
                            // any other text leaves it off.
                            if ((string)jdNotice["signatureVisible"] == "true")
                            {
                                element.SignatureVisible = true;
                            }
                            else
                            {
                                element.SignatureVisible = false;
                            }

                            placardInfoList.Add(element);
                        }
                        // Fired once with the whole list, even when noticeList is empty.
                        CEventManager.Instance.FireEvent<List<PlacardLeftTableItem.placardInfo>>(EEventType.System_Placard_Event, placardInfoList);
                    }
                    catch (Exception)
                    {
                    }
                    sr.Close();
                }

                stream.Flush();
                stream.Close();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("[Error]:Exception:" + ex.Message + " " + ex.StackTrace);
            return;
        }
        finally
        {
            // Runs on every path, including after the return in the catch, so the connection is
            // always abandoned once the reply has been read or has failed.
            if (request != null)
            {
                request.Abort();
            }
        }
    }


    //请求AccountInfo
    public static void StartGetAccount()
	{
		// Uses the cache only when all three match: the saved day key is month*100+day (7 March
		// gives 307), the account is the same, and saved text exists.
		if(PlayerPreferenceData.LastDateRequestCharList == DateTime.Now.Month*100+DateTime.Now.Day &&
		   GameManager.gameManager.LoginInfo.AccData.m_account.Equals(PlayerPreferenceData.LastAccountRequestCharList) &&
		   !PlayerPreferenceData.CharListData.Equals(""))
		{
			// A cached list that fails to parse or has no entries counts as a miss and falls back
			// to the network request.
			List<LoginUI.OwnedAccountData> tempOwnCharListData = GetCharListByString(PlayerPreferenceData.CharListData);
			if (tempOwnCharListData != null && tempOwnCharListData.Count > 0)
			{
				CEventManager.Instance.FireEvent<List<LoginUI.OwnedAccountData>>(EEventType.GET_OWNED_ACCOUNT, tempOwnCharListData);
			}
			else
				StartCoroutineManager.inst.StartCoroutine(RequestCharList());
		}
		else
			StartCoroutineManager.inst.StartCoroutine(RequestCharList());
	}

	/// <summary>
	/// Turns accountInfoList JSON into OwnedAccountData entries; it returns null on unparsable JSON
	/// or any bad field, and an empty list when the array is empty.
	/// </summary>
	private static List<LoginUI.OwnedAccountData> GetCharListByString(string stringCharListData)
	{
		try
		{
			List<LoginUI.OwnedAccountData> listTempData = new List<LoginUI.OwnedAccountData>();
            
			JsonData jd = JsonMapper.ToObject(stringCharListData);
			if (jd == null)
			{
				// Clears the saved day key so the next StartGetAccount skips the cache and goes to
				// the network.
				PlayerPreferenceData.LastDateRequestCharList=0;
				return null;
			}
			JsonData result = jd["accountInfoList"];
			JsonData[] ownedAccountDataArray = JsonMapper.ToObject<JsonData[]>(result.ToJson());
			foreach (JsonData item in ownedAccountDataArray)
			{
				result = item;
				LoginUI.OwnedAccountData element = new LoginUI.OwnedAccountData();
				// Every field is read as a JSON string and then converted, so a numeric JSON value
				// or a non-numeric text throws and the catch returns null.
				element.lCharId = Convert.ToInt64((string)result["charId"]);
				element.nServerId = Convert.ToInt32((string)result["world"]);
				element.charName = (string)result["charName"];
				element.nMenPai = Convert.ToInt32((string)result["charMenPai"]);
				element.nTransfer = Convert.ToInt32((string)result["charTransfer"]);
				element.nLevel = Convert.ToInt32((string)result["charLevel"]);
				listTempData.Add(element);
			}
			return listTempData;
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Coroutine that downloads the list for the current account and, when it yields at least one
	/// character, fires GET_OWNED_ACCOUNT and refreshes the cache.
	/// </summary>
	private static IEnumerator RequestCharList()
	{
		if (string.IsNullOrEmpty(GameManager.gameManager.LoginInfo.AccData.m_account))
			yield break;
        string sHttpHeader = "http://" + URLConfig.ApiHost + ":" + 8849 + "/accountinfo";
        string sParameter = "?account=" + GameManager.gameManager.LoginInfo.AccData.m_account;
		// Same URL and GET form as GetAccountInfo, but the coroutine yields until the download
		// ends instead of blocking a thread.
		WWW www = new WWW(sHttpHeader + sParameter);
		yield return www;
		// A failed request or an empty body ends the coroutine with no event and no cache change.
		if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
		{
            List<LoginUI.OwnedAccountData> listTempData = GetCharListByString(www.text);
            if (listTempData != null && listTempData.Count > 0)
            {
                CEventManager.Instance.FireEvent<List<LoginUI.OwnedAccountData>>(EEventType.GET_OWNED_ACCOUNT, listTempData);
                PlayerPreferenceData.LastAccountRequestCharList = GameManager.Instance.LoginInfo.AccData.m_account;
                PlayerPreferenceData.LastDateRequestCharList = DateTime.Now.Month * 100 + DateTime.Now.Day;
                // Under 102400 characters the body replaces the cached text; above that, only the
                // account and day key are saved and CharListData keeps its previous content.
                if (www.text.Length < 102400)
                {
                    PlayerPreferenceData.CharListData = www.text;
                }
            }
        }
	}

	/// <summary>
	/// Coroutine that posts the account as a form field and parses the reply like
	/// GetCharListByString, but inline.
	/// </summary>
	private static IEnumerator GetAccountInfo2()
	{
		if (string.IsNullOrEmpty(GameManager.gameManager.LoginInfo.AccData.m_account))
			yield break;

		string url = "http://" + URLConfig.ApiHost + ":" + 8849 + "/accountinfo";
        Dictionary<string, string> headerDic = new Dictionary<string, string>();
        Dictionary<string, string> paraDic = new Dictionary<string, string>();
        paraDic.Add("account", GameManager.gameManager.LoginInfo.AccData.m_account);
        HttpWebRequest request = null;
        try
        {
            request = CreatePostHttpRequest(url, headerDic, paraDic, 15000);
            // GetResponse and ReadToEnd run synchronously inside the coroutine step, so the frame
            // waits for the whole request, up to the 15000 ms timeouts.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            string responseText = string.Empty;
            using (Stream stream = response.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                {
                    responseText = sr.ReadToEnd();
                    JsonData jdUserCheck = null;
                    try
                    {
                        jdUserCheck = JsonMapper.ToObject(responseText);
                        if (jdUserCheck == null)
                        {
                            yield break;
                        }
                        JsonData result = jdUserCheck["accountInfoList"];
                        JsonData[] ownedAccountDataArray = JsonMapper.ToObject<JsonData[]>(result.ToJson());
                        List<LoginUI.OwnedAccountData> listTempData = new List<LoginUI.OwnedAccountData>();
                        foreach (JsonData item in ownedAccountDataArray)
                        {
                            result = item;
                            LoginUI.OwnedAccountData element = new LoginUI.OwnedAccountData();
                            element.lCharId = Convert.ToInt64((string)result["charId"]);
                            element.nServerId = Convert.ToInt32((string)result["world"]);
                            element.charName = (string)result["charName"];
                            element.nMenPai = Convert.ToInt32((string)result["charMenPai"]);
                            element.nTransfer = Convert.ToInt32((string)result["charTransfer"]);
                            element.nLevel = Convert.ToInt32((string)result["charLevel"]);
                            listTempData.Add(element);
                        }
                        // Unlike RequestCharList, this fires the event even for an empty list; the
                        // cache is written only when there is at least one entry.
                        CEventManager.Instance.FireEvent<List<LoginUI.OwnedAccountData>>(EEventType.GET_OWNED_ACCOUNT, listTempData);
                        if (listTempData.Count > 0)
                        {
							PlayerPreferenceData.LastAccountRequestCharList = GameManager.Instance.LoginInfo.AccData.m_account;
							PlayerPreferenceData.LastDateRequestCharList = DateTime.Now.Month * 100 + DateTime.Now.Day;
                            if (responseText.Length < 102400)
                            {
							    PlayerPreferenceData.CharListData = responseText;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    sr.Close();
                }

                stream.Flush();
                stream.Close();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("[Error]:Exception:" + ex.Message + " " + ex.StackTrace);
        }
        finally
        {
            if (request != null)
            {
                request.Abort();
            }
        }
        yield return 0;
    }

	/// <summary>
	/// Builds a form-encoded POST and writes the body at once, so the caller only has to call
	/// GetResponse; an empty url throws ArgumentNullException.
	/// </summary>
	public static HttpWebRequest CreatePostHttpRequest(
		string url,
		IDictionary<string, string> httpHeaders,
		IDictionary<string, string> parameters,
		int timeout)
	{
		if (string.IsNullOrEmpty(url))
		{
			throw new ArgumentNullException("url");
		}

		HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;
		webRequest.Method = "POST";
		webRequest.ContentType = "application/x-www-form-urlencoded";
		webRequest.Timeout = timeout;
		// ReadWriteTimeout limits each read or write on the streams, while Timeout limits
		// GetResponse and GetRequestStream.
		webRequest.ReadWriteTimeout = timeout;
		webRequest.SendChunked = false;
		webRequest.TransferEncoding = null;
		// Each request uses its own connection and sends a fixed Content-Length body instead of
		// chunked transfer.
		webRequest.KeepAlive = false;

		if (httpHeaders != null && httpHeaders.Count > 0)
		{
			foreach (KeyValuePair<string, string> elem in httpHeaders)
			{
				webRequest.Headers.Set(elem.Key, elem.Value);
			}
		}

		if (parameters != null && parameters.Count > 0)
		{
			StringBuilder postParameters = new StringBuilder();
			int count = 0;
			// Joins pairs in the dictionary's enumeration order, with keys and values inserted as
			// given and not URL-encoded: {channelId:"5", serverId:"12"} gives
			// channelId=5&serverId=12.
			foreach (string key in parameters.Keys)
			{
				if (count > 0)
				{
					postParameters.AppendFormat("&{0}={1}", key, parameters[key]);
				}
				else
				{
					postParameters.AppendFormat("{0}={1}", key, parameters[key]);
				}

				++count;
			}

			byte[] data = Encoding.UTF8.GetBytes(postParameters.ToString());
			webRequest.ContentLength = data.Length;
			// Opening the request stream starts the connection; when parameters is null or empty,
			// no body is written and ContentLength is left unset.
			using (Stream stream = webRequest.GetRequestStream())
			{
				stream.Write(data, 0, data.Length);
				stream.Close();
			}
		}

		return webRequest;
	}
}
