using Shark;
using UnityEngine;
using static Shark.GC_DispatchEventList;

public class PlayerExpLogic : ComponentBase
{
    public UISprite m_ExpBar;
    public UISprite m_ExpBg;
    public UILabel m_ExpLabel;
    public UIProgressBar m_ExpProgress;
    public float m_Speed;
    public GameObject m_ExpEffect;

    // Old data
    long m_OldExp;
    long m_OldMaxExp;
    int m_OldLevel;
    bool m_IsMoving;
    // Real speed
    float m_RealSpeed;

    public override void Awake()
    {
        AttributeList attrList = GetAttrList();
        m_ExpBar = attrList.m_lstGameObj[0].GetComponent<UISprite>();
        m_ExpBg = attrList.m_lstGameObj[1].GetComponent<UISprite>();
        m_ExpLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_ExpProgress = attrList.m_lstGameObj[3].GetComponent<UIProgressBar>();
        m_Speed = 0;
        m_ExpEffect = attrList.m_lstGameObj[4];

        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnSwitchScene, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EET_OnSwitchSceneEnd, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnSwitchScene, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EET_OnSwitchSceneEnd, HandleOnDisable);
    }

    void Start()
    {
        // Initialize exp
        m_OldExp = GameManager.gameManager.PlayerDataPool.AttrData.CurExp;
        m_OldMaxExp = GameManager.gameManager.PlayerDataPool.AttrData.MaxExp;
        m_OldLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        Tab_LevelExp levelData = DataInstance<Tab_LevelExp>.Instance.GetDataById((int)E_ExpType.Character * 10000 + m_OldLevel);
        if (levelData == null)
        {
            Debug.LogError("Table LevelExp is null !");
            return;
        }
        m_OldMaxExp = levelData.Exp;
        m_IsMoving = false;
        m_Speed = 270.5f;
        m_RealSpeed = m_Speed;
        UpdateExpBar();

#if UNITY_EDITOR || UNITY_IPHONE
        if(Screen.width/Screen.height == 2)
        {
            rootTransform.localScale = new Vector3(1.125f, 1, 1);
        }
        else
        {
            rootTransform.localScale = new Vector3(1, 1, 1);
        }
#endif
    }

    public override void Update()
    {
        if (m_IsMoving)
        {
            UpdateExpBar();
        }
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.EET_ExpLabelUpdate, MoveExpLabel);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.EET_ExpLabelUpdate, MoveExpLabel);
    }

    void MoveExpLabel()
    {
        m_ExpEffect.SetActive(false);
        m_ExpEffect.SetActive(true);
        RoleAttrData data = GameManager.gameManager.PlayerDataPool.AttrData;
        Tab_LevelExp curLevelData = DataInstance<Tab_LevelExp>.Instance.GetDataById((int)E_ExpType.Character * 10000 + data.Level);
        if (curLevelData == null || curLevelData.Exp < 0)
        {
            m_ExpProgress.Set(1.0f);
            UIManager.SetLabel(m_ExpLabel, "100.0%");
            m_IsMoving = false;
            return;
        }
        m_IsMoving = true;
        long sumExp = 0;
        for (int i = m_OldLevel; i < data.Level; i++)
        {
            Tab_LevelExp levelData = DataInstance<Tab_LevelExp>.Instance.GetDataById((int)E_ExpType.Character * 10000 + i);
            if (levelData == null)
            {
                Debug.LogError("Table LevelExp is null, OldLevel = " + m_OldLevel + ", data.Level = " + data.Level + ", id = " + ((int)E_ExpType.Character * 10000 + i - 1));
                continue;
            }
            sumExp += levelData.Exp;
        }
        sumExp += data.CurExp - m_OldExp;
        m_RealSpeed = sumExp;
        if(m_RealSpeed < m_Speed)
        {
            m_RealSpeed = m_Speed;
        }
    }

    // Update exp bar every frame
    void UpdateExpBar()
    {
        RoleAttrData data = GameManager.gameManager.PlayerDataPool.AttrData;
        m_OldExp += (long)(m_RealSpeed * Time.deltaTime * 2);

        if (m_OldLevel >= data.Level)
        {
            m_OldLevel = data.Level;
            if (m_OldExp > data.CurExp)
            {
                m_OldExp = data.CurExp;
            }
        }
        else
        {
            if (m_OldExp > m_OldMaxExp)
            {
                m_OldExp = 0;
                m_OldLevel++;
                Tab_LevelExp levelData = DataInstance<Tab_LevelExp>.Instance.GetDataById((int)E_ExpType.Character * 10000 + m_OldLevel);
                if (levelData != null)
                {
                    m_OldMaxExp = levelData.Exp;
                }
            }
        }

        float vel = (float)m_OldExp / (float)m_OldMaxExp;
        if (vel > 1) vel = 1;
        else if (vel < 0) vel = 0;
        int pro = (int)(vel * 100);
        int small = (int)(vel * 10000) - pro * 100;
        m_ExpProgress.Set(vel);
        string oriStr = "";
        oriStr += pro;
        oriStr += ".";
        if(small < 10)
        {
            oriStr += "0";
        }
        oriStr += small;
        oriStr += "%";
        UIManager.SetLabel(m_ExpLabel, oriStr);

        if (m_OldLevel == data.Level && m_OldExp == data.CurExp)
        {
            m_IsMoving = false;
            m_RealSpeed = m_Speed;
            if (DataInstance<Tab_LevelExp>.Instance.GetDataById((int)E_ExpType.Character * 10000 + data.Level).Exp < 0)
            {
                m_ExpProgress.Set(1.0f);
                UIManager.SetLabel(m_ExpLabel, "100.0%");
            }
            m_ExpEffect.SetActive(false);
            m_ExpEffect.SetActive(true);
        }
    }
}
