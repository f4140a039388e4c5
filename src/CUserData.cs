/*
 * Loads the lobby account profile when the singleton is built; a failed load leaves SYTATROData
 * null.
 */
using DrareRo;

public class CUserData :CSingleton<CUserData>
{
    public CUserData()
    {
        SYTATROData = CJsonLoader.LoadJsonFromResources<SYTATRODataInfo>("Resources/Config/Account.json");
    }
    public SYTATRODataInfo SYTATROData { get; set; }
}
