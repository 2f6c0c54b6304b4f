/*
 * Runs the quiz panel's end screen. Awake subscribes to container enable and disable events. It
 * also calls HandleOnEnable with the object's own name, which adds the next-puzzle and end-puzzle
 * handlers when IsEqualObjName accepts the name; Dispose undoes both layers. On the end event,
 * ShowEnd starts a coroutine that writes the round's correct count, rate and finish text and hides
 * the answer container. OnPuzzleClose stops that coroutine before closing the form. Two helpers
 * build arrays of distinct random integers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shark;

public class PuzzleLogic : ComponentBase
{
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel m_TitleLabel;
    /// <summary>
    /// 问题
    /// </summary>
    public UILabel m_QuesLabel;
    /// <summary>
    /// 正确率
    /// </summary>
    public UILabel m_CorretRateLabel;

    /// <summary>
    /// answer 3个可点击分段的容器，控制体验显示
    /// </summary>
    public GameObject m_AnswerContainer;

    public UILabel m_SumMoney;
    public UILabel m_SumExp;
    public UILabel m_FinishLabel;
    
    /// <summary>
    /// Starts true, so an end event that arrives before an accepted container enable waits 0.2 s.
    /// The first accepted enable clears it, and nothing here sets it back.
    /// </summary>
    private bool m_bIsNeedDelay = true;
    // The end screen's coroutine, run on the shared coroutine manager; stopped when the quiz closes.
    private IEnumerator m_ShowEndCoroutine;
    private bool m_bIsSelected = false;
    public bool IsSelected
    {
        get
        {
            return m_bIsSelected;
        }
        set
        {
            m_bIsSelected = value;
        }
    }
    public override void Awake()
    {
        HandleOnEnable(rootObj.name);
        Start();
        //容器的显示和隐藏时间
        CEventManager.Instance.RegisterEvent<string>((EEventType)EEventType.ON_PUZZLE_CONTAINER_ENABEL, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>((EEventType)EEventType.ON_PUZZLE_CONTAINER_DISABEL, HandleOnDisable);
       
    }
    void Start()
    {
        m_FinishLabel.gameObject.SetActive(false);
    }
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        //容器的显示和隐藏时间
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)EEventType.ON_PUZZLE_CONTAINER_ENABEL, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)EEventType.ON_PUZZLE_CONTAINER_DISABEL, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        m_bIsNeedDelay = false;
        CEventManager.Instance.RegisterEvent<int>((EEventType)EEventType.ON_MISSION_NEXTPUZZLE, ShowNext);//当下一帧的时候刷新３个阶段的显示数据
        CEventManager.Instance.RegisterEvent<int>((EEventType)EEventType.ON_MISSION_ENDPUZZLE, ShowEnd);//当完成竞猜的时候的一些照相动作
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>((EEventType)EEventType.ON_MISSION_NEXTPUZZLE, ShowNext);//当下一帧的时候刷新３个阶段的显示数据
        CEventManager.Instance.UnRegisterEvent<int>((EEventType)EEventType.ON_MISSION_ENDPUZZLE, ShowEnd);//当完成竞猜的时候的一些照相动作
    }
    //nMissionRoundConfigId 竞猜表用的Id
    private void ShowNext(int nMissionRoundConfigId)
    {
    }

    IEnumerator ShowEndIEnumerator(Tab_MissionPuzzle vPuzzle, int nMissionId, int nMissionRoundConfigId)
    {
        if (m_bIsNeedDelay)
            yield return new WaitForSeconds(0.2f);
        
    }

    private void ShowEnd(int nMissionRoundConfigId)
    {
        m_ShowEndCoroutine = ShowEndIEnumerator(nMissionRoundConfigId);
        AddAndProcessCoroutine(m_ShowEndCoroutine);
    }

    /// <summary>
    /// Shows the end result for one round config. For example, 7 correct of Rounds 10 gives "7/10",
    /// and (int)(700f / 10f) = 70 is passed to the question text. Then the finish label appears and
    /// the answer container hides.
    /// </summary>
    IEnumerator ShowEndIEnumerator(int nMissionRoundConfigId)
    {
        if (m_bIsNeedDelay)
            yield return new WaitForSeconds(0.2f);

        Tab_MissionRoundConfig vRoundConfig = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(nMissionRoundConfigId);
        int nRoundCorrect = MissionRoundManager.Instance.GetPuzzleCorrect(nMissionRoundConfigId);

        m_CorretRateLabel.text = string.Format("{0}/{1}", nRoundCorrect, vRoundConfig.Rounds);
        m_TitleLabel.text = StrDictionary.GetClientDictionaryString("#{1669224}");
        m_QuesLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{9900}", (int)((float)(nRoundCorrect * 100) / ((float)vRoundConfig.Rounds)));
        m_FinishLabel.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{9901}");

        m_FinishLabel.gameObject.SetActive(true);
        m_AnswerContainer.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 竞猜一个Item的点击事件
    /// </summary>
    public void OnAnwserClick(GameObject go)
    {
        // The clicked object gets its PuzzleItem through CheckAndAddComp, and the click is
        // forwarded only when one is returned.
        PuzzleItem pi = CheckAndAddComp<PuzzleItem>(go);
        if (pi != null)
        {
            pi.OnItemClick();
        }
    }

    /// <summary>
    /// 退出竞猜
    /// </summary>
    public void OnPuzzleClose()
    {   
        // Stops only this panel's coroutine; the shared manager also runs other features' ones.
        if (m_ShowEndCoroutine != null)
        {
            StartCoroutineManager.inst.StopFun(m_ShowEndCoroutine);
        }
        UIManager.CloseUI(EUIID.Form_Prison_Puzzle);
    }

    /// <summary>
    /// Fills Number slots with distinct values from minNum to maxNum, passing maxNum + 1 as the
    /// upper bound. A repeated draw steps i back so the same slot is drawn again. The loop can only
    /// end if the range holds at least Number values.
    /// </summary>
    public int[] GetRandomArray(int Number ,int minNum, int maxNum)
    {
        int[] items = new int[Number];//用于存放随机数的数组   
        int tempNum;
        for (int i = 0; i < Number; i++)
        {
            tempNum = RandomHelper.Instance.Range(minNum, maxNum + 1);
            int counter = 0;
            //两循环实现判断当前随机数是否被生成过   
            for (int j = 0; j < i; j++)
            {
                if (items[j] == tempNum)  //tempNum被生成而不是初始值则执行生成+1操作  
                {
                    counter++;
                }
            }
            if (counter == 0) //tempNum没重复则赋值给items[i]  
            {
                items[i] = tempNum;
            }
            else     //tempNum重复则需要再次执行本循环  
            {
                i--;
            }
        }

        return items;
    }

    /// <summary>
    /// Picks n distinct values from min..max by a partial shuffle. It returns null when max &lt;
    /// min, and the whole range in ascending order when n is at least its size.
    /// </summary>
    public static int[] RandomArray(int min, int max, int n)
    {
        int len = max - min + 1;

        if (max < min)
        {
            return null;
        }
        //初始化给定范围的待选数组
        int[] source = new int[len];
        for (int i = min; i < min + len; i++)
        {
            source[i - min] = i;
        }

        if (n >= len)
        {
            return source;
        }

        int[] result = new int[n];
        int index = 0;
        for (int i = 0; i < result.Length; i++)
        {
            //待选数组0到(len-1)随机一个下标
            index = Mathf.Abs(RandomHelper.Instance.NextInt() % len--);
            //将随机到的数放入结果集
            result[i] = source[index];
            //将待选数组中被随机到的数，用待选数组(len-1)下标对应的数替换
            source[index] = source[len];
        }
        return result;
    }
}
