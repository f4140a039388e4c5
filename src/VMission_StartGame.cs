/*
 * Tells the server a game is starting. Run starts a mission whose OnStart posts the device id,
 * version and time stamp to the start endpoint. The request is signed by hashing the user id,
 * device, version, time and MD5Key. The handler exits the app after a popup on error 999 and shows
 * msg on other errors. Otherwise it calls Finish, since the response carries nothing to store.
 */
using System;
using DrareRo;
using UnityEngine;


public class VMission_StartGame : CMission
{
    public static void Run(System.Action CompleteAction = null)
    {
        new VMission_StartGame().Start(CompleteAction);
    }

    public override void OnStart()
    {

        Json_StartGame request = new Json_StartGame();
        request.device = SystemInfo.deviceUniqueIdentifier;
        request.version = VDataManager.Version;
        request.time = CTime.GetNowTimeStamp();
        request.key = (CSingleton<CUserData>.Instance.SYTATROData.user_id + request.device + request.version + request.time + VDataManager.MD5Key).MD5().ToLower();

        CJXMHttp.Instance.PostRequest("start", request, OnStartGameResponse);
    }

    private void OnStartGameResponse(string responseStr)
    {
        var response = CJsonLoader.ParseJsonString<Json_StartGame_Response>(responseStr);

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
            VUI_CommonPopUp.Show(response.msg,EPopupButtonType.OK_ONLY);
            return;
        }

        Finish();
    }
}
