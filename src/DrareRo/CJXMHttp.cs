/*
 * Sends player actions to the game server and saves downloaded resources. PostRequest serializes
 * an object with JsonUtility, adds the action and the current user_id to the query string, and
 * starts SendPost. SendPost posts the UTF-8 bytes and passes the response text to the callback
 * only on success. DownloadRes fetches a URL and, on success only, writes its bytes to a local
 * path. Requests here run side by side rather than through a queue like CHttpSequence.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections;

namespace DrareRo
{
    public class CJXMHttp : CSingletonMono<CJXMHttp>
    {
        static readonly string URL = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://192.168.1.69/LovelyJump/LovelyJump.php";

        public void PostRequest(string action, object Obj, DelegateHttpRequest Callback)
        {
            string data = JsonUtility.ToJson(Obj);
            // For example, action "login" with user_id 7 gives "<URL>?action=login&id=7".
            string strURL = string.Format("{0}?action={1}&id={2}", URL, action, CSingleton<CUserData>.Instance.SYTATROData.user_id);

            CLOG.I("== HTTP REQUEST ==");
            CLOG.I("URL:{0}", strURL);
            CLOG.I("data:{0}\n", data);

            StartCoroutine(SendPost(strURL, data, Callback));
        }

        IEnumerator SendPost(string URL, string JsonData, DelegateHttpRequest Callback)
        {
            // utf-8 转 byte array
            byte[] dataBytes = System.Text.Encoding.UTF8.GetBytes(JsonData);

            // Passing a body makes WWW send a POST instead of a GET.
            WWW Req = new WWW(URL, dataBytes);
            yield return Req;

            CLOG.I("== HTTP RESPONSE ==");
            CLOG.I("isDone:{0}", Req.isDone);
            CLOG.I("error:{0}", Req.error);
            CLOG.I("data:{0}\n", Req.text);

            if (!Req.isDone || Req.error != null)
            {
                // Failures are only logged; Callback runs only when isDone is true and error is
                // null.
                CLOG.E("Http请求失败，失败信息：Req.isDone ={0} Req.error = {1}", Req.isDone, Req.error);
            }
            else
            {
                if(Callback != null)
                {
                    Callback(Req.text);
                }
            }

            Req.Dispose();
        }

        public void DownloadRes(string resUrl, string localPath, Action callback)
        {
            StartCoroutine(DownloadResCot(resUrl, localPath, callback));
        }

        private IEnumerator DownloadResCot(string resUrl, string localPath, Action callback)
        {
            WWW www = new WWW(resUrl);
            yield return www;
            if (!www.isDone || www.error != null)
            {
                // A failed download leaves the local file as it was and does not call back.
                CLOG.E("下载失败，失败信息：www.isDone ={0} www.error = {1}", www.isDone, www.error);
                www.Dispose();
                yield break;
            }
            byte[] bt = www.bytes;
            www.Dispose();
            // The file is written before callback runs, and callback takes no arguments.
            CLocalizeData.WriteFile(localPath, bt);

            if (callback != null)
            {
                callback();
            }
        }
    }
}
