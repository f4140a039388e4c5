/*
 * Runs queued WWW loads strictly one at a time, driven from Update. CreateHttpLoader only enqueues
 * a StartLoad enumerator. Work starts the item at the head of the queue when DoNext is true and
 * then clears it, and Loading sets it back once the request finishes, so the next item starts on a
 * later frame. Both callbacks receive the WWW before StartLoad disposes it.
 */
using System.Collections;
using System.Collections.Generic;

namespace DrareRo
{
    public class CHttpSequence : CSingletonMono<CHttpSequence>
    {
        Queue<IEnumerator> m_WorkQueue = new Queue<IEnumerator>();
        /// <summary>
        /// Gate shared by Work and Loading; true means no load is running.
        /// </summary>
        bool DoNext = true;

        void Update() 
        {
            Work();
        }

        void Work()
        {
            if (DoNext && m_WorkQueue.Count > 0)
            {
                StartCoroutine(m_WorkQueue.Dequeue());
                DoNext = false;
            }
        }

        public void CreateHttpLoader(string URL, DelegateHttpLoadComplete CompleteCallBack = null, DelegateHttpLoading LoadingCallBack = null, EHttpLocation EHT = EHttpLocation.REMOTE)
        {
            // Calling StartLoad here only builds the enumerator; none of its body, logging
            // included, runs until Work starts it.
            m_WorkQueue.Enqueue(StartLoad(URL, CompleteCallBack, LoadingCallBack, EHT));
        }

        IEnumerator StartLoad(string URL, DelegateHttpLoadComplete CompleteCallBack = null, DelegateHttpLoading LoadingCallBack = null, EHttpLocation EHT = EHttpLocation.REMOTE)
        {
            if (EHT == EHttpLocation.LOCAL)
            {
                URL = "file://" + URL;
                CLOG.I("read local file uri={0}", URL);
            }
            else
            {
                CLOG.I("read remote file url={0}", URL);
            }

            yield return null;

            var HttpObj = new UnityEngine.WWW(URL);

            yield return StartCoroutine(Loading(HttpObj, CompleteCallBack, LoadingCallBack));
            // Disposal comes after both callbacks, so they must copy any data they need while they
            // run.
            HttpObj.Dispose();
        }

        IEnumerator Loading(UnityEngine.WWW HttpObj, DelegateHttpLoadComplete CompleteCallBack = null, DelegateHttpLoading LoadingCallBack = null)
        {
            while (!HttpObj.isDone)
            {
                // Runs once per frame until isDone, for example to read progress.
                if (LoadingCallBack != null)
                {
                    LoadingCallBack(HttpObj);
                }

                yield return null;
            }

            // Set before the callbacks, so a load enqueued from a callback is not held back by
            // this one.
            DoNext = true;
            if (HttpObj.error != null)
            {
                CLOG.W("Http Loading Error: URL:{0} Error:{1}", HttpObj.url, HttpObj.error);

                if (CompleteCallBack != null)
                {
                    CompleteCallBack(HttpObj, false);
                }
            }
            else
            {
                if (CompleteCallBack != null)
                {
                    CompleteCallBack(HttpObj, true);
                }
            }
        }
    }
}
