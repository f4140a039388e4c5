/// <summary>
/// Static store shared by the missions. They write their loaded config, login, rank and task
/// results here and read Version, MD5Key and ServerConfigVersion from it.
/// </summary>
public static class VDataManager
{

    public static JSON_Config Config;
    public static Json_Login_Response_Config GameConfig;
    public static Json_GetRank_Response_Data RankData;
    public static Json_GetTask_Response TaskData;
    public static Json_GetEvent_Response EventData;


    public static string MD5Key = "YOUR_MD5_KEY";
    public static string ServerConfigVersion = "UNKNOWN";
    public static string Version = "1.0";
}
