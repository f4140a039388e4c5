/*
 * Fetches event info with a signed request to queryactivity; on success it replaces
 * VDataManager.EventData with the whole response and finishes.
 */
using UnityEngine;
using DrareRo;
using System;

/// <summary>
/// 获取活动信息任务
/// </summary>
public class VMission_GetEventInfo : CMission
{
    public VMission_GetEventInfo()
    {

    }
    public override void OnStart()
    {
        Json_GetEventInfo jso = new Json_GetEventInfo();
        jso.time = CTime.GetNowTimeStamp();

        // No device id is sent or hashed here; the key covers only the user id, timestamp and
        // MD5Key.
        jso.key = (
            CSingleton<CUserData>.Instance.SYTATROData.user_id +
            jso.time + VDataManager.MD5Key
            ).MD5().ToLower();

        CSingletonMono<CJXMHttp>.Instance.PostRequest("queryactivity", jso, OnGetEventResponse);
    }

    private void OnGetEventResponse(string responseStr)
    {
        Json_GetEvent_Response response = CJsonLoader.ParseJsonString<Json_GetEvent_Response>(responseStr);

        // Error 999 exits the app after its popup; other errors show the server message and leave
        // the mission unfinished.
        if (response.error == 999)
        {
            VUI_CommonPopUp.Show("你的账号在其他设备登陆!", EPopupButtonType.OK_ONLY, 
                (isOK) =>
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
            VDataManager.EventData = response;
            this.Finish();
        }
    }
}
