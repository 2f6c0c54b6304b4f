/*
 * Builds a scrolling list of stone-set entries, one StoneEffectItem for each stone id in the
 * manager's dictionary. Awake wires the controls from the attribute list, then UpdateEffect stacks
 * the entries using each item's Height and sizes the background and collider to the total.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;

public class TipStoneEffect : ComponentBase
{
    public UIScrollView m_EffectScrollView;
    public UIGrid m_EffectGrid;
    public GameObject m_StoneEffectItemObj;
    public UISprite m_BgIcon;
    private float m_TmpHeight;

    public override void Awake()
    {
        InitAttrbutes();
        List<int> tmpStoneList = GetEquipStoneList();
        if (tmpStoneList.Count == 1)
        {
            // UpdateEffect overwrites these count-based heights at its end. With no stones, the
            // height is left unchanged here.
            m_BgIcon.height = 257;
        }
        else if (tmpStoneList.Count == 2)
        {
            m_BgIcon.height = 418;
        }
        else if (tmpStoneList.Count >= 3)
        {
            m_BgIcon.height = 516;
        }
        UpdateEffect(tmpStoneList);
    }

    private void InitAttrbutes()
    {
        // Slots: 0 scroll view, 1 grid, 2 entry prefab, 3 background, 4 close button. Dispose
        // reads slot 4 again.
        List<GameObject> tmplst = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_EffectScrollView = tmplst[0].GetComponent<UIScrollView>();
        m_EffectGrid = tmplst[1].GetComponent<UIGrid>();
        m_StoneEffectItemObj = tmplst[2];
        m_BgIcon = tmplst[3].GetComponent<UISprite>();

        tmplst[4].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    private void UpdateEffect(List<int> vStoneList)
    {
        NGUITools.DestroyChildren(m_EffectGrid.transform);
        for (int i = 0; i < vStoneList.Count; i++)
        {
            GameObject tmpStoneEffectItemObj = NGUITools.AddChild(m_EffectGrid.gameObject, m_StoneEffectItemObj, true);
            StoneEffectItem tmpStoneEffectItem = CheckAndAddComp<StoneEffectItem>(tmpStoneEffectItemObj);
            tmpStoneEffectItem.InitStoneEffect(vStoneList[i]);
            tmpStoneEffectItemObj.transform.localPosition = new Vector3(0, -m_TmpHeight);
            // Each entry sits below earlier entries plus 10 each: heights 130 and 80 put the
            // second at -140 and leave m_TmpHeight at 230. The field is not reset here.
            m_TmpHeight += (tmpStoneEffectItem.Height + 10);
        }
        m_EffectScrollView.ResetPosition();

        // Background is 100 plus the content height, so 230 gives 330. The collider is 300 wide,
        // at most 410 tall, and centred half its height down.
        m_BgIcon.height = 100 + (int)m_TmpHeight;

        BoxCollider tmpBgCollider = rootTransform.Find("BgIcon/Effect/Container").GetComponent<BoxCollider>();
        tmpBgCollider.size = new Vector3(300, m_TmpHeight > 410 ? 410 : m_TmpHeight);
        float y = -(tmpBgCollider.size.y / 2);
        tmpBgCollider.center = new Vector3(0, y);

        // Content above 416 clamps the background to 516 and the collider to 410.
        if (m_BgIcon.height > 516)
        {
            m_BgIcon.height = 516;
            tmpBgCollider.size = new Vector3(tmpBgCollider.size.x, 410);
            tmpBgCollider.center = new Vector3(0, -205);
        }
    }

    public List<int> GetEquipStoneList()
    {
        Dictionary<int, List<EquipSetStone>> tmpStoneList = GameManager.gameManager.EquipSetStoneManager.GetStoneDict();
        List<int> tmpIdList = new List<int>();
        foreach (KeyValuePair<int, List<EquipSetStone>> tmpKv in tmpStoneList)
        {
            tmpIdList.Add(tmpKv.Key);
        }
        return tmpIdList;
    }

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(210);
    }

    public override void Dispose()
    {
        m_EffectScrollView = null;
        m_EffectGrid = null;
        m_StoneEffectItemObj = null;
        m_BgIcon = null;
        rootTransform.GetComponent<AttributeList>().m_lstGameObj[4].GetComponent<UIButton>().onClick.Clear();
    }
}
