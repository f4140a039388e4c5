/*
 * Asks the server to revive the player with a password. Run starts a mission carrying the entered
 * password. OnStart sends the password's lowercase MD5, the time and a key to the resurrection
 * endpoint; the key is hashed from the user id, that hashed password, the time and MD5Key. On
 * success, VPlayer.Instance.Relife runs before Finish.
 */
using System;
using DrareRo;
using UnityEngine;

public class VMission_Relife : CMission
{
    public static void Run(string password,System.Action callback = null)
    {
        new VMission_Relife() {Password = password}.Start(callback);
    }

    private string Password;

    public override void OnStart()
    {
        Json_Relife request = new Json_Relife();
        request.password = Password.MD5().ToLower();
        request.time = CTime.GetNowTimeStamp();
        request.key = (CSingleton<CUserData>.Instance.SYTATROData.user_id + request.password +
                       request.time + VDataManager.MD5Key).MD5().ToLower();

        CJXMHttp.Instance.PostRequest("resurrection", request, OnRelifeResponse);
    }

    private void OnRelifeResponse(string responseStr)
    {
        var response = CJsonLoader.ParseJsonString<Json_Relife_Response>(responseStr);

        if (response.error == 999)
        {
            VUI_CommonPopUp.Show("你的账号在其他设备登陆!", EPopupButtonType.OK_ONLY, isOK =>
            {
                CApp.Instance.Exit();
            });
            return;
        }

        // Other errors show the server's message without reviving the player or finishing.
        if (response.error != 0)
        {
            VUI_CommonPopUp.Show(response.msg, EPopupButtonType.OK_ONLY);
            return;
        }

        VPlayer.Instance.Relife();
        Finish();
    }
}
