/*
 * Request and response shapes for the game's HTTP API, which the mission classes fill in, post and
 * parse. Each request type pairs with a _Response type. For login, start, result, resurrection,
 * toplist and querytask, the missions build the request key as the lowercase MD5 of the user id,
 * some request fields, the time stamp and VDataManager.MD5Key. Every response carries error and
 * msg, which the missions check in the same way. Error 999 means the account logged in on another
 * device and ends with the app exiting. Any other non-zero error shows msg.
 */
using System;

[Serializable]
public class Json_Login_Request
{
    public string name;
    public string shopid;
    public string shopname;
    public string headurl;
    public string device;
    /// <summary>
    /// Login sends the time stamp as text, while the other requests use long. The same string goes
    /// into the key hash.
    /// </summary>
    public string time;
    public string version;
    public string key;
}

[Serializable]
public class Json_Login_Response
{
    public Json_Login_Response_Config config;
    public int error;
    public string msg;
}

[Serializable]
public class Json_Login_Response_Config
{
    /// <summary>
    /// After a successful login, VMission_Login stores this object in VDataManager.GameConfig.
    /// </summary>
    public int reborn;
}

//---------------------------------------------

[Serializable]
public class Json_StartGame
{
    public string version;
    public long time;
    public string device;
    public string key;
}

[Serializable]
public class Json_StartGame_Response
{
    public int error;
    public string msg;
}

//---------------------------------------------

[Serializable]
public class Json_GameEnd
{
    public int score;
    public string device;
    public string version;
    public long time;
    public string key;
}

[Serializable]
public class Json_GameEnd_Response
{
    public int error;
    public string msg;
}

//---------------------------------------------

[Serializable]
public class Json_Relife
{
    /// <summary>
    /// VMission_Relife fills this with the lowercase MD5 of the entered password, and that hashed
    /// value is also part of the key.
    /// </summary>
    public string password;
    public long time;
    public string key;
}

[Serializable]
public class Json_Relife_Response
{
    public int cost;
    public int error;
    public string msg;
}

//---------------------------------------------

[Serializable]
public class Json_GetRank
{
    public long time;
    public string key;
}

[Serializable]
public class Json_GetRank_Response
{
    /// <summary>
    /// VMission_Rank keeps this whole block, both top and my, in VDataManager.RankData.
    /// </summary>
    public Json_GetRank_Response_Data data;
    public int error;
    public string msg;
}
[Serializable]
public class Json_GetRank_Response_Data
{
    public Json_GetRank_Response_Item[] top;
    public Json_GetRank_Response_Item[] my;
}

[Serializable]
public class Json_GetRank_Response_Item
{
    public int rank;
    public string name;
    public string headurl;
    public int score;
}



//---------------------------------------------

[Serializable]
public class Json_GetTask
{
    public long time;
    public string key;
}

[Serializable]
public class Json_GetTask_Response
{
    /// <summary>
    /// VMission_Task stores the entire response in VDataManager.TaskData, not just these entries.
    /// </summary>
    public Json_TaskConfig[] config;
    public int taskscore;
    public string taskflag;
    public int error;
    public string msg;
}

[Serializable]
public class Json_TaskConfig
{
    public int score;
    public int award;
}

//---------------------------------------------

[Serializable]
public class Json_GetTaskAward
{
    public int taskid;
    public string device;
    public long time;
    public string key;
}

[Serializable]
public class Json_GetTaskAward_Response
{
    public int award;
    public int error;
    public string msg;
}

//---------------------------------------------

[Serializable]
public class Json_GetEventInfo
{
    public long time;
    public string key;
}

[Serializable]
public class Json_GetEvent_Response
{
    public int getflag;
    public Json_GetEvent_Item[] top;
    public int myrank;
    public int myaward;
    public int error;
    public string msg;
}

[Serializable]
public class Json_GetEvent_Item
{
    public string name;
    public string headurl;
    public int rank;
    public int award;
}

//---------------------------------------------

[Serializable]
public class Json_GetEventAward
{
    public string device;
    public long time;
    public string key;
}

[Serializable]
public class Json_GetEventAward_Response
{
    public int award;
    public int error;
    public string msg;
}
