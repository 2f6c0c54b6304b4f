/*
 * Fills the JuHun copy scene stage panel from PlayerDataPool.JuHunCSData: scene name, experience,
 * monster count, stage progress and a dictionary hint. Awake only binds the labels. InitName does
 * the filling and runs through OnEnable, which is public and not called within this class.
 */
using Games.GlobeDefine;
using Shark;
using UnityEngine;

public class JuHunSceneStageLogic : ComponentBase
{
    public UILabel m_ExpNum;

    public UILabel m_MonNum;

    public UILabel m_Stage;

    public UILabel m_DicInfo;

    public UILabel m_CsInfo;

    public const int n_TotalStage = 6;

    private void InitInspector()
    {
        // Only the label list is used, at indices 0 to 4.
        var attrList = rootTransform.GetComponent<AttributeList>();
        var gameObjs = attrList.m_lstGameObj;
        var sprites  = attrList.m_lstSprite;
        var labels   = attrList.m_lstLabel;
        var buttons  = attrList.m_lstUIButton;

        m_ExpNum  = labels[0];
        m_MonNum  = labels[1];
        m_Stage   = labels[2];
        m_DicInfo = labels[3];
        m_CsInfo  = labels[4];
    }

    public override void Awake()
    {
        InitInspector();
    }

    public void OnEnable()
    {
        InitName();
    }

    public void InitName()
    {
        var playerData = GameManager.gameManager.PlayerDataPool;
        var classData  = playerData.CurSceneClassId;

        var csLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(playerData.CopySceneId);
        if (csLimit != null)
        {
            m_CsInfo.text = csLimit.Name;
        }

        m_ExpNum.text = ixlavo.hotfix.Utils.GetExpString(playerData.JuHunCSData.Exp);
        m_MonNum.text = playerData.JuHunCSData.MonNum.ToString();
        // The monster count reads 0 outside battle.
        if (!playerData.JuHunCSData.IsBattle)
        {
            m_MonNum.text = "0";
        }
        else
        {
            m_MonNum.text = playerData.JuHunCSData.MonNum.ToString();
        }
        // Stage is shown out of n_TotalStage, so 4 gives a green (4/6). Any value above 6 is
        // capped to a plain (6/6) without colour tags.
        if (playerData.JuHunCSData.Stage <= n_TotalStage)
        {
            m_Stage.text = StrDictionary.GetClientDictionaryString("#{1663089}") + "[00c200] (" + playerData.JuHunCSData.Stage.ToString() + "/6)[FFFFFFFF] " + StrDictionary.GetClientDictionaryString("#{1669222}");
        }
        else
        {
            if (playerData.JuHunCSData.Stage > n_TotalStage)
            {
                m_Stage.text = StrDictionary.GetClientDictionaryString("#{1663089}") + " (6/6) " + StrDictionary.GetClientDictionaryString("#{1669222}");
            }
        }

        m_DicInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{86002}");
    }
}
