/*
 * On GAME_START it initializes, shows the logo UI and, when that finishes, loads the config from
 * Resources, runs the login mission, then switches to scene "02_Main".
 */
using UnityEngine;
using DrareRo;

public class VScene_Logo : MonoBehaviour, IMsgReceiver
{
    void Awake()
    {
        CMsgDispatcher.AddMessageHandler(this, ECustomMessageType.GAME_START, StartGame);
    }

    public static void StartGame(params object[] parms)
    {
        CMain.Init();

        CUIBase<VUI_Logo>.CreateUI().Show(OnLogoShowComplete);
    }

    static void OnLogoShowComplete()
    {
        JSON_Config jsonConfig = CJsonLoader.LoadJsonFromResources<JSON_Config>("Config/config");
        VDataManager.Config = jsonConfig;

        new VMission_Login().Start(() =>
        {
            CSingletonMono<CSceneManager>.Instance.ChangeSceneImmediately("02_Main");
        });
    }
}
