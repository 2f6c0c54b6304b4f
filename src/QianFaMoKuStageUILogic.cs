/*
 * Shows the QianFaMoKu activity panel: kill counts, buff, damage, own rank, boss HP and two energy
 * counters, all read from the player data pool. Awake binds widgets from the AttributeList by
 * index and subscribes UpdatePanel and CleanPanel to the update and clear events. It then fires
 * the get-info event and draws once with the data already held. Each redraw calls TickBossPL and
 * then CheckMyself, which uses the ranking list just copied into m_list. The boss button requests
 * a world boss transfer and moves the effect under itself.
 */
using Shark;
using System;
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games;

public class QianFaMoKuStageUILogic : ComponentBase
{

    #region field

    private GameObject        m_BossValue;              // UI Object
    private UILabel           m_Desc;                   // boss Buff
    private UILabel           m_NormalBossNum;          // 击杀正常BossNum   
    private UILabel           m_SmallBossNum;           // 击杀小BossNum
    private UILabel           m_Damage;                 // 伤害
    private UILabel           m_Rank;                   // 排名
    private UILabel           m_BossHp;                 // Boss Hp
    private UIButton          m_BossPos;                // left Btn
    private UITexture         m_BossIcon;               // Boss Icon
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>  m_list ;          // 排行List
    private AttributeList     m_attrlist;               // AttriList
    public  Transform         EffectRoot;               // EffectIcon
    private GameObject        EffectPrefab;             // EffectPrefab
    private Vector3           Scale;                    // 控制特效大小
    private Vector3           Position;                 // 特效位置
    private UILabel           m_NormalBossPL;
    private UILabel           m_SmallBossPL;
    /// <summary>
    /// Receives the maximum from each GetWorldBossTireCount call, so it holds whichever maximum was
    /// queried last.
    /// </summary>
    private int               MaxBossPL;


    #region Data

    private WorldBossData BossData
    {
        get { return GameManager.gameManager.PlayerDataPool.WorldBossData; }
    }

    private QianFaMoKuData QianFaMoKuData
    {
        get { return GameManager.gameManager.PlayerDataPool.QianFaMoKuData; }
    }

    #endregion

    #endregion


    // Use this for initialization
    public override void Awake ()
    {
        // 初始化组件
        Init();
        // 注册事件
        CEventManager.Instance.RegisterEvent(EEventType.ON_QIANFAMOKU_UPDATE, UpdatePanel);
        CEventManager.Instance.RegisterEvent(EEventType.ON_QIANFAMOKU_CLEAR , CleanPanel);
        OnEnable();
    }

    //析构
    public override void Dispose()
    {
        // OnDisable here only unregisters the two events subscribed in Awake; the widget
        // references are cleared after it.
        OnDisable();
        m_BossValue = null;
        m_Desc = null;
        m_NormalBossNum = null;
        m_SmallBossNum = null;
        m_Damage = null;
        m_Rank = null;
        m_BossHp = null;
        m_BossPos = null;
        m_BossIcon = null;              
        m_list = null;                  
        m_attrlist = null;              
        EffectRoot = null;              
        EffectPrefab = null;            
        m_NormalBossPL = null;          
        m_SmallBossPL = null;          
    }

	#region override

    void OnEnable()
    {
		CEventManager.Instance.FireEvent(EEventType.ON_QIANFAMOKU_GETINFO);
        UpdatePanel();
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_QIANFAMOKU_UPDATE, UpdatePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_QIANFAMOKU_CLEAR, CleanPanel);
    }
    
    #endregion

    #region function

    /// <summary>
    /// Indices must match the prefab's AttributeList. Objects 0-2 are the HP bar, effect root and
    /// effect prefab. Labels 0-7 are HP, buff, two kill counts, damage, rank and two energy
    /// counters. TickBossPL also relies on objects 3-5 and button 0.
    /// </summary>
    public void Init()
    {
         m_attrlist = rootTransform.GetComponent<AttributeList>();
         List<UILabel>   lbllist = m_attrlist.m_lstLabel;
        List<GameObject> objlist = m_attrlist.m_lstGameObj;
        m_BossValue = objlist[0];
        EffectRoot = objlist[1].transform;
        EffectPrefab = objlist[2];
        m_BossHp = lbllist[0];
        m_Desc = lbllist[1];
        m_NormalBossNum = lbllist[2];
        m_SmallBossNum = lbllist[3];
        m_Damage = lbllist[4];
        m_Rank = lbllist[5];
        m_BossPos = m_attrlist.m_lstUIButton[0];
        m_NormalBossPL = m_attrlist.m_lstLabel[6];
        m_SmallBossPL = m_attrlist.m_lstLabel[7];

        UIEventListener.Get(m_BossPos.gameObject).onClick = OnBtnClick;
        
        // One copy of the effect is made under EffectRoot and reset to its parent's origin. The
        // root stays hidden until SetEffect shows it with the Scale and Position set below.
        var GO = GameObject.Instantiate(EffectPrefab, EffectRoot) as GameObject;
        GO.transform.localPosition = Vector3.zero;
        GO.transform.localRotation = Quaternion.identity;
        GO.transform.localScale = Vector3.one;
        EffectRoot.gameObject.SetActive(false);
        Scale = new Vector3(0.92f, 1.2f, 1f);
        Position = new Vector3(1f, 34f, 0f);


    }

    private void UpdatePanel()
    {
        
        m_NormalBossNum.text = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.NormalBossNum.ToString();
        m_SmallBossNum.text = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.SmallBossNum.ToString();
        m_Desc.text = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Buff + "%";
        m_Damage.text = ShowDamage(GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Damage);
        m_list = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.m_list;
        // BossHP is shown as a value out of 100: 35 gives "35/100" and a bar value of 0.35.
        m_BossHp.text = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.BossHP + "/" + 100;
        m_BossValue.GetComponent<UIProgressBar>().value = (float)GameManager.gameManager.PlayerDataPool.QianFaMoKuData.BossHP / (float)100;
        TickBossPL();
        CheckMyself();
    }

    /// <summary>
    /// Copies the new list and writes the not-ranked text before UpdatePanel, so that text stays if
    /// CheckMyself returns early on an empty list.
    /// </summary>
    private void CleanPanel()
    {
        m_list = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.m_list;
        m_Rank.text = StrDictionary.GetClientDictionaryString("#{1669015}");//  "未上榜";
        UpdatePanel();
    }
    
    private void OnBtnClick(GameObject go)
    {
        BossData.RequestGotoWorldBoss(1000);
        SetEffect();
    }

    private void CheckMyself()
    {
        // Zero damage together with zero boss HP counts as not ranked, whatever the list holds.
        if ( GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Damage == 0  && GameManager.gameManager.PlayerDataPool.QianFaMoKuData.BossHP == 0)
        {
            m_Rank.text = StrDictionary.GetClientDictionaryString("#{1669015}");// "未上榜";
            return;
        }
        long Guid = ObjManager.Instance.MainPlayer.GUID;
        int Rankint = -1;
        // A null or empty list returns without touching m_Rank, so it keeps its previous text.
        if (m_list == null || m_list.Count == 0)
            return;

        // Rank is the first list position whose Guid matches the main player, shown one-based:
        // index 0 gives "1".
        for (int i = 0; i < m_list.Count; i++)
        {
            if (m_list[i].Guid == Guid)
            {
                Rankint = i;
                break;
            }
        }
        if ( Rankint !=-1 )
        {
            m_Rank.text = (Rankint + 1).ToString();
        }
        else
        {
            m_Rank.text = StrDictionary.GetClientDictionaryString("#{1669015}");
        }
    }

    /// <summary>
    /// Formats damage with two truncated decimals in three tiers of 10^4, 10^8 and 10^12. Negative
    /// values show "0", and values under 10000 show as they are.
    /// </summary>
    private string ShowDamage(long Damage)
    {
        int ShenWan   = 10000;
        int Yi        = 100000000;
        long ShenYi   = 1000000000000;

        if (Damage < 0)
        {
            return ((int)0).ToString();
        }
        if (Damage < ShenWan)
        {
            return Damage.ToString();
        }
        else if (Damage < Yi)
        {
            // The remainder is zero-padded: 120500 gives 500/100 = 5, so it shows "12.05".
            return (Damage/ ShenWan).ToString() +"."+ (Damage % ShenWan/ (ShenWan / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669005}");// "万";
        }
        else if (Damage < ShenYi)
        {
            // For example, 250000000 / 10^8 = 2 and 50000000 / 10^6 = 50, giving "2.50" plus the
            // suffix. Digits past the second decimal are dropped, not rounded.
            return (Damage / Yi).ToString() + "." + (Damage % Yi / (Yi / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669006}");//"亿";
        }
        else
        {
            return (Damage / ShenYi).ToString() + "." + (Damage % ShenYi / (ShenYi / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669007}"); //"万亿"
        }
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    public void SetEffect()
    {
        if ((m_BossPos.transform) == null)
            return;
        EffectRoot.gameObject.SetActive(true);
        // Reparenting EffectRoot under the button makes the effect follow it; Position and Scale
        // then apply in the button's local space.
        EffectRoot.parent = m_BossPos.transform;
        EffectRoot.localPosition = Position;
        EffectRoot.localScale = Scale;
    }

    // 显示能量
    private void TickBossPL()
    {
        // While the activity is running, each counter shows its tire count against the maximum. It
        // is red once the count equals the maximum and yellow otherwise.
        if (QianFaMoKuData.ActivityType != GongChengActivityType.None)
        {
            int nTire = BossData.GetWorldBossTireCount(7, out MaxBossPL);
            m_NormalBossPL.text = StrDictionary.GetClientDictionaryString("#{1669175}", nTire, MaxBossPL);
            if (nTire == MaxBossPL)
            {
                m_NormalBossPL.color = Color.red;
            }
            else
            {
                m_NormalBossPL.color = Color.yellow;
            }

            int nTire2 = BossData.GetWorldBossTireCount(6, out MaxBossPL);
            m_SmallBossPL.text = StrDictionary.GetClientDictionaryString("#{1669175}", nTire2, MaxBossPL);
            if (nTire2 == MaxBossPL)
            {
                m_SmallBossPL.color = Color.red;
            }
            else
            {
                m_SmallBossPL.color = Color.yellow;
            }
        }
        else
        {
            // With no activity, only the maxima are fetched, and both counters show 0 in yellow.
            BossData.GetWorldBossTireCount(7, out MaxBossPL);
            m_NormalBossPL.text = StrDictionary.GetClientDictionaryString("#{1669175}", 0, MaxBossPL);
            m_NormalBossPL.color = Color.yellow;

            BossData.GetWorldBossTireCount(6, out MaxBossPL);
            m_SmallBossPL.text = StrDictionary.GetClientDictionaryString("#{1669175}", 0, MaxBossPL);
            m_SmallBossPL.color = Color.yellow;
        }
        // In the End state, objects 3 and 4 and the boss button hide and object 5 shows; any other
        // state shows the reverse.
        if (QianFaMoKuData.ActivityType == GongChengActivityType.End)
        {
            m_attrlist.m_lstGameObj[3].SetActive(false);
            m_attrlist.m_lstGameObj[4].SetActive(false);
            m_attrlist.m_lstUIButton[0].gameObject.SetActive(false);
            m_attrlist.m_lstGameObj[5].SetActive(true);
        }
        else
        {
            m_attrlist.m_lstGameObj[3].SetActive(true);
            m_attrlist.m_lstGameObj[4].SetActive(true);
            m_attrlist.m_lstUIButton[0].gameObject.SetActive(true);
            m_attrlist.m_lstGameObj[5].SetActive(false);
        }
    }
    #endregion
}
