/*
 * Reports a device activation step to an HTTP endpoint once per new step, blocking the calling
 * thread until the response is read or fails. DeviceActivationMonitor builds a GET query, starts
 * BeginGetResponse and waits on the shared allDone event. RespCallback ends the response and
 * starts reading, and ReadCallBack chains 1024-byte reads into a RequestState buffer until the
 * stream ends. Every finishing or failing callback path sets allDone. A thread-pool wait aborts
 * the request if no response arrives within 2000 ms, which makes RespCallback fail and set the
 * event.
 */
namespace ixlavo.hotfix
{
    using System;
    using System.Net;
    using System.Text;
    using System.Threading;
    using UnityEngine;

    public class GameStatics
    {
        /// <summary>
        /// One static event is shared by every call: it is reset before each request, the caller
        /// blocks on it and the callbacks set it.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);

        private const int BUFFER_SIZE = 1024;
        private const int DefaultTimeout = 2000; // 2 seconds timeout

        // Abort the request if the timer fires.
        private static void TimeoutCallback(object state, bool timedOut)
        {
            if (timedOut)
            {
                HttpWebRequest request = state as HttpWebRequest;
                if (request != null)
                {
                    request.Abort();
                }
            }
        }

        public static void DeviceActivationMonitor(int step)
        {
            // Steps are reported only in rising order, so a step at or below the saved one returns
            // at once. The new step is saved before the request, so it is not sent again even if
            // the request fails.
            if (step <= PlayerPreferenceData.DeviceActivationStep)
                return;

            PlayerPreferenceData.DeviceActivationStep = step;

            // The parameters below are appended as a query string, so the request is a GET with no
            // body.
            string url = "http://" + URLConfig.ApiHost + ":" + 8849 + "/devactive";

            // Server time in milliseconds is converted to DateTime ticks and formatted with the
            // current culture's short date pattern "d".
            string postData = "?reportTime=" + new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond).ToString("d");
            postData += "&channelId=" + ChanConnector.GetChannelId();
            postData += "&channelName=" + ChanConnector.GetChannelName();
            postData += "&deviceId=" + SystemInfo.deviceUniqueIdentifier;
            postData += "&deviceName=" + SystemInfo.deviceModel;
            postData += "&packageName=" + ChanConnector.GetPackageName();
            postData += "&step=" + step.ToString();

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url + postData);

                // Create the request state and attach the request to it.
                RequestState requestState = new RequestState();
                requestState.request = request;

                // The reset must come before BeginGetResponse; otherwise a Set left over from an
                // earlier call would let WaitOne return at once.
                allDone.Reset();

                // Start the asynchronous request.  
                IAsyncResult result = request.BeginGetResponse(RespCallback, requestState);

                // Register a wait handle for the response. if Timeout
                // set timeout = 2 seconds. 
                ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, TimeoutCallback, request, DefaultTimeout, true);

                // Wait until the response has been handled; on timeout the request is aborted.
                allDone.WaitOne();

                // Release the HttpWebResponse resource.  
                requestState.response.Close();
            }
            catch (WebException webex)
            {
                Debug.LogError("DeviceActivationMonitor WebException : Message = " + webex.Message + "Status = " + webex.Status);
            }
            catch (Exception ex)
            {
                Debug.LogError("DeviceActivationMonitor Exception : Source = " + ex.Source + "Message = " + ex.Message);
            }
        }

        private static void RespCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                RequestState requestState = (RequestState)asynchronousResult.AsyncState;
                HttpWebRequest myHttpWebRequest = requestState.request;
                // EndGetResponse throws WebException when the timeout aborted the request or the
                // server returned an error status. The catches below then set allDone so the
                // caller stops waiting.
                requestState.response = (HttpWebResponse)myHttpWebRequest.EndGetResponse(asynchronousResult);

                // Read the response into a Stream object.  
                System.IO.Stream responseStream = requestState.response.GetResponseStream();

                requestState.streamResponse = responseStream;
                // The first read fills BufferRead with up to BUFFER_SIZE bytes, and ReadCallBack
                // continues the chain from there.
                IAsyncResult asynRead = responseStream.BeginRead(requestState.BufferRead, 0, BUFFER_SIZE, ReadCallBack, requestState);

            }
            catch (WebException webex)
            {
                Debug.LogError("DeviceActivationMonitor RespCallback WebException : Message = " + webex.Message + "Status = " + webex.Status);
                allDone.Set();
            }
            catch (Exception ex)
            {
                Debug.LogError("DeviceActivationMonitor RespCallback Exception : Source = " + ex.Source + "Message = " + ex.Message);
                allDone.Set();
            }
        }

        private static void ReadCallBack(IAsyncResult asyncResult)
        {
            try
            {
                RequestState requestData = (RequestState)asyncResult.AsyncState;
                System.IO.Stream responseStream = requestData.streamResponse;
                int read = responseStream.EndRead(asyncResult);
                // Read the response into a buffer string
                if (read > 0)
                {
                    // Each chunk is decoded as ASCII, so bytes above 127 become '?'. The next read
                    // starts before returning, which keeps allDone unset until the stream ends.
                    requestData.requestData.Append(Encoding.ASCII.GetString(requestData.BufferRead, 0, read));
                    IAsyncResult asynchronousResult = responseStream.BeginRead(requestData.BufferRead, 0, BUFFER_SIZE, ReadCallBack, requestData);
                    return;
                }
                else
                {
                    // The collected content is logged only when it is longer than one character.
                    if(requestData.requestData.Length > 1)
                    {
                        string stringContent = requestData.requestData.ToString();
                        Debug.Log("Device Monitor: " + stringContent);
                    }

                    // Close the Stream object.  
                    responseStream.Close();
                }

            }
            catch (WebException webex)
            {
                Debug.LogError("DeviceActivationMonitor ReadCallBack WebException : Message = " + webex.Message + "Status = " + webex.Status);
            }
            catch (Exception ex)
            {
                Debug.LogError("DeviceActivationMonitor ReadCallBack Exception : Source = " + ex.Source + "Message = " + ex.Message);
            }

            // Reached after the last read and after any exception, which releases the thread
            // blocked in DeviceActivationMonitor.
            allDone.Set();
        }

        // State object for reading the response asynchronously
        public class RequestState
        {
            // Buffer for reading data
            public byte[] BufferRead;
            public System.Text.StringBuilder requestData;    // Received response data

            public HttpWebRequest request;     // Client connection
            public HttpWebResponse response;
            public System.IO.Stream streamResponse;
            private const int BUFFER_SIZE = 1024;

            public RequestState()
            {
                // The buffer is sized by this class's BUFFER_SIZE, while the reads pass the outer
                // class's BUFFER_SIZE as the count, so the two constants must stay equal.
                BufferRead = new byte[BUFFER_SIZE];
                requestData = new System.Text.StringBuilder("");
                request = null;
                streamResponse = null;
            }
        }
    }
}
