/*
 * Wraps one Unity WWW request and passes its outcome to at most one of three callback kinds. Each
 * constructor starts the WWW at once and stores the delegates. The owner must then poll
 * callback(), which waits until the request is done, or call callBackTimeOut or callBackDisConnect
 * itself. Delegates are checked in the order text, bytes, order object, and only the first
 * non-null one is invoked. The order-object path writes error and result into the RPOrderBase
 * given to the constructor before handing it back.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using WelroTro;
using LitJson;
/// <summary>
/// Receives the RPOrderBase given to the constructor after callback or callBackTimeOut has written
/// its error and result.
/// </summary>
public delegate void WelrotroHttpRPDelegate(RPOrderBase orderBase);
namespace WelroTro
{
	public class WelrotroHttpRequest
	{
		#region Data
		public string							m_requestURL;
		public string							m_requestParam;
		public WelrotroHttpTextDelegate			m_HttpTextDelegate;
		public WelrotroHttpBytesDelegate			m_HttpBytesDelegate;
		public WelrotroHttpRPDelegate				m_HttpRPDelegate;
		public RPOrderBase						orderBase;
		public WWW								wwwObject;
		/// <summary>
		/// No constructor sets it, so it holds 0 until the owner assigns a deadline.
		/// </summary>
		public float							TimeoutAt;
		public bool                             IsCanRequest=false;
		

		#endregion
		#region	structure and destructor&initialization
		public							WelrotroHttpRequest(string url, string param, WelrotroHttpTextDelegate func, WelrotroHttpBytesDelegate bytesFunc = null,bool isCanRequest = false)
		{
			m_requestURL		= url;
			m_requestParam		= param;
            IsCanRequest        = isCanRequest;
            // param is encoded as UTF-8, so "a=1" becomes 3 bytes while a non-ASCII character
            // takes up to 4; a null param hands WWW null data.
            byte[]  data        = null;
            if (param!= null)
            {
                data                = System.Text.Encoding.UTF8.GetBytes(param);
            }
			m_HttpTextDelegate	= func;
            m_HttpBytesDelegate = bytesFunc;
            // A WWW starts transferring as soon as it is created, so constructing this object
            // already sends the request.
            wwwObject           = new WWW(url,data );
		}
        public WelrotroHttpRequest(string url, byte[] param, WelrotroHttpTextDelegate func, WelrotroHttpBytesDelegate bytesFunc = null, bool isCanRequest = false)
		{
            m_requestURL = url;
            m_HttpTextDelegate = func;
            m_HttpBytesDelegate = bytesFunc;
            IsCanRequest = isCanRequest;
            Dictionary<string, string> h = new Dictionary<string, string>();
            h.Add("1", "2");
            wwwObject = new WWW(url, param, h);
		}

        public WelrotroHttpRequest(string url, WWWForm param, WelrotroHttpTextDelegate func, WelrotroHttpBytesDelegate bytesFunc = null, bool isCanRequest = false)
        {
            m_requestURL = url;
            m_HttpTextDelegate = func;
            m_HttpBytesDelegate = bytesFunc;
            IsCanRequest = isCanRequest;
            wwwObject = new WWW(url, param );
            // The form bytes are decoded with the platform default encoding only for this log
            // line; this does not change what WWW sends.
            string p = System.Text.Encoding.Default.GetString(param.data, 0, param.data.Length);
            Debuger.Log("send to = " + url + p);
        }

        public WelrotroHttpRequest(string url, WWWForm param, RPOrderBase rp, WelrotroHttpRPDelegate rpdelegate = null, bool isCanRequest = false)
        {
            m_requestURL = url;
            m_HttpRPDelegate = rpdelegate;
            IsCanRequest = isCanRequest;
            // callback and callBackTimeOut write error and result into this object before passing
            // it to m_HttpRPDelegate.
            orderBase = rp;
             wwwObject = new WWW(url, param );
            string p = System.Text.Encoding.Default.GetString(param.data, 0, param.data.Length);
            Debuger.Log("send to = " + url + p);
        }
		#endregion

		#region	public functions
        /// <summary>
        /// Uses the same text, bytes, order priority as callback. Text receives the fixed error
        /// "timeout", but bytes receives wwwObject.error, which can still be null for a request
        /// that has not failed.
        /// </summary>
        public void callBackTimeOut()
        {
            if (m_HttpTextDelegate != null)
            {
                callbackText(false, true);
                return;
            }
            if (m_HttpBytesDelegate != null)
            {
                callbackBytes(false);
                return;
            }
            if (m_HttpRPDelegate != null)
            {
                orderBase.error = "timeout";
                orderBase.result = null;
                m_HttpRPDelegate(orderBase);
                return;

            }
        }
		public void	callback()
		{
			// Returns without invoking anything until the WWW finishes, so the owner must keep
			// calling it until it fires.
			if(!wwwObject.isDone)
				return;
			if(m_HttpTextDelegate != null)
			{
				// Success is judged only by error being null, so an empty response text still
				// counts as success.
				callbackText(wwwObject.error == null);
                return;
			}
            if (m_HttpBytesDelegate != null)
            {
                callbackBytes(wwwObject.error == null);
                return;
            }
            if (m_HttpRPDelegate != null)
            {
                orderBase.error = wwwObject.error;
                // On error, result is not cleared and keeps whatever value it already held; only
                // callBackTimeOut sets it to null.
                if (wwwObject.error == null)
                {
                    orderBase.result = wwwObject.text;
                }
               
                m_HttpRPDelegate(orderBase);
                return;

            }
		}

        /// <summary>
        /// Only the text delegate is notified; requests built with a bytes or order delegate get no
        /// call from this method.
        /// </summary>
        public void callBackDisConnect()
        {
            if (m_HttpTextDelegate != null)
            {
                m_HttpTextDelegate(false, null, "connect fail");
            }
        }
		/// <summary>
		/// isTimeOut matters only when success is false; it replaces wwwObject.error with the fixed
		/// message "timeout".
		/// </summary>
		public void callbackText(bool success,bool isTimeOut=false)
		{
			if(success)
                m_HttpTextDelegate(success, wwwObject.text, null);
			else if(isTimeOut)
                m_HttpTextDelegate(success, null, "timeout");
			else
                m_HttpTextDelegate(success, null, wwwObject.error);
		}

        public void callbackBytes(bool success)
        {
            if (success)
                m_HttpBytesDelegate(success, wwwObject.bytes, null);
            else
            {
                // The loading indicator is ended only on the failure branch, before the delegate
                // runs.
                NetLoading.GetInstance().EndLoading();
                m_HttpBytesDelegate(success, null, wwwObject.error);
               
            }
               
        }


		#endregion
		
	}
}
