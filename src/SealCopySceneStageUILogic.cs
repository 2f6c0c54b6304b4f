/*
 * Shows the seal copy scene's stage panel with two pages, First and Second, found by child name.
 * Each container enable event accepted by IsEqualObjName redraws the stats from SealCSData. In
 * scene 1101 it also starts a 190-second timer whose end sets SealNext, so the next redraw swaps
 * to the Second page. Update recomputes the equipped ShouHu exp rate each frame, and two static
 * helpers read that rate from equipment attribute rows.
 */
using Games.GlobeDefine;
using Shark;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;

public class SealCopySceneStageUILogic : ComponentBase
{
    #region field
    GameObject m_Frist;
    GameObject m_Second;
    UILabel    m_Title;
    UILabel    SealCSStage  ;
    UILabel    SealCSKill   ;
    UILabel    SealCSExp    ;
    UILabel    SealCSShouHu ;
    UILabel    SealCSBuff   ;
    UILabel    SealCSPotion ;
    UILabel    SealCSTips   ;
    UILabel    SealCSBuff2  ;
    UILabel    SealCSTips2  ;
    UILabel    SealCsKill2  ;
    UILabel    SealCSTips1  ;
    /// <summary>
    /// Set by the Time coroutine and read by UpdateCopySceneStage to decide whether to switch
    /// pages.
    /// </summary>
    private bool SealNext;

    public override void Awake()
    {
        Init();
        CEventManager.Instance.RegisterEvent<string>((EEventType)EEventType.ON_COPYSCENE_CONTAINER_ENABEL, HandleOnEnable);

    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        UpdateCopySceneStage();
        SealTick();
        // Reset after the refresh; once the timer has switched to stage two, later enables keep
        // refreshing it.
        SealNext = false;
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)EEventType.ON_COPYSCENE_CONTAINER_ENABEL, HandleOnEnable);
    }
    
    void Init()
    {
        m_Frist         = rootTransform.Find("First").gameObject;
        m_Second        = rootTransform.Find("Second").gameObject;
        m_Title         = m_Frist.transform.Find("Title").GetComponent<UILabel>();
        SealCSStage     = m_Frist.transform.Find("Stage").GetComponent<UILabel>();
        SealCSExp       = m_Frist.transform.Find("Exp").GetComponent<UILabel>() ;
        SealCSKill      = m_Frist.transform.Find("Kill").GetComponent<UILabel>() ;
        SealCSShouHu    = m_Frist.transform.Find("ShouHu").GetComponent<UILabel>() ;
        SealCSBuff      = m_Frist.transform.Find("Buff").GetComponent<UILabel>() ;
        SealCSPotion    = m_Frist.transform.Find("Potion").GetComponent<UILabel>() ;
        SealCSTips      = m_Frist.transform.Find("Tips").GetComponent<UILabel>() ;
        SealCSBuff2     = m_Second.transform.Find("Buff").GetComponent<UILabel>() ;
        SealCSTips2     = m_Second.transform.Find("Tips").GetComponent<UILabel>() ;
        SealCsKill2     = m_Second.transform.Find("Kill").GetComponent<UILabel>()  ;
        SealCSTips1     = m_Second.transform.Find("Tips1").GetComponent<UILabel>() ;
    }

    /// <summary>
    /// FixedUpdate is a private method here and runs only through this call, once per Update.
    /// </summary>
    public override void Update()
    {
        FixedUpdate();
    }
    private void FixedUpdate()
    {
        int n = GetEquipedShouHuExpRate();
        // A rate of zero shows in red and any other rate in green; for example, 25 gives
        // "[00c200]25%[-]" after the label, where [-] closes the NGUI color tag.
        SealCSShouHu.text = StrDictionary.GetClientDictionaryString("#{1669211}") + ": " + (n == 0 ? "[ff0a0a]" : "[00c200]") + n + "%[-]";
    }
    #region function
    private void UpdateCopySceneStage()
    {
        SealCSData SealCS = GameManager.gameManager.PlayerDataPool.SealCSData;
        // A StageTime of 0 skips the whole redraw, which also keeps the stage count below from
        // dividing by zero.
        if (SealCS.StageTime == 0)
            return;
        if (SealCS != null )
        {
            Tab_CopySceneLimit TCSL = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(702);
            if ( TCSL != null)
            {
                m_Title.text   = TCSL.Name;
                // The stage total is LogicTime / 1000 / StageTime in integer math, so LogicTime
                // 600000, StageTime 60 and Stage 3 show "3/10".
                SealCSStage.text = StrDictionary.GetClientDictionaryString("#{1669212}") + ": " + "[00c200]" + SealCS.Stage + "/" + TCSL.LogicTime / 1000 / SealCS.StageTime + "[-]";
            }
            SealCSKill.text = StrDictionary.GetClientDictionaryString("#{1669213}") + ": " + "[00c200]" + SealCS.MonsterKillNum + "[-]";
            SealCSExp.text = StrDictionary.GetClientDictionaryString("#{1669214}") + ": " + "[00c200]" + ixlavo.hotfix.Utils.GetExpString(SealCS.Exp) + "[-]";
            // Buff is shown times ten, so 3 gives "30%", and zero shows an alternative text in
            // red. ExpPotion below is shown as stored.
            SealCSBuff.text = StrDictionary.GetClientDictionaryString("#{1669215}") + ": " + (SealCS.Buff == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669216}") + "[-]" : "[00c200]" + SealCS.Buff * 10 + "%[-]");
            SealCSPotion.text = StrDictionary.GetClientDictionaryString("#{1669217}") + ": " + (SealCS.ExpPotion == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669218}") + "[-]" : "[00c200]" + SealCS.ExpPotion + "%[-]");
            SealCSTips.text = StrDictionary.GetClientDictionaryString("#{1669225}");

        }
        rootTransform.Find("BG2").GetComponent<UISprite>().height = 100;
        rootTransform.Find("BG2").localPosition = new Vector3(0, -16.5f, 0);
        // The Second page is shown by scaling First to zero and Second to one. Because First's
        // zero scale is also checked, the swap holds on every later redraw even after SealNext is
        // reset.
        if ( SealNext || m_Frist.transform.localScale == Vector3.zero )
        {
            m_Frist.transform.localScale = Vector3.zero;
            m_Second.transform.localScale = Vector3.one;
            SealCSBuff2.text = StrDictionary.GetClientDictionaryString("#{1669215}") + ":" + (SealCS.Buff == 0 ? "[ff0a0a]" + StrDictionary.GetClientDictionaryString("#{1669216}") + "[-]" : "[00c200]" + SealCS.Buff * 10 + "%[-]");
            SealCSTips1.text = StrDictionary.GetClientDictionaryString("#{1669226}");
            // Only scenes 1101 and 1102 fill the kill and tip texts of the Second page; other
            // scenes leave them as they were.
            if (GameManager.gameManager.RunningScene == 1101)
            {
                SealCsKill2.text = StrDictionary.GetClientDictionaryString("#{1669227}") + ":" + string.Format(StrDictionary.GetClientDictionaryString("#{1669228}"), SealCS.BossKillNum, 1);
                SealCSTips2.text = StrDictionary.GetClientDictionaryString("#{1669229}");
            }
            else if (GameManager.gameManager.RunningScene == 1102)
            {
                SealCsKill2.text = StrDictionary.GetClientDictionaryString("#{1669227}") + ":" + string.Format(StrDictionary.GetClientDictionaryString("#{1669228}"), SealCS.BossKillNum, 1);
                SealCSTips2.text = string.Format(StrDictionary.GetClientDictionaryString("#{1669221}"));
            }
        }
    }

    /// <summary>
    /// Finds the item equipped at component 10 and takes the first of its four attribute slots
    /// whose ID is 53. The value is divided by 100 with truncation, so 2550 gives 25. No item, no
    /// row or no matching slot gives 0.
    /// </summary>
    public static int GetEquipedShouHuExpRate()
    {
        int n = 0;
        CItem item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(10);
        if (item != null)
        {
            var equipAttr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
            if (equipAttr != null)
            {
                if (equipAttr.Attribute0ID == 53)
                {
                    n = equipAttr.Attribute0Value / 100;
                }
                else if (equipAttr.Attribute1ID == 53)
                {
                    n = equipAttr.Attribute1Value / 100;
                }
                else if (equipAttr.Attribute2ID == 53)
                {
                    n = equipAttr.Attribute2Value / 100;
                }
                else if (equipAttr.Attribute3ID == 53)
                {
                    n = equipAttr.Attribute3Value / 100;
                }
            }
        }
        return n;
    }

    /// <summary>
    /// Same attribute search as above, but on the EquipAttr row with the given id instead of the
    /// equipped item.
    /// </summary>
    public static int GetShouHuExpRate(int id)
    {
        int n = 0;
        Tab_EquipAttr item = DataInstance<Tab_EquipAttr>.Instance.GetDataById(id);
        if (item != null)
        {
            if (item.Attribute0ID == 53)
            {
                n = item.Attribute0Value / 100;
            }
            else if (item.Attribute1ID == 53)
            {
                n = item.Attribute1Value / 100;
            }
            else if (item.Attribute2ID == 53)
            {
                n = item.Attribute2Value / 100;
            }
            else if (item.Attribute3ID == 53)
            {
                n = item.Attribute3Value / 100;
            }
        }
        return n;
    }

    void SealTick()
    {
        // Only scene 1101 starts the timer, so elsewhere SealNext stays false.
        if(GameManager.gameManager.RunningScene == 1101)
            AddAndProcessCoroutine(Time());
    }

    /// <summary>
    /// Waits 190 one-second steps, about 190 seconds, then sets SealNext. The page swap happens at
    /// the next redraw, not here.
    /// </summary>
    IEnumerator Time()
    {
        for (int time = 190; time > 0; time --)
            yield return new WaitForSeconds(1);
        SealNext = true;
    }
    #endregion
    #endregion
}
