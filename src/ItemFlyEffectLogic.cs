/*
 * Runs one pooled item fly-in: it shows an item, replays a fade tween and plays a sound, then
 * hands itself back to its owning ItemFlyEffectUILogic when the tween finishes. While it is
 * visible with the bag effect enabled, it fires the item-equipment-change event with argument 1
 * every 0.9 seconds.
 */
using UnityEngine;
using Shark;
using Games.Item;

 public class ItemFlyEffectLogic: ComponentBase
 {
    public UIItemCtrl m_ItemCtrl;
    public TweenAlpha m_EffectAlpha;
    public ItemFlyEffectUILogic m_Logic;

    float m_fDurationTime = 0f;
    bool m_IsShowBagEffect;

    public override void Dispose()
    {
        m_ItemCtrl = null;
        m_EffectAlpha = null;
        m_Logic = null;
    }

    /// <summary>
    /// A null item leaves the slot unchanged and inactive.
    /// </summary>
    public void InitFlyEffect(CItem vItem, bool IsShowBagEffect = true)
    {
        if (vItem == null)
        {
            return;
        }

        m_IsShowBagEffect = IsShowBagEffect;
        m_fDurationTime = 0f;
        m_ItemCtrl.ChangeItem(vItem);
        rootObj.SetActive(true);
        m_EffectAlpha.ResetToBeginning();
        m_EffectAlpha.PlayForward();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22010);
    }

    public override void Update()
    {        
        if (rootObj.activeSelf && m_IsShowBagEffect)
        {
            m_fDurationTime += Time.deltaTime;
            // Fires every 0.9 seconds of active time, so a flight that stays visible longer fires
            // more than once.
            if (m_fDurationTime > 0.9f)
            {
                m_fDurationTime = 0f;
                CEventManager.Instance.FireEvent(EEventType.ET_ON_ITEM_EQUIPMENT_CHANGE, 1);
            }
        }
    }

    /// <summary>
    /// Registered by the pool as the fade tween's onFinished callback. It returns this slot for
    /// reuse.
    /// </summary>
    public void OnTweenEnd()
    {        
        if (m_Logic != null)
        {
            m_Logic.RecycleItemFly(this);
        }
    }
    
 }
