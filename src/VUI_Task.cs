/*
 * Builds the task list. After Awake finds the close button and the scroll content, Start reads the
 * shared task data and creates one item per config entry. Each item gets its index, its config,
 * the current task score and a claimed flag taken from the matching character of taskflag.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务界面
/// </summary>
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_Task.prefab",
    IsSigleton = true,
    IsAnimationUI = false,
    Description = "任务界面")]
public class VUI_Task : CUIBase<VUI_Task>
{
    // UI节点
    Button Close_Button;              // 关闭按钮

    RectTransform Content_RectTransform;     // 内容面板


    void Awake()
    {
        Close_Button = transform.FindChildComponent<Button>("Close");
        Content_RectTransform = transform.FindChildComponent<RectTransform>("ScrollView/Viewport/Content");

        InitEvent();
    }

    void InitEvent()
    {
        Close_Button.onClick.AddListener(On_Close_Button_Click);
    }

    void On_Close_Button_Click()
    {
        DestroyUI();
    }

    void Start()
    {
        FillData();
    }

    void FillData()
    {
        Json_GetTask_Response taskdata = VDataManager.TaskData;
        int CurrScore = taskdata.taskscore;

        char[] flagList = taskdata.taskflag.ToCharArray();
        for (int index = 0; index < taskdata.config.Length; index++)
        {
            Json_TaskConfig configData = taskdata.config[index];
            // Subtracting 48, the code of '0', turns a digit character into its number. For
            // example, taskflag "10" gives 1 for index 0 and 0 for index 1. taskflag must be at
            // least as long as config.
            int HasGet = flagList[index] - 48;

            VUI_TaskItem Item = VUI_TaskItem.CreateUI();
            Item.FillData(index, configData, CurrScore, HasGet);
            Item.transform.SetParent(Content_RectTransform, false);
        }
    }
}
