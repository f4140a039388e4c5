/*
 * Loads the player's task list. It posts a time stamp and a key hashed from the user id, time and
 * MD5Key to the querytask endpoint. On success it keeps the whole response, including tiers, task
 * score and flag, in VDataManager.TaskData before finishing. Error 999 exits the app after a
 * popup; other errors just show msg.
 */
using System;
using DrareRo;
using UnityEngine;

public class VMission_Task : CMission
{
    public override void OnStart()
    {
        Json_GetTask request = new Json_GetTask();
        request.time = CTime.GetNowTimeStamp();
        request.key = (CSingleton<CUserData>.Instance.SYTATROData.user_id + request.time + VDataManager.MD5Key).MD5().ToLower();
        CJXMHttp.Instance.PostRequest("querytask", request, OnTaskResponse);
    }

    private void OnTaskResponse(string responseStr)
    {
        var response = CJsonLoader.ParseJsonString<Json_GetTask_Response>(responseStr);

        if (response.error == 999)
        {
            VUI_CommonPopUp.Show("你的账号在其他设备登陆!", EPopupButtonType.OK_ONLY, isOK =>
            {
                CApp.Instance.Exit();
            });
            return;
        }

        if (response.error != 0)
        {
            VUI_CommonPopUp.Show(response.msg, EPopupButtonType.OK_ONLY);
            return;
        }

        VDataManager.TaskData = response;
        Finish();
    }
}
