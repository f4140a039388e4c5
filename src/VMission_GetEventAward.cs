/*
 * Claims the event reward. OnStart posts a signed request to activityaward. The response handler
 * reports errors in popups, or on success marks the cached event data, shows the award and
 * finishes the mission.
 */
using UnityEngine;
using DrareRo;
using System;

/// <summary>
/// 领取活动奖励任务
/// </summary>
public class VMission_GetEventAward : CMission
{
    public static void Run(Action callback = null)
    {
        new VMission_GetEventAward().Start(callback);
    }

    public override void OnStart()
    {
        Json_GetEventAward jso = new Json_GetEventAward();
        jso.device = SystemInfo.deviceUniqueIdentifier;
        jso.time = CTime.GetNowTimeStamp();

        // The key is the lowercase MD5 of the user id, device, timestamp and MD5Key, concatenated
        // in that order.
        jso.key = (
            CSingleton<CUserData>.Instance.SYTATROData.user_id + 
            jso.device + jso.time + VDataManager.MD5Key
            ).MD5().ToLower();

        CSingletonMono<CJXMHttp>.Instance.PostRequest("activityaward", jso, OnGetEventAwardResponse);
    }

    private void OnGetEventAwardResponse(string responseStr)
    {
        Json_GetEventAward_Response response = CJsonLoader.ParseJsonString<Json_GetEventAward_Response>(responseStr);

        // Error 999 shows a fixed popup whose button exits the app; Finish is reached only on
        // success.
        if (response.error == 999)
        {
            VUI_CommonPopUp.Show("你的账号在其他设备登陆!", EPopupButtonType.OK_ONLY, (isOK) =>
             {
                 CSingletonMono<CApp>.Instance.Exit();
             });
        }
        else if (response.error != 0)
        {
            VUI_CommonPopUp.Show(response.msg);
        }
        else
        {
            VDataManager.EventData.getflag = 2;
            VUI_ScoreHint.Show(response.award);
            this.Finish();
        }
    }
}
