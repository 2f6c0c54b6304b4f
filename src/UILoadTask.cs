/*
 * Keeps the UI path data, open callback and parameters until Execute, which hands them to
 * UIManager.DoAddUI along with the instantiated UI object and false as the fourth argument.
 */
using Games;
using UnityEngine;

class UILoadTask : LoadTask
{
    UIPathData m_UIPathData;
    UIManager.OnOpenUIDelegate m_OnOpen;
    object[] m_Param;

    public UILoadTask CreateOne(string path, UIPathData pathData, UIManager.OnOpenUIDelegate delFun, object[] param)
    {
        base.createOne(path, null);
        Path = path;

        m_UIPathData = pathData;
        m_OnOpen = delFun;
        m_Param = param;

        return this;
    }

    public override LoadTask.TaskType GetTaskType()
    {
        return TaskType.UILoader;
    }

    public override void Execute()
    {
        UIManager.Instance().DoAddUI(m_UIPathData, InstGO, m_OnOpen, false, m_Param);
    }
}
