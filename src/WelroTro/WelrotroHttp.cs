/*
 * Queues WWW-based requests in a lazily created singleton and settles them from Update, which must
 * be called every frame, as the engine components do. The send methods wrap their arguments in a
 * WelrotroHttpRequest and append it. Each Update pass gives every queued request one outcome. It
 * gets the disconnect callback when the connection flag is off and the request is not allowed
 * through, the timeout callback once it has waited past TimeoutLimit, or the normal callback when
 * its WWW is done. Settled requests are removed only after the loop, since removing by index
 * inside it would skip the next entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelroTro
{
    /// <summary>
    /// HTTP请求原生
    /// </summary>
    public class WelrotroHttp
    {
        /// <summary>
        /// http请求队列
        /// </summary>
        private ArrayList m_HttpRequestList;

        /// <summary>
        /// Measured in seconds and compared against the summed Time.deltaTime of each request.
        /// </summary>
        public int TimeoutLimit = 30;

        /// <summary>
        /// 获得HTTP对象
        /// </summary>
        /// <returns></returns>
        private static WelrotroHttp m_instance = null;
        public static WelrotroHttp instance()
        {
            if (m_instance == null)
            {
                m_instance = new WelrotroHttp();
            }
            return m_instance;
        }

        public void Update()
        {
			if(m_HttpRequestList == null || m_HttpRequestList.Count <= 0){
				return;
			}
            ArrayList reqCompletedInfos = new ArrayList(); //待 移除的条目
            for (int i = 0; i < m_HttpRequestList.Count; i++)
            {
                WelrotroHttpRequest request = (WelrotroHttpRequest)m_HttpRequestList[i];
                // This check comes before isDone, so a blocked request ends with the disconnect
                // callback even if its response has already arrived.
                if (!LinesDefine.IsConnnet && !request.IsCanRequest)
                {
                    NetLoading.GetInstance().EndLoading();
                    request.callBackDisConnect();
                    reqCompletedInfos.Add(request);
                }
                else if (!request.wwwObject.isDone)
                {
                    // Time.deltaTime follows Time.timeScale, so the timer stops while timeScale is
                    // zero; at 60 frames per second a request times out after roughly 1800 frames.
                    request.TimeoutAt += Time.deltaTime;
                    float curProgress = request.wwwObject.progress;
                    if (request.TimeoutAt > TimeoutLimit && curProgress < 1f)
                    {
                        NetLoading.GetInstance().EndLoading();
                        Debuger.Log("请求超时");
                        request.callBackTimeOut();
                        reqCompletedInfos.Add(request);
                    }
                }
                else
                {
                    // isDone is also true when the WWW ended with an error, so that case reaches
                    // this callback too.
                    request.callback();
                    reqCompletedInfos.Add(request);
                }
            }
            foreach (WelrotroHttpRequest info in reqCompletedInfos)
            {
                m_HttpRequestList.Remove(info);
            }
            reqCompletedInfos.Clear();
        }

        public void send(string url, string param = null, WelrotroHttpTextDelegate func = null, WelrotroHttpBytesDelegate bytesFunc = null, bool isCanRequest = false)
        {
            // A null url is dropped silently, and no callback ever fires for it.
            if (url == null)
            {
                return;
            }
            WelrotroHttpRequest http = new WelrotroHttpRequest(url, param, func, bytesFunc, isCanRequest);
            if (m_HttpRequestList == null)
            {
                m_HttpRequestList = new ArrayList();
            }
            m_HttpRequestList.Add(http);
        }

        public void sendBytes(string url, byte[] param, WelrotroHttpTextDelegate func = null, WelrotroHttpBytesDelegate bytesFunc = null, bool isCanRequest = false)
        {
            if (url == null)
            {
                return;
            }
            WelrotroHttpRequest http = new WelrotroHttpRequest(url, param, func, bytesFunc, isCanRequest);
            if (m_HttpRequestList == null)
            {
                m_HttpRequestList = new ArrayList();
            }
            m_HttpRequestList.Add(http);
        }

        public void sendPost(string url, WWWForm from = null, WelrotroHttpTextDelegate func = null, WelrotroHttpBytesDelegate bytesFunc = null, bool isCanRequest = false)
        {
            if (url == null)
            {
                return;
            }
            WelrotroHttpRequest http = new WelrotroHttpRequest(url, from, func, bytesFunc, isCanRequest);
            if (m_HttpRequestList == null)
            {
                m_HttpRequestList = new ArrayList();
            }
            m_HttpRequestList.Add(http);
        }

        public void sendPost(string url, WWWForm from = null, RPOrderBase rp = null, WelrotroHttpRPDelegate rpdelegate = null, bool isCanRequest = false)
        {
            if (url == null)
            {
                return;
            }
            WelrotroHttpRequest http = new WelrotroHttpRequest(url, from, rp, rpdelegate, isCanRequest);
            if (m_HttpRequestList == null)
            {
                m_HttpRequestList = new ArrayList();
            }
            m_HttpRequestList.Add(http);
        }

    }

}
