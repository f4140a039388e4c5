/*
 * Loads config.json from the local game folder into VDataManager.Config, downloading it first if
 * needed. If the local file exists and its Version equals VDataManager.ServerConfigVersion, it is
 * parsed right away. Otherwise the file is downloaded from the config URL to the same path and
 * parsed in the download callback. On both paths Finish runs only after Config is set.
 */
using System.IO;
using DrareRo;
using UnityEngine;

public class VMission_LoadConfig : CMission
{
    /// <summary>
    /// The GAME_CONFIG_URL environment variable overrides the built-in base. The file name is
    /// appended directly, so the base must end with a slash.
    /// </summary>
    private static readonly string JSON_CONFIG_URL = System.Environment.GetEnvironmentVariable("GAME_CONFIG_URL") ?? "http://203.0.113.69/LovelyJump/";

    private const string CONFIG_FILE_NAME = "config.json";

    public override void OnStart()
    {
        CheckResAndLoadIt();
    }

    /// <summary>
    /// 检查本地是否有app端目录中的配置，如果没有或版本不同则从服务器下载
    /// </summary>
    private void CheckResAndLoadIt()
    {

        string url = JSON_CONFIG_URL  + CONFIG_FILE_NAME;
        var localPath = CLocalizeData.GAME_FOLDER + CONFIG_FILE_NAME;
        // A file that passes this check is parsed twice: once inside the check and again below.
        if (CheckResFileIsNew(CONFIG_FILE_NAME))
        {
            CLOG.I("the config file is new! load it and enter next");
            var ms = CJsonLoader.LoadJsonFromFile<JSON_Config>(localPath);
            VDataManager.Config = ms;
            Finish();
        }
        else
        {
            CLOG.I("the config file is old or un exist! load it from {0}", url);
            CJXMHttp.Instance.DownloadRes(url, localPath, () =>
            {
                CLOG.I("load finish! the new config is in {0}", localPath);
                var ms = CJsonLoader.LoadJsonFromFile<JSON_Config>(localPath);
                VDataManager.Config = ms;
                Finish();
            });
        }
    }


    /// <summary>
    /// 检查本地配置文件的版本是否和服务器配置版本相同，同则返回true，不同则返回false(需要更新资源)，错误也返回false
    /// </summary>
    /// <param name="resFileName"></param>
    /// <returns></returns>
    private bool CheckResFileIsNew( string resFileName)
    {
        string localFileUrl = CLocalizeData.GAME_FOLDER + resFileName;

        CLOG.I("check config file url:{0}", localFileUrl);
        FileInfo File = new FileInfo(localFileUrl);
        if (File.Exists)
        {
            try
            {
                var config = CJsonLoader.LoadJsonFromFile<JSON_Config>(localFileUrl);
                // ServerConfigVersion starts as "UNKNOWN". Unless it is set before this runs, a
                // local file counts as current only if its Version is that exact string.
                return config.Version == VDataManager.ServerConfigVersion;
            }
            catch
            {
                // A file that fails to parse counts as out of date, so it is replaced by a fresh
                // download instead of stopping the load.
                return false;
            }
        }
        else
        {
            return false;
        }
    }
}
