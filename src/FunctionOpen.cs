/*
 * Toggles UI objects according to which game functions the player has unlocked, read as bit flags
 * from PlayerDataPool.FunctionOpen. Each object's function ID is looked up in the Tab_FunctionBase
 * table, and the record's ID selects the bit. Lock objects are shown while the function is still
 * closed and hidden once it opens, while hide objects do the reverse. Awake runs the check once,
 * and CheckFunctionOpen is public so it can be run again after the flags change.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public partial class FunctionOpen : ComponentBase
{
    public List<GameObject> m_LockObjList;
    public List<GameObject> m_HideObjList;

    public override void Awake()
    {
        CheckFunctionOpen();
    }

    public override void Dispose()
    {
        m_LockObjList = null;
        m_HideObjList = null;
    }

    /// <summary>
    /// 检查是否开启
    /// </summary>
    public void CheckFunctionOpen()
    {
        CheckFunctionOpen_Lock();
        CheckFunctionOpen_Hide();
    }

    private void CheckFunctionOpen_Hide()
    {
        // Entries in this list are visible only while the function's bit is set.
        if (m_HideObjList != null && m_HideObjList.Count > 0)
        {
            byte[] checkArray = GameManager.gameManager.PlayerDataPool.FunctionOpen;
            for (int i = 0, max = m_HideObjList.Count; i < max; ++i)
            {
                GameObject objTip = m_HideObjList[i];
                if (objTip == null)
                    continue;
                UILabel objCurrFunctionID = objTip.transform.Find("FunctionId").GetComponent<UILabel>();
                // The ID is read from the text of a child label named "FunctionId", and
                // non-numeric text makes Convert.ToInt32 throw.
                int funcID = System.Convert.ToInt32(objCurrFunctionID.text);

                Tab_FunctionBase record = DataInstance<Tab_FunctionBase>.Instance.GetDataById(funcID);
                if (record == null)
                {
                    UnityEngine.Debug.LogError("表 FunctionBase ID 为 " + funcID + "的数据不存在");
                    // A missing record ends the whole pass, so later entries in the list are left
                    // unchanged.
                    return;
                }

                // SetActive is called only when the state actually differs from the wanted one.
                if (!BitOperator.GetBitFlag(checkArray, record.ID))
                {
                    if (objTip.activeSelf)
                        objTip.SetActive(false);
                }
                else
                {
                    if (!objTip.activeSelf)
                        objTip.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 检查是否开启
    /// </summary>
    private void CheckFunctionOpen_Lock()
    {
        //界面上现有的按钮
        if (m_LockObjList != null && m_LockObjList.Count > 0)
        {
            byte[] checkArray = GameManager.gameManager.PlayerDataPool.FunctionOpen;

            //遍历界面上的按钮列表
            for (int i = 0, max = m_LockObjList.Count; i < max; ++i)
            {
                //当前处理的对象
                GameObject btnCurr = m_LockObjList[i];
                if (btnCurr == null)
                    continue;

                //截取对象名中的ID值
                int funcID = System.Convert.ToInt32(btnCurr.name.Split('_')[1]);

                Tab_FunctionBase record = DataInstance<Tab_FunctionBase>.Instance.GetDataById(funcID);
                if (record == null)
                {
                    UnityEngine.Debug.LogError("表 FunctionBase ID 为 " + funcID + "的数据不存在");
                    return;
                }

                // The logic is inverted from the hide list: an unset bit means the function is
                // locked, so the lock object is shown.
                if (!BitOperator.GetBitFlag(checkArray, record.ID))
                {
                    if (!btnCurr.activeSelf)
                        btnCurr.SetActive(true);
                }
                else
                {
                    if (btnCurr.activeSelf)
                        btnCurr.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// LOGIC：未开启功能按钮点击事件响应函数
    /// </summary>
    /// <param name="vObj">点击的按钮</param>
    public void LockBtnOnClick(GameObject vObj)
    {
        //截取对象名中的ID值
        int funcID = System.Convert.ToInt32(vObj.name.Split('_')[1]);
        Tab_FunctionBase record = DataInstance<Tab_FunctionBase>.Instance.GetDataById(funcID);
        if (record == null)
        {
            UnityEngine.Debug.LogError("表 FunctionBase ID 为 " + funcID + "的数据不存在");
            return;
        }
        // The tip shown is chosen by the record's LockedTipsID, which is separate from the
        // function ID parsed from the name.
        MessageTipManager.ShowTips(record.LockedTipsID);
    }
}
