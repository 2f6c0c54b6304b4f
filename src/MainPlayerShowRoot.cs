/*
 * Shows the main player's equipped items in twelve slot controls next to a rendered 3D model of
 * the player. Awake first wires the slots to objects taken by fixed index from the root
 * AttributeList. It then builds the model and points a UITexture at the scene camera's render
 * target. Last, it calls OnEnable, which registers the event handlers and fills the slots. The
 * equip handlers look up the item by guid and go on only when it is the same object as the pool's
 * TipItem; they then refresh the star effect, the matching slot and the model. Dispose unregisters
 * the handlers, hides the model and drops the references.
 */
using System.Collections.Generic;
using Games.Animation_Modle;
using Games.FakeObject;
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class MainPlayerShowRoot : ComponentBase
{
    //翅膀
    public UIItemCtrl m_ItemCtrlWing;
    public UIItemCtrl m_PlayerBelt;
    public UIItemCtrl m_PlayerGlove;
    public UIItemCtrl m_PlayerShoe;
    public UIItemCtrl m_PlayerMainWeapon;
    public UIItemCtrl m_ViWeapon;
    public UIItemCtrl m_Shouhu;
    public UIItemCtrl m_PlayerHutui;
    public UIItemCtrl m_PlayerNecklace;
    /// <summary>
    /// Ring1 and Ring2 take the first and second entries of GetEquipedRings, not the item passed to
    /// SetPlayerEquipCItem.
    /// </summary>
    public UIItemCtrl m_PlayerRing1;
    public UIItemCtrl m_PlayerRing2;
    public UIItemCtrl m_PlayerCloth;
    public GameObject m_FakeObjectTexture;
    /// <summary>
    /// Model rotation saved in ChangeFakeObject before a cloth or weapon swap and put back by
    /// ShowFakeObject, so a swap keeps the angle the model was turned to.
    /// </summary>
    Quaternion m_Qua = Quaternion.identity;
    /// <summary>
    /// Time.time after which Update next calls UpdateAnima; starting at -1 makes the very first
    /// Update run it.
    /// </summary>
    float FixedTime = -1;
    private FakeObject m_FakeObject;
    public UITexture m_TexFakeObj;              //3D图层显示
    //cache last value,to compare with current value
    private int nOldStarNum = 0;

    /// <summary>
    /// Read from ObjManager on every access rather than cached; CreatFakeObject reads its MenPai.
    /// </summary>
    private Obj_MainPlayer m_ObjMP
    {
        get { return Singleton<ObjManager>.Instance.MainPlayer; }
    }
    /// <summary>
    /// Order matters: InitAttr assigns m_TexFakeObj, which the next lines use, and OnEnable needs
    /// both the slots and m_FakeObject to fill and show them.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        CreatFakeObject();
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        // Called directly here, so the handlers are registered and the slots filled as soon as the
        // component wakes.
        OnEnable();
    }

    /// <summary>
    /// OnDisable unregisters the handlers and calls HideFakeObj(false); OnDestroy then calls
    /// HideFakeObj(true) on the same model before the fields are nulled.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        OnDestroy();
        m_ItemCtrlWing = null;
        m_PlayerBelt = null;
        m_PlayerGlove = null;
        m_PlayerShoe = null;
        m_PlayerMainWeapon = null;
        m_ViWeapon = null;
        m_Shouhu = null;
        m_PlayerHutui = null;
        m_PlayerNecklace = null;
        m_PlayerRing1 = null;
        m_PlayerRing2 = null;
        m_PlayerCloth = null;
        m_FakeObjectTexture = null;
        m_TexFakeObj = null;
    }
    void InitAttr()
    {
        
        // Layout of m_lstGameObj: indices 0 to 11 are the slots, 12 is the model texture object,
        // 13 holds the UITexture, and 14 and 15 are a title label and a quality effect that every
        // slot shares.
        AttributeList root_attr = rootObj.GetComponent<AttributeList>();
        m_Qua = Quaternion.identity;
        GameObject m_Label = root_attr.m_lstGameObj[14];
        GameObject m_quality = root_attr.m_lstGameObj[15];

        m_ItemCtrlWing = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[0]);
        m_ItemCtrlWing.SetParam(true, false, false, false);
        m_ItemCtrlWing.SetOnEquipedItemBtnClick();
        m_ItemCtrlWing.SetItemTitle(m_Label);
        m_ItemCtrlWing.SetQualityEffect(m_quality);

        m_PlayerBelt = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[1]);
        m_PlayerBelt.SetParam(true, false, false, false);
        m_PlayerBelt.SetOnEquipedItemBtnClick();
        m_PlayerBelt.SetItemTitle(m_Label);
        m_PlayerBelt.SetQualityEffect(m_quality);

        m_PlayerGlove = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[2]);
        m_PlayerGlove.SetParam(true, false, false, false);
        m_PlayerGlove.SetOnEquipedItemBtnClick();
        m_PlayerGlove.SetItemTitle(m_Label);
        m_PlayerGlove.SetQualityEffect(m_quality);

        m_PlayerShoe = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[3]);
        m_PlayerShoe.SetParam(true, false, false, false);
        m_PlayerShoe.SetOnEquipedItemBtnClick();
        m_PlayerShoe.SetItemTitle(m_Label);
        m_PlayerShoe.SetQualityEffect(m_quality);

        m_PlayerMainWeapon = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[4]);
        m_PlayerMainWeapon.SetParam(true, false, false, false);
        m_PlayerMainWeapon.SetOnEquipedItemBtnClick();
        m_PlayerMainWeapon.SetItemTitle(m_Label);
        m_PlayerMainWeapon.SetQualityEffect(m_quality);

        m_ViWeapon = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[5]);
        m_ViWeapon.SetParam(true, false, false, false);
        m_ViWeapon.SetOnEquipedItemBtnClick();
        m_ViWeapon.SetItemTitle(m_Label);
        m_ViWeapon.SetQualityEffect(m_quality);

        m_Shouhu = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[6]);
        m_Shouhu.SetParam(true, false, false, false);
        m_Shouhu.SetOnEquipedItemBtnClick();
        m_Shouhu.SetItemTitle(m_Label);
        m_Shouhu.SetQualityEffect(m_quality);

        m_PlayerHutui = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[7]);
        m_PlayerHutui.SetParam(true, false, false, false);
        m_PlayerHutui.SetOnEquipedItemBtnClick();
        m_PlayerHutui.SetItemTitle(m_Label);
        m_PlayerHutui.SetQualityEffect(m_quality);

        m_PlayerNecklace = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[8]);
        m_PlayerNecklace.SetParam(true, false, false, false);
        m_PlayerNecklace.SetOnEquipedItemBtnClick();
        m_PlayerNecklace.SetItemTitle(m_Label);
        m_PlayerNecklace.SetQualityEffect(m_quality);

        m_PlayerRing1 = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[9]);
        m_PlayerRing1.SetParam(true, false, false, false);
        m_PlayerRing1.SetOnEquipedItemBtnClick();
        m_PlayerRing1.SetItemTitle(m_Label);
        m_PlayerRing1.SetQualityEffect(m_quality);

        m_PlayerRing2 = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[10]);
        m_PlayerRing2.SetParam(true, false, false, false);
        m_PlayerRing2.SetOnEquipedItemBtnClick();
        m_PlayerRing2.SetItemTitle(m_Label);
        m_PlayerRing2.SetQualityEffect(m_quality);

        m_PlayerCloth = CheckAndAddComp<UIItemCtrl>(root_attr.m_lstGameObj[11]);
        m_PlayerCloth.SetParam(true, false, false, false);
        m_PlayerCloth.SetOnEquipedItemBtnClick();
        m_PlayerCloth.SetItemTitle(m_Label);
        m_PlayerCloth.SetQualityEffect(m_quality);

        m_FakeObjectTexture = root_attr.m_lstGameObj[12];
        m_TexFakeObj = root_attr.m_lstGameObj[13].GetComponent<UITexture>();
    }
    /// <summary>
    /// Throttles UpdateAnima to about every 0.1 s; for example, at Time.time 5.03 with FixedTime
    /// 5.0 it runs and sets FixedTime to 5.13.
    /// </summary>
    public override void Update()
    {
        if (Time.time > FixedTime)
        {
            UpdateAnima();
            FixedTime = Time.time + 0.1f;
        }

        // The model is ticked every frame, outside the throttle.
        if (m_FakeObject != null)
        {
            m_FakeObject.Update();
        }
    }

    /// <summary>
    /// Time before which UpdateAnima does nothing, set 15 s after each play.
    /// </summary>
    private float AnimaTime = 0f;
    private AnimationLogic AnimaLogic = null;
    private void UpdateAnima()
    {
        if (AnimaTime >= Time.time)
            return;
        if (m_FakeObject == null)
            return;

        // AnimaLogic is cached the first time the model exposes one and is never cleared
        // afterwards; until then the lookup repeats on every throttled call.
        if (AnimaLogic == null && m_FakeObject.ObjAnim != null && m_FakeObject.ObjAnim.AnimLogic != null)
        {
            AnimaLogic = m_FakeObject.ObjAnim.AnimLogic;
        }

        if (AnimaLogic != null)
        {
            // Replays animation 4 and blocks the next replay for 15 s.
            m_FakeObject.PlayAnim(4);
            AnimaTime = Time.time + 15;
        }
    }
    /// <summary>
    ///delegate callback functions.
    /// </summary>
    private void OnEnable()
    {
        // Each registration here is paired with an UnRegisterEvent in OnDisable that uses the same
        // event type and generic signature.
        CEventManager.Instance.RegisterEvent<long>(EEventType.UpdateEquipedEquip, UpdateEquipedEquip);
        CEventManager.Instance.RegisterEvent<long, long>(EEventType.UpdateEquipAndUnEquip, UpdateEquipAndUnEquip);
        CEventManager.Instance.RegisterEvent(EEventType.ChangeMainShander, ChangeShander);
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.OnItemRemoved, UpdateUnEquiped);

        MainPlayerShow();

        if (m_FakeObject != null)
        {
            m_FakeObject.ShowFakeObj();
            // The baseline star count is taken only when a model exists; otherwise nOldStarNum
            // keeps its old value.
            nOldStarNum = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount();
        }

    }
    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.UpdateEquipedEquip, UpdateEquipedEquip);
        CEventManager.Instance.UnRegisterEvent<long, long>(EEventType.UpdateEquipAndUnEquip, UpdateEquipAndUnEquip);
        CEventManager.Instance.UnRegisterEvent(EEventType.ChangeMainShander, ChangeShander);
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.OnItemRemoved, UpdateUnEquiped);

        if (m_FakeObject != null)
        {
            m_FakeObject.HideFakeObj(false);
        }
    }
    /// <summary>
    /// 创建假模型
    /// </summary>
    void CreatFakeObject()
    {
        // Model id is MenPai * 100 + 1; for example, MenPai 3 gives 301. MenPai comes from the
        // scene object here, while the later argument reads it from PlayerDataPool.AttrData.
        m_FakeObject = new FakeObject();
        //初始化第一个模型(角色当前装备的模型)
        int fakeojbid = (m_ObjMP.MenPai) * 100 + 1;
        m_FakeObject.initFakeObject(fakeojbid,
            GameManager.gameManager.ActiveScene.FakeObjTrans,
            GameDefine_Globe.EFakeObjType.mainshow,
            -1,
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.WingId,
            GameManager.gameManager.PlayerDataPool.AttrData.MenPai,
            GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount(),
            GameManager.gameManager.PlayerDataPool.OldStarCount,
            -1,
            GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CurActiveActivityAvatarId,
            EFakeObjActivityAvatarType.sys);
    }
    void ShowFakeObject()
    {
        m_FakeObject.ShowFakeObj();
        // Reapplies the rotation saved in ChangeFakeObject after the new model is shown.
        m_FakeObject.FakeObjModel.transform.localRotation = m_Qua;
    }
    private void OnDestroy()
    {
        if (m_FakeObject != null)
        {
            m_FakeObject.HideFakeObj(true);        
        }
    }
    /// <summary>
    /// 主角显示
    /// </summary>
    public void MainPlayerShow()
    {
        //显示装备
        ShowPlayerEquipment();
    }
    //装备需要显示model的Id
    private void ShowPlayerEquipment()
    {
        // Each pack item is routed by the Component of its Tab_EquipAttr row; an item with no row
        // is skipped. Slots with no matching item are not cleared here.
        List<CItem> equips = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();     
        for (int i = 0; i < equips.Count; ++i)
        {
            Tab_EquipAttr equip_tab = DataInstance<Tab_EquipAttr>.Instance.GetDataById(equips[i].ItemId);
            if (equip_tab != null)
                SetPlayerEquipCItem(equips[i], equip_tab.Component);
        }
        // If the XingHun id has no table row, the wing slot keeps whatever item it held before.
        int xinghun_id = GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId;
        Tab_XingHunUnitBase XingHun = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(xinghun_id);
        if (XingHun != null)
        {
            CItem mItemInfo = new CItem();
            mItemInfo.ItemId = XingHun.ItemId ;
            m_ItemCtrlWing.ChangeItem(mItemInfo);
        }
    }

    
    /// <summary>
    /// Returns -1 when the item has no Tab_EquipAttr row; unless -1 matches an EEquipPoint case,
    /// SetPlayerEquipCItem then falls to default and changes nothing.
    /// </summary>
    private int GetPlayerEquipComponent(CItem equip)
    {
        int component = -1; 
        Tab_EquipAttr equip_tab = DataInstance<Tab_EquipAttr>.Instance.GetDataById(equip.ItemId);
        if (equip_tab != null)
            component = equip_tab.Component; 
        return component;
    }

    private void SetPlayerEquipCItem(CItem equip, int equip_id)
    {
        // Component values are cast straight to EEquipPoint. Boat fills the shoe slot and Wristlet
        // fills m_Shouhu.
        EEquipPoint equip_type = (EEquipPoint)equip_id;
        switch(equip_type)
        {
            case EEquipPoint.MainWeapon:
                m_PlayerMainWeapon.ChangeItem(equip);
                break;
            case EEquipPoint.Cloth:
                m_PlayerCloth.ChangeItem(equip);
                break;
            case EEquipPoint.Necklace:
                m_PlayerNecklace.ChangeItem(equip);
                break;
            case EEquipPoint.ViWeapon:
                m_ViWeapon.ChangeItem(equip);
                break;
            case EEquipPoint.Glove:
                m_PlayerGlove.ChangeItem(equip);
                break;
            case EEquipPoint.Belt:
                m_PlayerBelt.ChangeItem(equip);
                break;
            // With only one equipped ring, Ring2 is left unchanged rather than cleared.
            case EEquipPoint.Ring:
                {
                    List<CItem> rings = GameManager.Instance.PlayerDataPool.EquipPack.GetEquipedRings();
                    if (rings.Count > 0)
                        m_PlayerRing1.ChangeItem(rings[0]);
                    if (rings.Count > 1)
                        m_PlayerRing2.ChangeItem(rings[1]);
                }
                break;
            case EEquipPoint.Boat:
                m_PlayerShoe.ChangeItem(equip);
                break;
            case EEquipPoint.Wristlet:
                m_Shouhu.ChangeItem(equip);
                break;
            case EEquipPoint.Hutui:
                m_PlayerHutui.ChangeItem(equip);
                break;
            default:
                break;
        }
    }

   
    /// <summary>
    /// 星级升级状态特效
    /// </summary>
    public void UpdateStarEffect()
    {
        // Sends the previous and current counts, then stores the current one, so a second call
        // with no change passes equal values.
        m_FakeObject.ChangeStarCount(nOldStarNum, GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount());
        nOldStarNum = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount();
    }


    /// <summary>
    /// Proceeds only when the item found by guid is the same reference as PlayerDataPool.TipItem;
    /// otherwise it logs a warning, plus an error if the guid found nothing, and returns.
    /// </summary>
    public void UpdateEquipedEquip(long item_guid)
    {
        CItem equip_item = GameManager.gameManager.PlayerDataPool.EquipPack.GetItemByGuid(item_guid);
        CItem PopItem = GameManager.gameManager.PlayerDataPool.TipItem;
        if (PopItem != equip_item)
        {
            Debug.LogWarning("UIBagCtrl.UpdateEquipedEquip equip_item is not PopItem . Item is lost !");
            if (equip_item == null)
            {
                Debug.LogError("UIBagCtrl.UpdateEquipedEquip equip_item is null ！ It's Error .");
                return;
            }
            return;
        }

        UpdateStarEffect();

        SetPlayerEquipCItem(equip_item, GetPlayerEquipComponent(equip_item));
        ChangeFakeObject(PopItem);
    }

    /// <summary>
    /// 进行交换之后将新的装备上去 并更新道具 穿上的隐藏， 脱下的显示影藏
    /// </summary>
    /// <param name="equip_guid"></param>
    /// <param name="upequip_guid"></param>
    public void UpdateEquipAndUnEquip(long equip_guid, long upequip_guid)
    {
        CItem equip_item = GameManager.gameManager.PlayerDataPool.EquipPack.GetItemByGuid(equip_guid);
        CItem PopItem = GameManager.gameManager.PlayerDataPool.TipItem;
        if (PopItem != equip_item)
        {
            Debug.LogWarning("UIBagCtrl.UpdateEquipedEquip equip_item is not PopItem . Item is lost !");
            if (equip_item == null)
            {
                Debug.LogError("UIBagCtrl.UpdateEquipedEquip equip_item is null ！ It's Error .");
                return;
            }
            return;
        }
        //交换之后更新装备表面        
        UpdateStarEffect();

        SetPlayerEquipCItem(equip_item, GetPlayerEquipComponent(equip_item));
        ChangeFakeObject(PopItem);
    }

    /// <summary>
    /// Items without a Tab_EquipAttr row change nothing. Other equip points swap in place and
    /// return. Cloth and main weapon save the rotation, hide the scene's model, swap, then reshow
    /// with the saved rotation.
    /// </summary>
    private void ChangeFakeObject(CItem nPopItem)
    {
        if (nPopItem.GetEquipAttrTab != null)
        {
            if (nPopItem.GetEquipAttrTab.Component != (int)EEquipPoint.Cloth && nPopItem.GetEquipAttrTab.Component != (int)EEquipPoint.MainWeapon)
            {
                //在这里要判定是衣服还是武器，如果是衣服和武器就要重新加载fakeobject
                m_FakeObject.ChangeModel((EEquipPoint)nPopItem.GetEquipAttrTab.Component);
                return;
            }

            //保存旋转0值
            m_Qua = m_FakeObject.FakeObjModel.transform.localRotation;

            // Hidden before ChangeModel so the scene's model is not shown during the swap;
            // ShowFakeObject shows it again afterwards.
            GameManager.gameManager.ActiveScene.HideFakeObj();
            if (nPopItem.GetEquipAttrTab.Component == (int)EEquipPoint.Cloth)
            {
                m_FakeObject.ChangeModel(EEquipPoint.Cloth);                
            }
            else if (nPopItem.GetEquipAttrTab.Component == (int)EEquipPoint.MainWeapon)
            {
                m_FakeObject.ChangeModel(EEquipPoint.MainWeapon);
            }
            ShowFakeObject();
        }        
    }

    /// <summary>
    /// Only hides the model texture; nothing in this class turns it back on.
    /// </summary>
    private void ChangeShander()
    {
        m_TexFakeObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// 摘除时特殊处理
    /// </summary>
    /// <param name="vItem"></param>
    public void UpdateUnEquiped(CItem vItem)
    {
        // Only the m_Shouhu slot is cleared, and only when its item's guid matches the removed
        // item; removals from other slots leave them as they are.
        if (m_Shouhu.Item != null && m_Shouhu.Item.ItemGuid == vItem.ItemGuid)
        {   
            m_Shouhu.ChangeItem(null);
            return;
        }
    }
}
