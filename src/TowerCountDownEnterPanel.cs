/*
 * Runs a panel countdown that shows one numbered child per second, then sends a
 * CG_ClientCopySceneReady message and closes itself. Awake binds the children and sets the title
 * and mask visibility from the current scene. It also subscribes to UI open and close events. An
 * open event for this panel's name hides all numbers and subscribes UpdateInfo to the enter-scene
 * tip, which supplies the seconds and the title. StartCountDown starts a one-second timer, and
 * UpdateTime decrements the shared counter on each tick. Dispose removes the registrations.
 */
using UnityEngine;
using Games.GlobeDefine;

public class TowerCountDownEnterPanel : ComponentBase
{
    private UILabel m_titleLabel;
    private GameObject m_countDownContainer;
    private GameObject m_Mask;

    private int m_nLeftSeconds;
    private int m_counter;

    private bool m_isOnScaling;
    private GameObject m_curNum;

    /// <summary>
    /// This is the inclusive upper bound of the child names that HideAllNums resets. Names above
    /// ten are never shown, because GetCountDownTimeNumByLeftSeconds returns null for them.
    /// </summary>
    private int MAX_SECONDS;

    public override void Awake()
    {
        m_counter = 0;
        MAX_SECONDS = 16;
        SetAttributes();

        if(GameManager.gameManager.PlayerDataPool.CurSceneClassId == 52)
        {
            m_titleLabel.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_titleLabel.transform.parent.gameObject.SetActive(false);
        }

        // Calling this with the panel's own name passes the name check, so numbers are hidden and
        // UpdateInfo is subscribed before any ET_UI_Open event arrives.
        HandleOnEnable(rootObj.name);

        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_Open, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_Close, HandleOnDisable);
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_titleLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_countDownContainer = attrList.m_lstGameObj[1];
        m_Mask = attrList.m_lstGameObj[2];
    }

    void Start()
    {
        if (GameManager.gameManager.m_RunningScene == 55)
        {
            m_Mask.SetActive(true);
        }
        else
        {
            m_Mask.SetActive(false);
        }

    }

    void Update()
    {
    }

    void HideAllNums()
    {
        // q runs from 0 to 16 inclusive, which is 17 lookups. Missing children are skipped. Each
        // child found is reset to scale 1.2.
        for (int q = 0; q <= MAX_SECONDS; ++q)
        {
            var t = m_countDownContainer.transform.Find(q.ToString());
            if (t != null)
            {
                t.gameObject.SetActive(false);
                t.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
        }
    }

    GameObject GetCountDownTimeNumByLeftSeconds(int leftSeconds)
    {
        // No sound plays here, and null makes UpdateCountDownTxt clear m_isOnScaling.
        if (leftSeconds > 10)
        {
            return null;
        }

        // 这里播音效，免得考虑太多就会做动画播不了
        if (leftSeconds == 0)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22034);
        }
        else if (leftSeconds > 0)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22033);
        }

        // For a negative count no sound plays, and the lookup uses a name such as "-1".
        var t = m_countDownContainer.transform.Find(leftSeconds.ToString());
        return t == null ? null : t.gameObject;
    }

    void UpdateInfo(int leftSeconds,string sceneName)
    {
        m_titleLabel.text = sceneName;
        m_nLeftSeconds = leftSeconds;
        StartCountDown(m_nLeftSeconds);
    }
    void StartCountDown(int leftSeconds)
    {
        // The timer is registered as "UpdateTime", the same name ClosePanel removes.
        CreateAndAddTimer(0f,1f,-1, false,"UpdateTime",UpdateTime);
        m_counter = leftSeconds;
        UpdateCountDownTxt(m_counter);
    }

    // 时间数字动画
    void UpdateCountDownTxt(int counter)
    {
        // The flag stays true only when the current number exists and has a TweenScale.
        // OnScaleFinished clears it again.
        m_isOnScaling = true;
        m_curNum = GetCountDownTimeNumByLeftSeconds(counter);
        // Looks up the previous number directly, so no second tick sound plays for it.
        var lastT = m_countDownContainer.transform.Find((counter + 1).ToString());
        var last = lastT == null ? null : lastT.gameObject;
        if (last != null && last.activeSelf)
        {
            last.SetActive(false);
        }
        if (m_curNum != null)
        {
            m_curNum.SetActive(true);
            var ts = m_curNum.GetComponent<TweenScale>();
            if(ts != null)
            {
                ts.ResetToBeginning();
                ts.enabled = true;
            }
            else
            {
                m_isOnScaling = false;
            }
        }
        else
        {
            m_isOnScaling = false;
        }
    }

    public void OnScaleFinished()
    {
        m_isOnScaling = false;

        if (m_curNum != null)
        {
            m_curNum.SetActive(false);
        }
    }

    void UpdateTime(object o)
    {
        m_counter--;
        UpdateCountDownTxt(m_counter);
        // Example starting from 3: the ticks show 2, 1 and 0. The fourth tick makes the counter
        // -1. With no child named "-1", m_curNum is null and the flag is false, so the message is
        // sent and the panel closes.
        if (!m_isOnScaling && m_counter < 0)
        {
            // 这里发送CG_SearchFriend_Ret.CG_ClientCopySceneReady 表示进入场景
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClientCopySceneReady send = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClientCopySceneReady();
            Shark.NetworkSystem.Instance.SendMessage(send);

            ClosePanel();
        }
    }

    void ClosePanel()
    {
        // Removing the timer stops further ticks. Otherwise the counter would keep falling below
        // zero and the message would be sent again on each tick.
        RemoveTimer("UpdateTime");
        UIManager.CloseUI(129,true, false);
    }



    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;

        m_isOnScaling = false;
        HideAllNums();
        CEventManager.Instance.RegisterEvent<int, string>(EEventType.ET_EnterClassSceneTip, UpdateInfo);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        // This undoes the subscription from HandleOnEnable. Both handlers act only for this
        // panel's object name.
        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.ET_EnterClassSceneTip, UpdateInfo);
    }

    public void BtnOnClick()
    {
        if (GameManager.gameManager.m_RunningScene == 55)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1667053}"));
        }
    }

    public override void Dispose()
    {
        // The tip subscription is dropped before the open and close handlers that manage it are
        // removed.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_Open, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_Close, HandleOnDisable);
    }
}
