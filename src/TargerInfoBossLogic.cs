/*
 * Draws a boss health bar split into layers. ShowNameBoard from the boss's base table sets the
 * layer count, and each layer covers max HP divided by that count. InitBossTargetBoard fills the
 * board and layer state, and UpdateBossTargetBoard recomputes the current layer from new HP.
 * CalcuteHp then picks a normal mode, where a buffer bar drains smoothly in Update, or a quick
 * mode, where QuicklyHp steps the shown layer down one per frame. Sprites cycle through five names
 * so that neighbouring layers differ.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using System.Collections.Generic;
using UnityEngine;

public class TargerInfoBossLogic : ComponentBase
{
    //Boss的头像
    private UISprite m_BossHeadIcon;

    private UITexture m_BossTex;


    //Boss的等级
    private UILabel m_BossLevel;

    //Boss的名字
    private UILabel m_NameLabel;

    //Boss的当前层数
    private UILabel m_LayerLabel;

    //Boss当前剩余层数
    private UISprite m_CurLayerSprite;

    //Boss缓冲层数
    private UISprite m_CachaLayerSprite;

    //Boss下一层层数
    private UISprite m_NextLayerSprite;

    //boss场景坐标
    private UILabel m_SceenPoint;

    //Boss当前层数
    private int m_nCurLayerCount;

    //boss上一层层数
    private int m_nLastLayerCount;

    /// <summary>
    /// Null until the first init; Update, QuicklyHp and CalcuteHp do nothing while it is null.
    /// </summary>
    private Shark.Tab_RoleBaseAttr m_RoleBaseData;

    //白条的百分比
    private double m_fCacheOldPercet;

    /// <summary>
    /// HP before the latest hit as reported; in normal mode it is only compared with max HP to
    /// catch the first hit on a full boss.
    /// </summary>
    private long m_nCacheOldHp;

    private long m_nCurHp;

    /// <summary>
    /// Set only by InitBossTargetBoard.
    /// </summary>
    private long m_lMaxHp;

    //每层Boss的血量
    private double m_fAverageHp;

    //是否是正常减少
    private bool m_bIsNormal;

    //是否是快速减少
    private bool m_bIsQuickly;

    string[] m_BloodSprite;

    void InitAttr()
    {
        // (layer % 5) indexes this order, so layer 1 maps to "blood_03" and layer 2 to "blood_02".
        m_BloodSprite = new string[] { "blood_01", "blood_03", "blood_02", "blood_04", "blood_05" };
    }

    void InitInspector()
    {
        List<GameObject> goList = GetAttrList().m_lstGameObj;
        m_BossHeadIcon = goList[0].GetComponent<UISprite>();
        m_BossTex = goList[1].GetComponent<UITexture>();
        m_BossLevel = goList[2].GetComponent<UILabel>();
        m_NameLabel = goList[3].GetComponent<UILabel>();
        m_LayerLabel = goList[4].GetComponent<UILabel>();
        m_CurLayerSprite = goList[5].GetComponent<UISprite>();
        m_CachaLayerSprite = goList[6].GetComponent<UISprite>();
        m_NextLayerSprite = goList[7].GetComponent<UISprite>();
        m_SceenPoint = goList[8].GetComponent<UILabel>();
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnComponentEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnComponentDisable, HandleOnDisable);
    }

    public override void Update()
    {
        if (m_RoleBaseData == null)
            return;

        if (m_bIsNormal)
        {
            // On the first hit from full HP the buffer snaps to a full bar, because at full HP the
            // remainder formula below gives 0 rather than 1.
            if (m_nCacheOldHp != m_nCurHp && m_nCacheOldHp == m_lMaxHp)
            {
                m_nCacheOldHp = m_nCurHp;
                m_fCacheOldPercet = 1f;
            }

            // Fraction of the current layer still filled: with 1000 max HP over 10 layers, 350 HP
            // gives 350 % 100 / 100 = 0.5.
            double fPresentPercet = (m_nCurHp % m_fAverageHp) / m_fAverageHp;
            m_CachaLayerSprite.fillAmount = (float)m_fCacheOldPercet;

            if (m_fCacheOldPercet > fPresentPercet)
            {
                // The buffer drains at half a layer per second until it is at or below the live
                // fraction.
                m_fCacheOldPercet -= Time.deltaTime * 0.5f;
            }
        }

        if (m_bIsQuickly)
        {
            QuicklyHp();
        }
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<Obj_Character, long, long, long>(EEventType.InitBossTargetBoard, InitBossTargetBoard);
        CEventManager.Instance.RegisterEvent<Obj_Character, long, long, long>(EEventType.UpdateBossTargetBoard, UpdateBossTargetBoard);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<Obj_Character, long, long, long>(EEventType.InitBossTargetBoard, InitBossTargetBoard);
        CEventManager.Instance.UnRegisterEvent<Obj_Character, long, long, long>(EEventType.UpdateBossTargetBoard, UpdateBossTargetBoard);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnComponentEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnComponentDisable, HandleOnDisable);
    }

    private void InitBossTargetBoard(Obj_Character vObj, long nOldHp, long nCurHp, long nMaxhp)
    {
        InitInspector();

        Shark.Tab_RoleBaseAttr roleBaseData = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(vObj.BaseAttr.RoleBaseID);
        m_bIsNormal = false;
        m_bIsQuickly = false;
        m_RoleBaseData = roleBaseData;
        m_NameLabel.text = vObj.BaseAttr.RoleName;
        m_BossLevel.text = "" + vObj.BaseAttr.Level;

        m_nCacheOldHp = nOldHp;
        m_nCurHp = nCurHp;
        m_lMaxHp = nMaxhp;

        Shark.Tab_CharModel roleModel = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(roleBaseData.CharModelID);

        if (roleModel != null && !string.IsNullOrEmpty(roleModel.HeadPic))
        {
            if (!roleModel.HeadPic.Contains("Nil"))
            {
                // The head texture loads only when the model row has a non-empty HeadPic that does
                // not contain "Nil".
                GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/BossIcon/" + roleModel.HeadPic, m_BossTex));
            }
        }

        // Layer count is floor(cur / perLayer) + 1, capped at ShowNameBoard. With 1000 max HP over
        // 10 layers, 350 HP gives layer 4, full HP gives 11 capped to 10, and 0 HP gives 0.
        m_fAverageHp = nMaxhp / (double)m_RoleBaseData.ShowNameBoard;
        double fAverageCount = (double)nCurHp / (double)m_fAverageHp;

        if (fAverageCount > 0)
        {
            m_nCurLayerCount = (int)fAverageCount + 1;
        }
        else
        {
            m_nCurLayerCount = 0;
        }

        if (m_nCurLayerCount > m_RoleBaseData.ShowNameBoard)
        {
            m_nCurLayerCount = m_RoleBaseData.ShowNameBoard;
        }

        if (m_nCurHp - nMaxhp == 0)
        {
            m_fCacheOldPercet = 1.0f;
        }
        else
        {
            double fPresentPerecet = (m_nCurHp % m_fAverageHp) / m_fAverageHp;
            m_fCacheOldPercet = fPresentPerecet;
        }

        // Making the last layer equal the current one sends the following CalcuteHp down the
        // normal path.
        m_nLastLayerCount = m_nCurLayerCount;
        m_LayerLabel.text = "X" + m_nCurLayerCount;
        CalcuteHp();
        // The scene point label is visible only for positive values.
        m_SceenPoint.gameObject.SetActive(roleBaseData.ScenePoint > 0);
        if (roleBaseData.ScenePoint > 0)
        {
            UIManager.SetLabel(m_SceenPoint, roleBaseData.ScenePoint.ToString());
        }
    }

    /// <summary>
    /// Stops both animation modes; the bars keep whatever they last showed.
    /// </summary>
    public void ClearInfo()
    {
        m_bIsNormal = false;
        m_bIsQuickly = false;
    }

    /// <summary>
    /// Advances one layer per call while the shown layer is above the real one. Going from layer 7
    /// to layer 3 takes four frames, and each frame updates the label and the sprites.
    /// </summary>
    private void QuicklyHp()
    {
        if (m_RoleBaseData == null)
            return;

        if (m_nLastLayerCount != 0 && m_nLastLayerCount > m_nCurLayerCount)
        {
            m_LayerLabel.text = "X" + m_nLastLayerCount;

            if (m_fCacheOldPercet > 0.0)
            {
                // Subtracting deltaTime × 1,000,000 (20,000 for a 0.02s frame) takes the buffer
                // below zero at once, so the fill is effectively cleared before the step.
                m_fCacheOldPercet -= Time.deltaTime * 1000000;
                m_CurLayerSprite.fillAmount = (float)m_fCacheOldPercet;
                m_nLastLayerCount -= 1;
                if (m_nLastLayerCount == 0)
                {
                    m_CurLayerSprite.spriteName = string.Empty;
                    m_NextLayerSprite.spriteName = string.Empty;
                    m_LayerLabel.text = "X0";
                    return;
                }
                else
                {
                    if (m_nLastLayerCount == m_nCurLayerCount)
                    {
                        double fPresentPercet = (m_nCurHp % m_fAverageHp) / m_fAverageHp;
                        m_CurLayerSprite.fillAmount = (float)fPresentPercet;
                    }
                }
            }
            else
            {
                // A buffer already at or below zero is refilled to 1 and the layer is stepped the
                // same way.
                m_fCacheOldPercet = 1f;
                m_nLastLayerCount -= 1;
                if (m_nLastLayerCount == 0)
                {
                    m_CurLayerSprite.spriteName = string.Empty;
                    m_NextLayerSprite.spriteName = string.Empty;
                    m_LayerLabel.text = "X0";
                    return;
                }
                else
                {
                    if (m_nLastLayerCount == m_nCurLayerCount)
                    {
                        double fPresentPercet = (m_nCurHp % m_fAverageHp) / m_fAverageHp;
                        m_CurLayerSprite.fillAmount = (float)fPresentPercet;
                    }
                }
            }

            if (m_nLastLayerCount != 0)
            {
                // Current and next sprites use adjacent indexes: shown layer 3 uses index 2 now
                // and index 3 next.
                int nCurIcon = (m_nLastLayerCount - 1) % 5;
                int NextIcon = (m_nLastLayerCount) % 5;
                m_CurLayerSprite.spriteName = m_BloodSprite[nCurIcon];
                m_NextLayerSprite.spriteName = m_BloodSprite[NextIcon];
            }
        }
        else
        {
            // Once the shown layer is zero, the bar and label are blanked on every call.
            if (m_nLastLayerCount == 0)
            {
                m_CurLayerSprite.spriteName = string.Empty;
                m_NextLayerSprite.spriteName = string.Empty;
                m_LayerLabel.text = "X0";
                return;
            }
        }
    }

    /// <summary>
    /// Picks the animation mode from how far the shown layer sits above the real one. A drop of at
    /// most one layer stays normal; a bigger drop switches to quick mode with a full buffer.
    /// </summary>
    private void CalcuteHp()
    {
        if (m_RoleBaseData == null)
            return;

        //boss血量全满特殊处理
        if (m_nCurHp - m_lMaxHp == 0)
        {
            int currentIcon = m_nCurLayerCount % 5;
            int nextIcon = (m_nCurLayerCount - 1) % 5;
            m_CurLayerSprite.spriteName = m_BloodSprite[currentIcon];
            m_NextLayerSprite.spriteName = m_BloodSprite[nextIcon];
            m_CurLayerSprite.fillAmount = 1.0f;
            m_LayerLabel.text = "X" + m_nCurLayerCount;
            return;
        }

        double fPresentPercet = (m_nCurHp % m_fAverageHp) / m_fAverageHp;
        m_CurLayerSprite.fillAmount = (float)(fPresentPercet);

        // Also true when the layer count has risen, such as after healing, since the difference is
        // then negative.
        if (m_nLastLayerCount - m_nCurLayerCount <= 1)
        {
            m_LayerLabel.text = "X" + m_nCurLayerCount;
            m_bIsNormal = true;
            m_bIsQuickly = false;

            if (m_nCurLayerCount == 1)
            {
                // On the last layer a fixed sprite is shown with nothing beneath it.
                m_CurLayerSprite.spriteName = m_BloodSprite[1];
                m_NextLayerSprite.spriteName = string.Empty;
            }
            else if (m_nCurLayerCount > 1)
            {
                // Layer 7 gives current index 2 and next index 1; adjacent indexes mod 5 always
                // differ, so the layer beneath uses a different sprite.
                int currentIcon = m_nCurLayerCount % 5;
                int nextIcon = (m_nCurLayerCount - 1) % 5;
                m_CurLayerSprite.spriteName = m_BloodSprite[currentIcon];
                m_NextLayerSprite.spriteName = m_BloodSprite[nextIcon];
            }
            else if (m_nCurLayerCount == 0)
            {
                m_CurLayerSprite.spriteName = string.Empty;
                m_NextLayerSprite.spriteName = string.Empty;
            }
        }
        else
        {
            m_bIsNormal = false;
            m_bIsQuickly = true;
            m_fCacheOldPercet = 1f;
        }

        // In normal mode a layer change is accepted at once and the buffer restarts full for the
        // new layer. In quick mode the buffer sprite is emptied while QuicklyHp steps down.
        if (m_nLastLayerCount != m_nCurLayerCount)
        {
            //快速减血
            if (m_bIsNormal)
            {
                m_nLastLayerCount = m_nCurLayerCount;

                if (m_nCurLayerCount != 0)
                {
                    m_fCacheOldPercet = 1f;
                }
            }
            else
            {
                m_CachaLayerSprite.fillAmount = 0;
            }
        }
    }

    private void UpdateBossTargetBoard(Obj_Character vObj, long nOldHp, long nCurHp, long nMaxhp)
    {
        m_nCacheOldHp = nOldHp;
        m_nCurHp = nCurHp;

        // Without base data the board is initialised first, which also sets m_nLastLayerCount from
        // the same HP, so the recomputation below starts from matching layers.
        if (m_RoleBaseData == null)
        {
            InitBossTargetBoard(vObj, nOldHp, nCurHp, nMaxhp);
        }

        m_fAverageHp = nMaxhp / (double)m_RoleBaseData.ShowNameBoard;
        double fAverageCount = (double)m_nCurHp / (double)m_fAverageHp;

        if (fAverageCount > 0)
        {
            m_nCurLayerCount = (int)fAverageCount + 1;
        }
        else
        {
            m_nCurLayerCount = 0;
        }

        if (m_nCurLayerCount > m_RoleBaseData.ShowNameBoard)
        {
            m_nCurLayerCount = m_RoleBaseData.ShowNameBoard;
        }

        CalcuteHp();
    }
}
