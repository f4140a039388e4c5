/*
 * Runs an action after a delay: DelayToDo starts a coroutine on this component that waits the
 * given seconds of scaled game time, then calls the action if it is not null.
 */
using System;
using System.Collections;
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 协程管理：延时执行
    /// </summary>
    public class CCoroutineManager : CSingletonMono<CCoroutineManager>
    {
        public void DelayToDo(float seconds, Action action)
        {
            StartCoroutine(DelayToDoCot(seconds, action));
        }

        private IEnumerator DelayToDoCot(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            if (action != null)
                action();
        }
    }
}
