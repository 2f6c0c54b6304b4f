/*
 * Shows the progress panel for experience copy scenes by filling labels from the player's
 * ExpCSData and the copy scene limit table. Awake binds widgets by index, refreshes once, and then
 * listens for component enable events; each event naming this root runs UpdateCopySceneStage
 * again. Scene 702 always gets the full stats panel. Other scenes of CopySceneType 9 switch
 * between that panel and a second layout, depending on Stage1Str. The equipped item's bonus line
 * is rewritten every frame through GetEquipedShouHuExpRate, separately from the stage refresh.
 */
using Games.Item;
using Shark;
using UnityEngine;

public class ExpCopySceneStageUILogic : ComponentBase
{
    public UILabel m_Title;

    public UILabel ExpCSStage;

    public UILabel ExpCSKill;

    public UILabel ExpCSExp;

    public UILabel ExpCSShouHu;

    public UILabel ExpCSBuff;

    public UILabel ExpCSPotion;

    public UILabel ExpCSTeam;

    public UILabel ExpCSBuff2;

    public GameObject m_PanelExp;

    public GameObject m_TuPoStage2;

    public UILabel m_Stage2Top;

    public UILabel m_Stage2Buttom;

    public override void Awake()
    {
        InitAttrbutes();
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, OnEnable);
    }

    /// <summary>
    /// The order here must match the attribute list: labels 0 to 10 and game objects 0 to 1.
    /// Reordering that list changes which field gets which widget.
    /// </summary>
    private void InitAttrbutes()
    {
        var attrList  = GetAttrList();
        var labelList = attrList.m_lstLabel;
        m_Title          = labelList[0];
        ExpCSStage       = labelList[1];
        ExpCSKill        = labelList[2];
        ExpCSExp         = labelList[3];
        ExpCSShouHu      = labelList[4];
        ExpCSBuff        = labelList[5];
        ExpCSPotion      = labelList[6];
        ExpCSTeam        = labelList[7];
        ExpCSBuff2       = labelList[8];
        m_Stage2Top      = labelList[9];
        m_Stage2Buttom   = labelList[10];
        var gameObjList = attrList.m_lstGameObj;
        m_PanelExp      = gameObjList[0];
        m_TuPoStage2    = gameObjList[1];
    }

    /// <summary>
    /// Enable events are broadcast with an object name, and only the one naming this root refreshes
    /// the panel.
    /// </summary>
    private void OnEnable(string  str)
    {
        if (!IsEqualObjName(str))
            return;
        UpdateCopySceneStage();
    }

    public override void Update()
    {
        FixedUpdate();
    }

    /// <summary>
    /// Update calls this every frame, so the equipped bonus stays current even when no stage data
    /// changes. Zero is wrapped in the red colour tag and any other value in green; for example, 15
    /// shows as green 15%.
    /// </summary>
    private void FixedUpdate()
    {
        var i = GetEquipedShouHuExpRate();
        ExpCSShouHu.text = StrDictionary.GetClientDictionaryString("#{1669211}") + ": " + (i == 0 ? "[ff0a0a]" : "[00c200]") + i + "%[-]";
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_ComponentOnEnable, OnEnable);
    }

    /// <summary>
    /// 更新界面上的信息
    /// </summary>
    private void UpdateCopySceneStage()
    {
        // StageTime 0 means no stage data yet. Returning here also keeps the later division by
        // StageTime from ever running with zero.
        var exp = GameManager.gameManager.PlayerDataPool.ExpCSData;
        if (exp.StageTime == 0)
        {
            return;
        }
        if (exp != null)
        {
            var sceneId = GameManager.gameManager.PlayerDataPool.CopySceneId;
            if (sceneId == 702)
            {
                var csLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(702);
                m_PanelExp.SetActive(true);
                m_TuPoStage2.SetActive(false);
                if (csLimit != null)
                {
                    m_Title.text    = csLimit.Name;
                    // The total uses integer division, LogicTime / 1000 / StageTime. For example,
                    // LogicTime 600000 and StageTime 120 give 600 / 120 = 5, shown as Stage/5. The
                    // stage label is written only when the limit row exists.
                    ExpCSStage.text = StrDictionary.GetClientDictionaryString("#{1669212}") + ": [00c200]" + exp.Stage + "/" + csLimit.LogicTime / 1000 / exp.StageTime+"[-]";
                }
                ExpCSKill.text   = StrDictionary.GetClientDictionaryString("#{1669213}") + ": [00c200]" + exp.MonsterKillNum + "[-]";
                ExpCSExp.text    = StrDictionary.GetClientDictionaryString("#{1669214}") + ": [00c200]" + ixlavo.hotfix.Utils.GetExpString(exp.Exp) + "[-]";
                // Buff counts in steps of 10 percent, so Buff 3 shows 30%. Zero shows a dictionary
                // text in red instead of a percentage. The potion line below shows ExpPotion as
                // the percentage itself.
                ExpCSBuff.text   = StrDictionary.GetClientDictionaryString("#{1669215}") + ": " + (exp.Buff == 0 ? "[ff0a0a]"     + StrDictionary.GetClientDictionaryString("#{1669216}") + "[-]" : "[00c200]" + exp.Buff * 10 + "%[-]");
                ExpCSPotion.text = StrDictionary.GetClientDictionaryString("#{1669217}") + ": " + (exp.ExpPotion == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669218}") + "[-]" : "[00c200]" + exp.ExpPotion + "%[-]");
                // The type 9 branch reuses this label for a dictionary string, so it is re-shown
                // here. The team bonus counts 15 percent per unit, so ExpTeam 2 shows 30%.
                ExpCSTeam.gameObject.SetActive(true);
                ExpCSTeam.text = StrDictionary.GetClientDictionaryString("#{1669219}") + ": " + (exp.ExpTeam == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669220}") + "[-]" : "[00c200]" + exp.ExpTeam * 15 + "%[-]");
            }
            else
            {
                var csLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(sceneId);
                // Other scenes are drawn only for CopySceneType 9; for any other type the widgets
                // keep whatever they showed before.
                if (csLimit != null && csLimit.CopySceneType == 9)
                {
                    // A Stage1Str of -1 switches to the second layout. Any other value is a
                    // dictionary id, wrapped as #{id} and shown in the team label, and the stage
                    // is shown out of a fixed 3.
                    if (exp.Stage1Str != -1)
                    {
                        m_PanelExp.SetActive(true);
                        m_TuPoStage2.SetActive(false);
                        m_Title.text    = csLimit.Name;
                        ExpCSStage.text = StrDictionary.GetClientDictionaryString("#{1669212}") + ": [00c200]" + exp.Stage + "/3";
                        ExpCSKill.text  = StrDictionary.GetClientDictionaryString("#{1669213}") + ": [00c200]" + exp.MonsterKillNum + "[-]";
                        ExpCSExp.text   = StrDictionary.GetClientDictionaryString("#{1669214}") + ": [00c200]" + ixlavo.hotfix.Utils.GetExpString(exp.Exp) + "[-]";
                        ExpCSBuff.text  = StrDictionary.GetClientDictionaryString("#{1669215}") + ": " + (exp.Buff == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669216}") + "[-]" : "[00c200]" + exp.Buff * 10 + "%[-]");
                        ExpCSPotion.text = StrDictionary.GetClientDictionaryString("#{1669217}") + ": " + (exp.ExpPotion == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669218}") + "[-]" : "[00c200]" + exp.ExpPotion + "%[-]");
                        ExpCSTeam.text     = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + exp.Stage1Str + "}");
                    }
                    else
                    {
                        // The second layout hides the stats panel and shows only the title, the
                        // buff line on its own label, and two dictionary texts keyed by
                        // Stage2TopStr and Stage2ButtomStr.
                        m_PanelExp.SetActive(false);
                        m_TuPoStage2.SetActive(true);
                        m_Title.text     = csLimit.Name;
                        ExpCSBuff2.text  = StrDictionary.GetClientDictionaryString("#{1669215}") + ": " + (exp.Buff == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669216}") + "[-]" : "[00c200]" + exp.Buff * 10 + "%[-]");
                        m_Stage2Top.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + exp.Stage2TopStr + "}");
                        m_Stage2Buttom.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + exp.Stage2ButtomStr + "}");
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获得当前装备的经验加成
    /// </summary>
    public static int GetEquipedShouHuExpRate()
    {
        var num  = 0;
        // Finds the item equipped in component 10 and checks its four attribute ids in order for
        // 53. The first match wins, and its value is divided by 100 in integer math, so 1550 gives
        // 15. No item, no table row or no matching attribute returns 0.
        var item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(10);
        if (item != null)
        {
            var equip = DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
            if (equip != null)
            {
                if (equip.Attribute0ID == 53)
                {
                    num = equip.Attribute0Value / 100;
                }
                else if (equip.Attribute1ID == 53)
                {
                    num = equip.Attribute1Value / 100;
                }
                else if (equip.Attribute2ID == 53)
                {
                    num = equip.Attribute2Value / 100;
                }
                else if (equip.Attribute3ID == 53)
                {
                    num = equip.Attribute3Value / 100;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Runs the same attribute scan as GetEquipedShouHuExpRate, but for any equipment id passed in,
    /// so a row can be rated without being equipped. A missing row returns 0.
    /// </summary>
    public static int GetShouHuExpRate(int id)
    {
        var num   = 0;
        var equip = DataInstance<Tab_EquipAttr>.Instance.GetDataById(id);
        if (equip != null)
        {
            if (equip.Attribute0ID == 53)
            {
                num = equip.Attribute0Value / 100;
            }
            else if (equip.Attribute1ID == 53)
            {
                num = equip.Attribute1Value / 100;
            }
            else if (equip.Attribute2ID == 53)
            {
                num = equip.Attribute2Value / 100;
            }
            else if (equip.Attribute3ID == 53)
            {
                num = equip.Attribute3Value / 100;
            }
        }
        return num;
    }
}
