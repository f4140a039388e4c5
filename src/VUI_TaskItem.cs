/*
 * One row of the task list, created once per task and not a singleton. FillData stores the index,
 * config, score and claimed flag. It then decides which of the claim button, the not-reached text
 * and the claimed text are visible, and grays the row while the score is short. Pressing the claim
 * button sends the index and award through VMission_GetTaskAward.Run. Its success callback marks
 * the task claimed and redraws with the stored values.
 */
using DrareRo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务项UI
/// </summary>
[CUIInfo(PrefabName = "Resources/Prefab/UI/UI_TaskItem.prefab",
    IsSigleton = false,
    IsAnimationUI = false,
    Description = "任务项UI")]
public class VUI_TaskItem : CUIBase<VUI_TaskItem>
{
    // UI节点
    Text Target_Text;             // 目标
    Text TargetScore_Text;        // 目标分数值
    Text ScoreCount_Text;         // 奖励分数值
    Button GetAward_Button;       // 领取按钮
    Text NotReach_Text;           // 未达成文本
    Text HasGeted_Text;           // 已领取文本


    // 任务索引
    int Index;

    // 是否已领取
    int HasGet = 0;

    // 任务数据
    Json_TaskConfig TaskData;

    int MyScore = 0;

    void Awake()
    {
        Target_Text = transform.FindChildComponent<Text>("Target");
        TargetScore_Text = transform.FindChildComponent<Text>("TargetScore");
        ScoreCount_Text = transform.FindChildComponent<Text>("ScoreCount");
        GetAward_Button = transform.FindChildComponent<Button>("GetAward");
        NotReach_Text = transform.FindChildComponent<Text>("NotReach");
        HasGeted_Text = transform.FindChildComponent<Text>("HasGeted");

        InitEvent();
    }

    void InitEvent()
    {
        GetAward_Button.onClick.AddListener(On_GetAward_Button_Click);
    }

    void On_GetAward_Button_Click()
    {
        VMission_GetTaskAward.Run(Index, TaskData.award, OnGetSuccessful);
    }

    void OnGetSuccessful()
    {
        // Redrawing with HasGet 1 hides the claim button and shows the claimed text.
        HasGet = 1;

        FillData(Index, TaskData, MyScore, HasGet);
    }

    /// <summary>
    /// 填充数据
    /// </summary>
    /// <param name="index">任务索引</param>
    /// <param name="ItemData">任务数据</param>
    /// <param name="myScore">当前分数</param>
    /// <param name="hasGet">1=已领取</param>
    public void FillData(int index, Json_TaskConfig ItemData, int myScore, int hasGet)
    {
        Index = index;
        HasGet = hasGet;
        TaskData = ItemData;
        MyScore = myScore;

        Target_Text.text = TaskData.score.ToString();

        // 分数说明
        TargetScore_Text.text = string.Format("{0} / {1}", MyScore, TaskData.score);

        // 分数数字
        ScoreCount_Text.text = TaskData.award.ToString();

        // 领取按钮
        GetAward_Button.gameObject.SetActive(MyScore >= ItemData.score && HasGet == 0);

        // 显示未达成
        NotReach_Text.gameObject.SetActive(MyScore < ItemData.score);

        // Example: MyScore 80 against score 100 gives "80 / 100", no claim button, the not-reached
        // text and a gray row. MyScore 120 with HasGet 0 shows the button in normal color.
        if (MyScore < ItemData.score)
        {
            // UI置灰
            GrayNode(true);
        }
        else
        {
            GrayNode(false);
        }

        // 显示已领取
        HasGeted_Text.gameObject.SetActive(HasGet == 1);
    }

    // 置灰节点
    private void GrayNode(bool isGray)
    {
        // Swaps the material of every Graphic on this object and its children. The default
        // GetComponentsInChildren skips inactive objects, so nodes hidden by the SetActive calls
        // above keep their previous material.
        Component[] components = transform.GetComponentsInChildren<Component>();
        foreach (var component in components)
        {
            if (component is Graphic)
            {
                Graphic graph = component as Graphic;
                graph.material = isGray? CResourcesManager.LoadMaterial("Resources/Model/Material/Gray", true): CResourcesManager.LoadMaterial("Resources/Model/Material/NoGray", true);
            }
            
        }
    }
}
