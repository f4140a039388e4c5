/*
 * Fetches the leaderboard. It posts a time stamp and a key hashed from the user id, time and
 * MD5Key to the toplist endpoint, then stores the response's data block in VDataManager.RankData
 * and finishes. Error 999 shows a popup that exits the app. Other errors only show msg and leave
 * the mission unfinished.
 */
using System;
using DrareRo;
using UnityEngine;

public class VMission_Rank : CMission
{
    public override void OnStart()
    {
        Json_GetRank request = new Json_GetRank();
        request.time = CTime.GetNowTimeStamp();
        request.key = (CSingleton<CUserData>.Instance.SYTATROData.user_id + request.time + VDataManager.MD5Key).MD5().ToLower();
        CJXMHttp.Instance.PostRequest("toplist", request, OnRankResponse);
    }

    private void OnRankResponse(string responseStr)
    {
        var response = CJsonLoader.ParseJsonString<Json_GetRank_Response>(responseStr);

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

        VDataManager.RankData = response.data;
        Finish();
    }
}
