/*
 * Reports the final score to the server's result endpoint. Run creates a mission carrying the
 * score and starts it. OnStart signs the request by hashing the user id, score, device, version,
 * time stamp and MD5Key. The response handler exits the app after a popup on error 999, shows the
 * server message on other errors, and otherwise calls Finish.
 */
using System;
using DrareRo;
using UnityEngine;

public class VMission_EndGame : CMission
{
    public static void Run(int TotalScore,System.Action callback = null)
    {
        new VMission_EndGame() {_TotalScore = TotalScore}.Start(callback);
    }


    private int _TotalScore;
    private System.Action Callback;
    public override void OnStart()
    {
        Json_GameEnd request = new Json_GameEnd();

        request.score = _TotalScore;
        request.device = SystemInfo.deviceUniqueIdentifier;
        request.version = VDataManager.Version;
        request.time = CTime.GetNowTimeStamp();
        // Any change to the order or set of concatenated parts produces a different key.
        request.key = (CSingleton<CUserData>.Instance.SYTATROData.user_id + request.score + request.device + request.version +
                       request.time + VDataManager.MD5Key).MD5().ToLower();
        CJXMHttp.Instance.PostRequest("result", request, OnEndGameResponse);
    }

    private void OnEndGameResponse(string responseStr)
    {
        var response = CJsonLoader.ParseJsonString<Json_GameEnd_Response>(responseStr);

        if (response.error == 999)
        {
            VUI_CommonPopUp.Show("你的账号在其他设备登陆!", EPopupButtonType.OK_ONLY, isOK =>
            {
                CApp.Instance.Exit();
            });
            return;
        }

        // On an ordinary error, the handler returns without calling Finish.
        if (response.error != 0)
        {
            VUI_CommonPopUp.Show(response.msg, EPopupButtonType.OK_ONLY);
            return;
        }

        Finish();
    }
}
