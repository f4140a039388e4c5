using System;
/// <summary>
/// 大厅账户信息
/// </summary>
[Serializable]
public class SYTATRODataInfo
{
    //变量声明
    /// <summary>
    /// 用户session
    /// </summary>
    public string session_id;
    /// <summary>
    /// 用户id
    /// </summary>
    public string user_id;
    /// <summary>
    /// 用户昵称
    /// </summary>
    public string user_name;
    /// <summary>
    /// 用户等级
    /// </summary>
    public string user_grade;
    /// <summary>
    /// 用户性别
    /// </summary>
    public string user_sex;
    /// <summary>
    /// 用户头像url
    /// </summary>
    public string user_icon;
    /// <summary>
    /// 用户分数
    /// </summary>
    public string score;
    /// <summary>
    /// 用户vip等级
    /// </summary>
    public string vip_grade;
    /// <summary>
    /// 游戏id
    /// </summary>
    public string game_id;
    /// <summary>
    /// 注册地区
    /// </summary>
    public string local;
    /// <summary>
    /// 注册地区对应的国际代码
    /// </summary>
    public string localID;
}
