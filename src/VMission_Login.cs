/*
 * Logs the current user in by posting their name, shop, avatar URL, device id, time and version to
 * the login endpoint, signed with an MD5 key. On success, the returned config goes into
 * VDataManager.GameConfig and the mission finishes. Any non-zero error shows a popup whose OK
 * button exits the app: a fixed message for 999 and the server's msg otherwise.
 */
using DrareRo;
using UnityEngine;

public class VMission_Login : CMission
{
    public override void OnStart()
    {
        var sytatroData = CSingleton<CUserData>.Instance.SYTATROData;

        Json_Login_Request request = new Json_Login_Request();
        request.name = sytatroData.user_name;
        request.shopid = sytatroData.localID;
        request.shopname = sytatroData.local;
        request.headurl = sytatroData.user_icon;
        request.device = SystemInfo.deviceUniqueIdentifier;
        request.time = CTime.GetNowTimeStamp().ToString();
        request.version = VDataManager.Version;
        // Only the user id, shop id, device, version and time go into the hash. Name, shop name
        // and head URL are sent but not signed.
        request.key = (sytatroData.user_id + request.shopid + request.device + request.version + request.time +
                       VDataManager.MD5Key).MD5().ToLower();
        CJXMHttp.Instance.PostRequest("login", request, OnLoginResponse);
    }

    private void OnLoginResponse(string responseStr)
    {
        var response = CJsonLoader.ParseJsonString<Json_Login_Response>(responseStr);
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
            VUI_CommonPopUp.Show(response.msg, EPopupButtonType.OK_ONLY, isOK =>
            {
                CApp.Instance.Exit();
            });
            return;
        }

        VDataManager.GameConfig = response.config;
        Finish();
    }
}
