/*
 * Claims a task reward. Run creates the mission with the task id and the amount to display, and
 * OnStart posts a signed request to taskaward. A successful reply shows that amount and finishes
 * the mission.
 */
using UnityEngine;
using DrareRo;
using System;

/// <summary>
/// 领取任务奖励任务
/// </summary>
public class VMission_GetTaskAward : CMission
{
    private int index;                              //任务编号
    /// <summary>
    /// This amount is shown on success instead of any value from the response.
    /// </summary>
    private int Award;                              //提示UI 奖励数值      
    public VMission_GetTaskAward()
    {

    }

    /// <summary>
    /// 运行该任务
    /// </summary>
    /// <param name="id">任务编号</param>
    /// <param name="award">奖励数值</param>
    /// <param name="callback">完成回调</param>
    public static void Run(int id, int award, Action callback)
    {
        new VMission_GetTaskAward()
        {
            index = id,
            Award = award
        }.Start(callback);

    }

    public override void OnStart()
    {
        Json_GetTaskAward jso = new Json_GetTaskAward();
        jso.taskid = index;
        jso.device = SystemInfo.deviceUniqueIdentifier;
        jso.time = CTime.GetNowTimeStamp();

        // The key hashes the user id, task id, device, timestamp and MD5Key in that order, then
        // lowercases the result.
        jso.key = (
            CSingleton<CUserData>.Instance.SYTATROData.user_id +
            jso.taskid + jso.device + jso.time + VDataManager.MD5Key
            ).MD5().ToLower();

        CSingletonMono<CJXMHttp>.Instance.PostRequest("taskaward", jso, OnGetTaskResponse);
    }

    private void OnGetTaskResponse(string responseStr)
    {
        Json_GetTaskAward_Response response = CJsonLoader.ParseJsonString<Json_GetTaskAward_Response>(responseStr);

        // Error 999 exits the app after its popup; any other error shows the server message
        // without finishing.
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
            VUI_ScoreHint.Show(Award);
            this.Finish();
        }
    }
}
