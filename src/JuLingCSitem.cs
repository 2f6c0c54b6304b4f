/*
 * Shows one tower-floor node on a map of attack and defense floors, and reports clicks on it.
 * InitItem and InitSeeItem both bind the prefab's objects through InitInspector, look the id up in
 * Tab_JuLingCSbase and then show the attack or defense branch by comparing the node's floor with
 * the player's current floor. The id carries its own meaning: nId / 100000 picks the side (1
 * attack, 2 defense), and nId % 100 is the floor. The current floor comes from GetCurTowerCengNum,
 * which reads mission progress through GetNextJuLingCSbaseId. Effects are created only when the
 * target object has no children yet, so calling either init again does not stack copies.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using ixlavo.hotfix;

public class JuLingCSitem : ComponentBase
{
    /// <summary>
    /// Id of the floor this node shows; ItemOnClick sends it. It stays -1 until an init method
    /// runs, and an id of zero or below leaves the node without content.
    /// </summary>
    public int BaseId = -1;
    private GameObject m_AttObj;
    private GameObject CurAtt;
    private GameObject NextAtt;
    private GameObject LastAtt;

    private GameObject m_DefObj;
    private GameObject CurDef;
    private GameObject NextDef;
    private GameObject LastDef;

    private GameObject IsBossDef;
    private GameObject IsBossAtt;

    private GameObject m_Poz;
    private GameObject m_Xian;

    private TweenPosition m_PosAtt;
    private TweenPosition m_PosDef;

    private GameObject m_ItemIcon;

    private GrayUISprite m_AttBg;
    private GrayUISprite m_DefBg;

    private UILabel AttTowerName;
    private UILabel DefTowerName;

    /// <summary>
    /// Binds fields by position in the prefab's AttributeList, so the list order in the prefab must
    /// match these indices: fifteen GameObjects, one sprite, two labels and six buttons.
    /// </summary>
    private void InitInspector()
    {
        AttributeList linkList = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> objList = linkList.m_lstGameObj;
        List<UILabel> lablelList = linkList.m_lstLabel;
        List<UISprite> spriteList = linkList.m_lstSprite;
        m_AttObj = objList[0];
        CurAtt = objList[1];
        NextAtt = objList[2];
        LastAtt = objList[3];
        m_DefObj = objList[4];
        CurDef = objList[5];
        NextDef = objList[6];
        LastDef = objList[7];
        IsBossDef = objList[8];
        IsBossAtt = objList[9];
        m_Poz = objList[10];
        m_Xian = objList[11];
        m_PosAtt = objList[12].GetComponent<TweenPosition>();
        m_PosDef = objList[13].GetComponent<TweenPosition>();
        m_ItemIcon = objList[14];
        m_AttBg = spriteList[0].GetComponent<GrayUISprite>();
        m_DefBg = spriteList[0].GetComponent<GrayUISprite>();
        AttTowerName = lablelList[0];
        DefTowerName = lablelList[1];
        List<UIButton> btnList = linkList.m_lstUIButton;
        // All six buttons route to the same click handler; calling InitInspector again keeps a
        // single copy of the handler.
        EventDelegate.Add(btnList[0].onClick, this.ItemOnClick);
        EventDelegate.Add(btnList[1].onClick, this.ItemOnClick);
        EventDelegate.Add(btnList[2].onClick, this.ItemOnClick);
        EventDelegate.Add(btnList[3].onClick, this.ItemOnClick);
        EventDelegate.Add(btnList[4].onClick, this.ItemOnClick);
        EventDelegate.Add(btnList[5].onClick, this.ItemOnClick);
    }
    /// <summary>
    /// IsShow is not read here. The attack and defense branches mirror each other and differ only
    /// in which objects they toggle and which effect names they use.
    /// </summary>
    public void InitItem(int nId, bool IsShow = false)
    {
        // Runs before the id check, so a node given an id of zero or below still has its click
        // handlers bound but shows nothing.
        InitInspector();
        BaseId = nId;
        if (BaseId <= 0)
        {
            return;
        }
        // Unity's integer Random.Range excludes its upper bound. Duration is therefore 4 to 7,
        // from.y is always 1 and to.y is always -2, so only the tween speed varies between nodes.
        m_PosAtt.duration = UnityEngine.Random.Range((int)4, (int)8);
        m_PosAtt.from = new Vector3(0, UnityEngine.Random.Range((int)1, (int)2), 0);
        m_PosAtt.to = new Vector3(0, UnityEngine.Random.Range((int)-2, (int)-1), 0);

        m_PosDef.duration = UnityEngine.Random.Range((int)4, (int)8);
        m_PosDef.from = new Vector3(0, UnityEngine.Random.Range((int)1, (int)2), 0);
        m_PosDef.to = new Vector3(0, UnityEngine.Random.Range((int)-2, (int)-1), 0);

        // Alternates the node's layout by floor parity, offset by side. For example, 101003 gives
        // (3 + 1) % 2 = 0, placing m_Poz at x = 60 with the line turned -135°. 101004 gives 1,
        // placing it at x = -70 with the line at 135°.
        int mod = ((BaseId % 100 + BaseId / 100000) % 2);
        // The connecting line is created once per node and is skipped for ids ending in 9. The
        // effect name depends only on the side digit.
        if (m_Xian.transform.childCount == 0 && nId % 10 != 9)
        {
            if (nId / 100000 == 1)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_gong_01", m_Xian, 0, "BG_UI_qiyuan_01");
            }
            else
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_fang_01", m_Xian, 0, "BG_UI_qiyuan_01");
            }
        }
        //Att
        if (mod == 0)
        {
            m_Poz.transform.localPosition = new Vector3(60, 0, 0);
            m_Xian.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -135));
        }
        //Def
        else
        {
            m_Poz.transform.localPosition = new Vector3(-70, 0, 0);
            m_Xian.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 135));
        }

        // The position and line work above has already run by this point, so a missing table row
        // still leaves those changes in place.
        Tab_JuLingCSbase data = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(BaseId);

        if (data == null)
            return;

        //JuLingCSId1
        if (nId / 100000 == 1)
        {
            m_AttObj.SetActive(true);
            m_DefObj.SetActive(false);
            // A floor below the current floor shows the Last object, the current floor shows Cur,
            // and a later floor shows Next. For example, with CurNum 4, floor 3 shows LastAtt and
            // floor 5 shows NextAtt.
            int CurNum = GetCurTowerCengNum(EJuLingCsType.EAtk);
            if ((nId % 100) < CurNum)
            {
                LastAtt.SetActive(true);
                NextAtt.SetActive(false);
                CurAtt.SetActive(false);
                if (LastAtt.transform.childCount == 1)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_fang_04", LastAtt, 0, "BG_UI_qiyuan_01");
                }
            }
            else if ((nId % 100) == CurNum)
            {
                LastAtt.SetActive(false);
                NextAtt.SetActive(false);
                CurAtt.SetActive(true);
                if (CurAtt.transform.childCount == 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_gong_02", CurAtt, 0, "BG_UI_qiyuan_01");
                }
            }
            else
            {
                LastAtt.SetActive(false);
                NextAtt.SetActive(true);
                CurAtt.SetActive(false);
                if (NextAtt.transform.childCount == 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_gong_03", NextAtt, 0, "BG_UI_qiyuan_01");
                }
            }
            //Boss
            if (data.IsBoss)
            {
                IsBossAtt.SetActive(true);
            }
            AttTowerName.text = data.CSName;
        }
        //JuLingCsID2
        else if (nId / 100000 == 2)
        {
            m_AttObj.SetActive(false);
            m_DefObj.SetActive(true);
            int CurNum = GetCurTowerCengNum(EJuLingCsType.EDef);
            if ((nId % 100) < CurNum)
            {
                LastDef.SetActive(true);
                NextDef.SetActive(false);
                CurDef.SetActive(false);
                if (LastDef.transform.childCount == 1)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_fang_04", LastDef, 0, "BG_UI_qiyuan_01");
                }
            }
            else if ((nId % 100) == CurNum)
            {
                LastDef.SetActive(false);
                NextDef.SetActive(false);
                CurDef.SetActive(true);
                if (CurDef.transform.childCount == 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_fang_02", CurDef, 0, "BG_UI_qiyuan_01");
                }
            }
            else
            {
                LastDef.SetActive(false);
                NextDef.SetActive(true);
                CurDef.SetActive(false);
                if (NextDef.transform.childCount == 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_fang_03", NextDef, 0, "BG_UI_qiyuan_01");
                }
            }
            //Boss
            if (data.IsBoss)
            {
                IsBossDef.SetActive(true);
            }
            DefTowerName.text = data.CSName;
        }
    }
    //只查看剧领地图攻防信息接口
    public void InitSeeItem(int nId)
    {
        InitInspector();
        BaseId = nId;
        if (BaseId <= 0)
        {
            return;
        }

        m_PosAtt.duration = UnityEngine.Random.Range((int)4, (int)8);
        m_PosAtt.from = new Vector3(0, UnityEngine.Random.Range((int)1, (int)2), 0);
        m_PosAtt.to = new Vector3(0, UnityEngine.Random.Range((int)-2, (int)-1), 0);

        m_PosDef.duration = UnityEngine.Random.Range((int)4, (int)8);
        m_PosDef.from = new Vector3(0, UnityEngine.Random.Range((int)1, (int)2), 0);
        m_PosDef.to = new Vector3(0, UnityEngine.Random.Range((int)-2, (int)-1), 0);

        Tab_JuLingCSbase data = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(BaseId);

        if (data == null)
            return;

        //JuLingCSId1
        if (nId / 100000 == 1)
        {
            m_AttObj.SetActive(true);
            m_DefObj.SetActive(false);
            int CurNum = GetCurTowerCengNum(EJuLingCsType.EAtk);
            if ((nId % 100) < CurNum)
            {
                LastAtt.SetActive(true);
                NextAtt.SetActive(false);
                CurAtt.SetActive(false);
            }
            else if ((nId % 100) == CurNum)
            {
                LastAtt.SetActive(false);
                NextAtt.SetActive(false);
                CurAtt.SetActive(true);
                if (CurAtt.transform.childCount == 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_gong_02_tip", CurAtt, 0, "BG_UI_qiyuan_01");
                }
            }
            else
            {
                LastAtt.SetActive(false);
                NextAtt.SetActive(true);
                CurAtt.SetActive(false);
            }
            //Boss
            if (data.IsBoss)
            {
                IsBossAtt.SetActive(true);
            }
            AttTowerName.text = data.CSName;
        }
        //JuLingCsID2
        else if (nId / 100000 == 2)
        {
            m_AttObj.SetActive(false);
            m_DefObj.SetActive(true);
            int CurNum = GetCurTowerCengNum(EJuLingCsType.EDef);
            if ((nId % 100) < CurNum)
            {
                LastDef.SetActive(true);
                NextDef.SetActive(false);
                CurDef.SetActive(false);
            }
            else if ((nId % 100) == CurNum)
            {
                LastDef.SetActive(false);
                NextDef.SetActive(false);
                CurDef.SetActive(true);
                if (CurDef.transform.childCount == 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_fang_02_tip", CurDef, 0, "BG_UI_qiyuan_01");
                }
            }
            else
            {
                LastDef.SetActive(false);
                NextDef.SetActive(true);
                CurDef.SetActive(false);
            }
            //Boss
            if (data.IsBoss)
            {
                IsBossDef.SetActive(true);
            }
            DefTowerName.text = data.CSName;
        }
    }

    /// <summary>
    /// Hands the floor id and the icon's local position to whatever listens for OnSeeItem. Any of
    /// the six bound buttons triggers it.
    /// </summary>
    public void ItemOnClick()
    {
        CEventManager.Instance.FireEvent(EEventType.OnSeeItem, BaseId, m_ItemIcon.transform.localPosition);
    }
    //获取当前塔的层数
    public int GetCurTowerCengNum(EJuLingCsType vType)
    {
        int nCsId = GetNextJuLingCSbaseId(vType);
        if (nCsId > 0)
        {
            return nCsId % 1000;
        }
        return -1;
    }
    //根据推塔类型获取当前剧领CSbaseID
    public int GetNextJuLingCSbaseId(Shark.EJuLingCsType vType)
    {
        int nMissionid = -1;
        if (vType == EJuLingCsType.EAtk)
        {
            nMissionid = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMID_JulingCSIdAtk) + 1;
            if (nMissionid == 1)
            {
                nMissionid = 101001;
            }

            Shark.Tab_ClientConfig data = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(2400);
            if (null == data)
            {
                return -1;
            }
            if (nMissionid >= data.Param)
            {
                nMissionid = data.Param;
            }

            // Once the floor passes 9, the id rolls over to floor 1 of the next thousand block.
            // For example, 101010 becomes (101 + 1) * 1000 + 1 = 102001. This rollover happens
            // after the cap, so the result can exceed Param.
            if (nMissionid % 1000 > 9)
            {
                nMissionid = (nMissionid / 1000 + 1) * 1000 + 1;
            }
        }
        else if (vType == EJuLingCsType.EDef)
        {
            nMissionid = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMID_JulingCSIdDef) + 1;
            if (nMissionid == 1)
            {
                nMissionid = 201001;
            }
            Shark.Tab_ClientConfig data = Shark.DataInstance<Shark.Tab_ClientConfig>.Instance.GetDataById(2401);
            if (null == data)
            {
                return -1;
            }
            if (nMissionid >= data.Param)
            {
                nMissionid = data.Param;
            }

            if (nMissionid % 1000 > 9)
            {
                nMissionid = (nMissionid / 1000 + 1) * 1000 + 1;
            }
        }
        return nMissionid;
    }
}
