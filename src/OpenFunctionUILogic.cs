/*
 * Plays the pop-up shown when a game function unlocks, then flies the function's icon to its
 * button. A SET_OPENFUNC_UI event delivers the Tab_FunctionBase row to OpenFuncInit, which stores
 * it in m_Data, fills the copied icon and name sprites and shows the scaled panel. When the tween
 * on list entry 10 finishes, CallBack_First waits 1.5 seconds, hides the panel, lets InitMove aim
 * the icon's position tween at the target button and starts the flight. When the icon's tween
 * finishes, CallBack_Second closes the pop-up. m_Data is shared by all these stages, so each later
 * stage works on the row most recently delivered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shark;

public class OpenFunctionUILogic : ComponentBase
{
    // 图集
    private List<UIAtlas> m_AtlasList;

    // 等比放大的根节点
    private GameObject m_ScaleObj;

    // 功能物体
    private GameObject m_FuncObj;

    // 闪光特效的根节点
    private GameObject m_EffectRoot;

    // 闪光特效的节点
    private GameObject m_Effect;

    // 模仿的物体
    private UISprite m_FuncIconCopy;
    private UISprite m_FuncNameCopy;

    // 移动节点
    private GameObject m_MoveEffectRoot;

    // 移动特效的节点
    private GameObject m_MoveEffect;

    // 记录节点数据的模型
    private Tab_FunctionBase m_Data;

    //位于右下
    private List<int> m_BottomRightFuncIds;

    //位于右上
    private List<int> m_TopRightFuncIds;
    /// <summary>
    /// 初始化UI设置数据
    /// </summary>
    private void InitInspector()
    {
        // Entries are read by fixed position: 0 and 1 are the two atlases and 2–9 are the nodes
        // stored below. Entries 3 and 10 also carry the TweenPosition components whose completion
        // drives the sequence.
        List<GameObject> m_LstRes = rootTransform.GetComponent<AttributeList>().m_lstGameObj;

        // 图集
        m_AtlasList = new List<UIAtlas>() { m_LstRes[0].GetComponent<UIAtlas>(), m_LstRes[1].GetComponent<UIAtlas>() };

        // 等比放大的根节点
        m_ScaleObj = m_LstRes[2];

        // 功能物体
        m_FuncObj = m_LstRes[3];

        // 闪光特效的根节点
        m_EffectRoot = m_LstRes[4];

        // 闪光特效的节点
        m_Effect = m_LstRes[5];

        // 模仿的物体
        m_FuncIconCopy = m_LstRes[6].GetComponent<UISprite>();
        m_FuncNameCopy = m_LstRes[7].GetComponent<UISprite>();

        // 移动节点
        m_MoveEffectRoot = m_LstRes[8];

        // 移动特效的节点
        m_MoveEffect = m_LstRes[9];

        TweenPosition[] tweenList = m_LstRes[3].GetComponents<TweenPosition>();


        Debug.Log("tween list :" + tweenList.Length+"     ");

        // Only the first TweenPosition on each object gets a callback. Entry 3 is m_FuncObj, so
        // the end of the icon flight calls CallBack_Second, while entry 10 finishing calls
        // CallBack_First and starts the flight stage. Dispose clears these same callback lists.
        m_LstRes[3].GetComponents<TweenPosition>()[0].onFinished.Add(new EventDelegate(CallBack_Second));
        m_LstRes[10].GetComponents<TweenPosition>()[0].onFinished.Add(new EventDelegate(CallBack_First));

    }

    public override void Awake()
    {
        // These are the IDs of functions whose button sits in the bottom-right menu. OpenFuncInit
        // uses the list to refresh the menu positions, and InitMove uses it to pick the button by
        // its place among the opened entries.
        m_BottomRightFuncIds = new List<int>();
        m_BottomRightFuncIds.Add(10);
        m_BottomRightFuncIds.Add(17);
        m_BottomRightFuncIds.Add(1);
        m_BottomRightFuncIds.Add(28);
        m_BottomRightFuncIds.Add(136);
        m_BottomRightFuncIds.Add(69);
        m_BottomRightFuncIds.Add(13);
        m_BottomRightFuncIds.Add(35);
        m_BottomRightFuncIds.Add(34);
        m_BottomRightFuncIds.Add(48);
        m_BottomRightFuncIds.Add(27);
        m_BottomRightFuncIds.Add(32);
        m_BottomRightFuncIds.Add(147);
        m_BottomRightFuncIds.Add(149);
        m_BottomRightFuncIds.Add(154);
        m_BottomRightFuncIds.Add(163);
        m_BottomRightFuncIds.Add(173);
        m_BottomRightFuncIds.Add(195);

        m_TopRightFuncIds = new List<int>();
        m_TopRightFuncIds.Add(83);

        InitInspector();

        // OnEnable is called directly, so the SET_OPENFUNC_UI handler is registered as soon as the
        // component wakes; Dispose calls OnDisable to remove it again.
        OnEnable();
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<Tab_FunctionBase>(EEventType.SET_OPENFUNC_UI, OpenFuncInit);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<Tab_FunctionBase>(EEventType.SET_OPENFUNC_UI, OpenFuncInit);
    }

    private void OpenFuncInit(Tab_FunctionBase vData)
    {
        // The row is stored for the later stages: ExcuteSecond, InitMove and CallBack_Second all
        // read m_Data, so a second event that arrives before the first animation ends replaces the
        // row they use.
        m_Data = vData;

        // 先关闭已经打开的所有界面
        CEventManager.Instance.FireEvent(EEventType.CLOSE_BOTTOMRIGHT_UI);

        // For bottom-right functions, the bottom-left and bottom-right layouts are refreshed
        // before the main UI is shown and InitMove reads the button positions.
        if (m_BottomRightFuncIds.Contains(m_Data.ID))
        {
            CEventManager.Instance.FireEvent(EEventType.REFRESH_BOTTOMLEFT_POS);

            CEventManager.Instance.FireEvent(EEventType.REFRESH_BOTTOMRIGHT_POS);
        }

        UIManager.ShowMainUI();
        UIManager.Instance().CloseAllPopUI();

        // 图集
        switch (m_Data.FuncAtlas)
        {
            case 0:
                {
                    m_FuncIconCopy.atlas = m_AtlasList[0];
                    m_FuncIconCopy.width = 52;
                    m_FuncIconCopy.height = 63;
                    m_FuncIconCopy.spriteName = vData.FuncIcon;
                    m_FuncNameCopy.spriteName = vData.FuncName;
                    break;
                }
            case 1:
                {
                    m_FuncIconCopy.atlas = m_AtlasList[1];
                    m_FuncIconCopy.width = 63;
                    m_FuncIconCopy.height = 57;
                    m_FuncIconCopy.spriteName = vData.FuncIcon;
                    m_FuncNameCopy.spriteName = "";
                    break;
                }
        }
        // 模仿的物体
        m_FuncIconCopy.spriteName = vData.FuncIcon;
        if (m_Data.FuncAtlas != 1)
        {
            m_FuncNameCopy.spriteName = vData.FuncName;
        }

        // 闪光特效的节点
        if (m_EffectRoot.transform.childCount < 1)
        {
            NGUITools.AddChild(m_EffectRoot, m_Effect);
        }

        // The scaled panel is shown last; the sequence goes on only when the tween on list entry
        // 10 reports that it has finished.
        m_ScaleObj.SetActive(true);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22014);
    }

    /// <summary>
    /// Points the flight tween's "to" at the target button, converted into the local space of
    /// m_FuncObj's parent, which the tween's position is in.
    /// Must run before the tween is enabled.
    /// </summary>
    private void InitMove(Tab_FunctionBase vData)
    {
        // A null row, a UI that cannot be found or a bad MovePath returns without touching the
        // tween, so its "to" keeps the value from the last call that succeeded.
        if (vData == null)
        {
            return;
        }

        // The target is found in two steps: UIName names a UI that UIManager returns, and MovePath
        // is a transform path searched under that UI with Transform.Find.
        GameObject gameObj = UIManager.GetUIByName(vData.UIName);

        if(gameObj !=null)
        {
            Transform fatherObj = gameObj.transform.Find(vData.MovePath);

            if (fatherObj == null)
            {
                Debug.LogError("表 Tab_FunctionBase ID 为 " + vData.ID + " " + vData.FunctionName + " 功能的数据飞行目标 " + vData.UIName + "/" + vData.MovePath + " 路径配置错误!");
                return;
            }

            // When IsSunFunc is set, the node MovePath finds is itself the target.
            if (vData.IsSunFunc)
            {
                // 移动物体的移动数据
                GameObject targetObj = fatherObj.gameObject;
                if (targetObj != null)
                {
                    // The icon's local offset is mapped through the target's transform to world
                    // space and back into m_FuncObj's parent's space, so the icon lands on the same
                    // relative spot under the target.
                    Vector3 vAimBefore = targetObj.transform.TransformPoint(m_FuncObj.transform.localPosition);
                    Vector3 vAimAfter = m_FuncObj.transform.parent.InverseTransformPoint(vAimBefore);
                    m_FuncObj.GetComponent<TweenPosition>().to = vAimAfter;
                }
                else
                {
                    Debug.LogError("Tab_FunctionBase MovePath is Error");
                }
            }
            else
            {
                // Bottom-right functions aim at a child of the MovePath node. The child is picked
                // by the function's place among the currently open menu entries, not by a fixed
                // path, so the target follows the menu's current layout.
                if (m_BottomRightFuncIds.Contains(m_Data.ID))
                {
                    // 按照原始的排序条件取列表
                    List<Tab_BottomRightMenu> ListBottomRightTotal = new List<Tab_BottomRightMenu>();
                    foreach (var elem in DataInstance<Tab_BottomRightMenu>.Instance.GetData())
                    {
                        ListBottomRightTotal.Add(elem.Value);
                    }
                    ListBottomRightTotal.Sort((left, right) => { return left.SortId - right.SortId; });

                    // 按功能开启条件二次过滤
                    List<Tab_BottomRightMenu> ListBottomRightOpen = new List<Tab_BottomRightMenu>();
                    for (int i = 0; i < ListBottomRightTotal.Count; i++)
                    {
                        Tab_BottomRightMenu tbModel = ListBottomRightTotal[i];
                        // An entry counts as open when the player's FunctionOpen bit for its
                        // FunctionBaseID is set, or when its FunctionBaseID is -1, which keeps it
                        // whatever the unlock state.
                        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, tbModel.FunctionBaseID) || (tbModel.FunctionBaseID == -1))
                        {
                            ListBottomRightOpen.Add(tbModel);
                        }
                    }

                    // 查找原始数据在剩余数据中的位置
                    int nFuncIndex = 0;
                    for (int i = 0; i < ListBottomRightOpen.Count; i++)
                    {
                        if (ListBottomRightOpen[i].FunctionBaseID == m_Data.ID)
                        {
                            nFuncIndex = i;
                            break;
                        }
                    }

                    // 采用新的位置作为飞行终点
                    GameObject targetObj = fatherObj.transform.GetChild(nFuncIndex).gameObject;
                    if (targetObj != null)
                    {
                        Vector3 vAimBefore = targetObj.transform.TransformPoint(m_FuncObj.transform.localPosition);
                        Vector3 vAimAfter = m_FuncObj.transform.parent.InverseTransformPoint(vAimBefore);
                        m_FuncObj.GetComponent<TweenPosition>().to = vAimAfter;
                    }
                    else
                    {
                        Debug.LogError("Tab_FunctionBase MovePath is Error");
                    }
                }
                else
                {
                    // 移动物体的移动数据
                    GameObject targetObj = fatherObj.gameObject;
                    if (targetObj != null)
                    {
                        Vector3 vAimBefore = targetObj.transform.TransformPoint(m_FuncObj.transform.localPosition);
                        Vector3 vAimAfter = m_FuncObj.transform.parent.InverseTransformPoint(vAimBefore);
                        m_FuncObj.GetComponent<TweenPosition>().to = vAimAfter;
                    }
                    else
                    {
                        Debug.LogError("Tab_FunctionBase MovePath is Error");
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Tab_FunctionBase UIName is Error");
        }

    }

    public void CallBack_First()
    {
        StartCoroutineManager.inst.StartCoroutine(ExcuteSecond());
    }

    IEnumerator ExcuteSecond()
    {
        // The 1.5 second pause keeps the enlarged panel on screen before the flight begins.
        yield return new WaitForSeconds(1.5f);

        m_ScaleObj.SetActive(false);

        InitMove(m_Data);

        // Each flight adds a new move-effect clone under m_MoveEffectRoot.
        NGUITools.AddChild(m_MoveEffectRoot, m_MoveEffect);

        // Enabling the position and scale tweens starts the flight, and the end of the position
        // tween triggers CallBack_Second.
        m_FuncObj.GetComponent<TweenPosition>().enabled = true;
        m_FuncObj.GetComponent<TweenScale>().enabled = true;
    }

    public void CallBack_Second()
    {
        // Only function ID 48 gets an extra PEEK_ATLAS event. It is fired 0.2 seconds later by a
        // coroutine on StartCoroutineManager rather than waited for here, so the close below
        // happens at once.
        if(m_Data.ID == 48)
        {
            StartCoroutineManager.inst.StartCoroutine(ShowAvatarPaoPao());
        }
        // 功能界面飞行完后关闭弹出界面
        UIManager.CloseUI(EUIID.OpenFuncUI);
    }

    IEnumerator ShowAvatarPaoPao()
    {
        yield return new WaitForSeconds(0.2f);
        CEventManager.Instance.FireEvent(EEventType.PEEK_ATLAS);
    }

    public override void Dispose()
    {
        // The event handler is unregistered before the references are cleared.
        OnDisable();

        m_AtlasList = null;

        m_ScaleObj = null;

        m_FuncObj = null;

        m_EffectRoot = null;

        m_Effect = null;

        m_FuncIconCopy = null;
        m_FuncNameCopy = null;

        m_MoveEffectRoot = null;

        m_MoveEffect = null;

        // The tween callbacks are reached through the AttributeList again, because m_FuncObj was
        // just set to null; entries 3 and 10 are the same objects InitInspector added the
        // callbacks to.
        List<GameObject> m_LstRes = rootTransform.GetComponent<AttributeList>().m_lstGameObj;

        m_LstRes[3].GetComponents<TweenPosition>()[0].onFinished.Clear();
        m_LstRes[10].GetComponents<TweenPosition>()[0].onFinished.Clear();
    
    }
}
