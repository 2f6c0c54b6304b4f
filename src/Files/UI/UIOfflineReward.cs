/*
 * Drives the offline-reward panel: on the OfflineReward event it fills labels and an item grid
 * from the player data pool's offline reward record, then animates two counters. Experience rises
 * in Update by one-percent steps, and the level rises by one every 0.2 s on a repeating timer
 * named "Updatetime". The shared flag m_bIsOnShowJingHuaCount keeps both counters running until
 * each reaches its target, and then the exact final values are written. A second view, shown in
 * place of the reward view, gives the per-minute experience rate picked from the offline reward
 * table and the remaining minutes. Event handlers are registered in Awake and on enable, and
 * removed on disable and in Dispose.
 */
using UnityEngine;
namespace Files.UI
{
    using Object = UnityEngine.Object;
    using System.Collections.Generic;
    using Games;
    using Games.Item;
	using Games.LogicObj;
    using ixlavo.hotfix;
    using Shark;
	using Get = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

    public class UIOfflineReward : ComponentBase
    {
        #region 声明
        /// <summary>
        /// These widgets are bound by list position from the AttributeList in InitInspector, so
        /// reordering that list changes which widget each field points at.
        /// </summary>
        private UIGrid m_RewardGrid;
        private GameObject m_RewardItem;
        private UIScrollView m_RewardList;
        private GameObject m_Info;
        private GameObject m_RewardInfo;
        private GameObject m_LevelUp;
        private UIItemCtrl m_ItemCtrl;

        private UILabel m_lblLeftOC;
        private UILabel m_OldlblLvl;
        private UILabel m_NewLvl;
        private UILabel m_lblExp;
        private UILabel m_RemainTime;
        private UILabel m_ExpAdd;
        private UILabel m_Hour;
        private UILabel m_Min;
        private UILabel MinExp;
        private UILabel m_ItemInfo;
        private UILabel m_DicInfo;

        private UISprite m_AddTimeBtn;

        /// <summary>
        /// Target and running value of the experience count-up; Update moves m_jingHuaCouter toward
        /// m_jingHuaSum while m_bIsOnShowJingHuaCount is set.
        /// </summary>
        private long m_jingHuaSum = 0;
        private bool m_bIsOnShowJingHuaCount = false;
        private long m_jingHuaCouter = 0;
        /// <summary>
        /// Set by RefreshPanel when the level changed, then read and cleared by OnClickCloseBtn so
        /// the level-up effect plays once.
        /// </summary>
        bool IsLevelUp = false;

        /// <summary>
        /// Despite the names, these hold levels: StartShowJingHuaCount sets the target to the new
        /// level and the counter to the old level, and Updatetime steps between them.
        /// </summary>
        private long m_MoneySum;
        private long m_MoneySumCouter;
        #endregion
        private void Start()
        {
        }

        #region 初始化
        /// <summary>
        /// Binds widgets and buttons by fixed index in the root's AttributeList: 8 game objects
        /// (0-7), 11 labels, 1 sprite and 6 buttons are read, so each list needs at least that many
        /// entries or indexing throws.
        /// </summary>
        private void InitInspector()
        {
            AttributeList mAttr = rootObj.GetComponent<AttributeList>();
            List<GameObject> gos = mAttr.m_lstGameObj;

            m_RewardGrid = gos[0].GetComponent<UIGrid>();
            m_RewardItem = gos[1];
            m_RewardList = gos[2].GetComponent<UIScrollView>();
            m_Info = gos[3];
            m_RewardInfo = gos[4];
            m_LevelUp = gos[5];
            // The template item gets a UIItemCtrl too, and its click list is cleared first so the
            // controller's handler is the one entry left.
            m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(gos[1]);
            m_ItemCtrl.SetQualityEffect(gos[6]);
            m_ItemCtrl.SetItemTitle(gos[7]);
            m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
            m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));

            List<UILabel> lbls = mAttr.m_lstLabel;
            m_lblLeftOC = lbls[0];
            m_OldlblLvl = lbls[1];
            m_NewLvl = lbls[2];
            m_lblExp = lbls[3];
            m_RemainTime = lbls[4];
            m_ExpAdd = lbls[5];
            m_Hour = lbls[6];
            m_Min = lbls[7];
            MinExp = lbls[8];
            m_ItemInfo = lbls[9];
            m_DicInfo = lbls[10];

            List<UISprite> sps = mAttr.m_lstSprite;
            m_AddTimeBtn = sps[0];

            List<UIButton> btns = mAttr.m_lstUIButton;
            btns[0].onClick.Add(new EventDelegate(OnClickCloseBtn));
            btns[1].onClick.Add(new EventDelegate(AddOCBtnOnClick));
            btns[2].onClick.Add(new EventDelegate(OpenRewardInfoOnClick));
            // Buttons 3 and 4 both open the settings UI.
            btns[3].onClick.Add(new EventDelegate(OnClickSetBtn));
            btns[4].onClick.Add(new EventDelegate(OnClickSetBtn));
            btns[5].onClick.Add(new EventDelegate(OnClickOpenInfo));
        }
        #endregion
        /// <summary>
        /// The string names the UI being enabled, and the handlers register only when it matches
        /// this panel's root object.
        /// </summary>
        public void HandleOnEnable(string str)
        {
            if (!IsEqualObjName(str))
            {
                return;
            }
            CEventManager.Instance.RegisterEvent(EEventType.OfflineReward, RefreshPanel);
            CEventManager.Instance.RegisterEvent(EEventType.UpdateTime, UpdateTime2);
        }

        public void HandleOnDisable(string str)
        {
            if (!IsEqualObjName(str))
            {
                return;
            }
            CEventManager.Instance.UnRegisterEvent(EEventType.OfflineReward, RefreshPanel);
            CEventManager.Instance.UnRegisterEvent(EEventType.UpdateTime, UpdateTime2);
        }

        /// <summary>
        /// Widgets must be bound before InitInfo writes labels, and HandleOnEnable is called with
        /// the panel's own name so its event handlers are registered without waiting for a
        /// UIOnEnable broadcast.
        /// </summary>
        public override void Awake()
        {
            InitInspector();
            InitInfo();
            HandleOnEnable(this.rootObj.name);
            Start();
            CEventManager.Instance.RegisterEvent<string>(EEventType.UIOnEnable, HandleOnEnable);
            CEventManager.Instance.RegisterEvent<string>(EEventType.UIOnDisable, HandleOnDisable);
        }

        /// <summary>
        /// Refills the reward view and shows it in place of the info view; OpenInfoBtnOnClick does
        /// the reverse swap.
        /// </summary>
        public void UpdatePanel()
        {
            InitOffInfo();
            m_RewardInfo.SetActive(true);
            m_Info.SetActive(false);
        }

        /// <summary>
        /// Handler for the OfflineReward event: it refreshes the reward view, then starts the
        /// experience and level count-ups from the stored record.
        /// </summary>
        public void RefreshPanel()
        {
            UpdatePanel();
            Get.SMDOfflineReward parameter =
                GameManager.Instance.PlayerDataPool.OffLineReward;
            if (parameter.NewLvl != parameter.OldLvl)
            { IsLevelUp = true; }
            // Exp is the experience target, and NewLvl and OldLvl are the level target and start,
            // e.g. OldLvl 50 and NewLvl 53 count 50, 51, 52, 53.
            StartShowJingHuaCount(parameter.Exp, parameter.NewLvl, parameter.OldLvl);
            StartCountDown();
        }

        //倒计时
        public void StartCountDown()
        {
            // Shows the starting level at once, before the first timer tick.
            UpdateCountDownTxt(m_MoneySumCouter);

            // The timer ticks every 0.2 s and is removed by the name "Updatetime" in Updatetime,
            // OpenInfoBtnOnClick and OnClickCloseBtn.
            CreateAndAddTimer(0.0f, 0.2f, -1, false, "Updatetime", delegate { Updatetime(); }, null, null, null);
        }

        /// <summary>
        /// Each tick raises the shown level by one; once the target is reached or the count-up flag
        /// is cleared, the timer removes itself.
        /// </summary>
        private void Updatetime()
        {
            if (m_MoneySumCouter < m_MoneySum && m_bIsOnShowJingHuaCount)
            {
                m_MoneySumCouter += 1;
                UpdateCountDownTxt(m_MoneySumCouter);
                return;
            }
            RemoveTimer("Updatetime");
        }

        /// <summary>
        /// The parameter holds a level, and the new-level label is written only when the stored
        /// record shows a level change, so with no level-up nothing is shown.
        /// </summary>
        public void UpdateCountDownTxt(long Lvl)
        {
            Get.SMDOfflineReward parameter =
                GameManager.Instance.PlayerDataPool.OffLineReward;
            if (parameter.NewLvl != parameter.OldLvl)
            {
                m_LevelUp.SetActive(true);
                m_NewLvl.text = 
                    Utils.GetLvlString((int)Lvl, true) 
                    + StrDictionary.GetClientDictionaryString("#{1669144}");
            }
        }

        /// <summary>
        /// Experience grows by 1% of the total per frame, at least 1, e.g. a total of 12,345 grows
        /// by 123 per frame and passes the total after 101 frames; the count may overshoot, so the
        /// exact total is written at the end.
        /// </summary>
        public  override void Update()
        {
            if (m_bIsOnShowJingHuaCount)
            {
                if (m_jingHuaCouter < m_jingHuaSum)
                {
                    m_jingHuaCouter += System.Math.Max(1L, (long)(m_jingHuaSum * 0.01f));
                    m_lblExp.text = Utils.GetExpString(m_jingHuaCouter);
                }

                // Finishes only after both counters reach their targets: it writes the exact final
                // values and clears the flag, which also lets Updatetime stop the timer.
                if (m_jingHuaCouter >= m_jingHuaSum && m_MoneySumCouter >= m_MoneySum)
                {

                    m_lblExp.text = Utils.GetExpString(m_jingHuaSum);
                    UpdateCountDownTxt(m_MoneySum);
                    m_bIsOnShowJingHuaCount = false;
                }
            }
        }

        /// <summary>
        /// Resets the count-up state; RefreshPanel passes the new and old levels as the second and
        /// third arguments.
        /// </summary>
        private void StartShowJingHuaCount(long nSum, long money, long OldLvl)
        {
            m_jingHuaSum = nSum;
            m_jingHuaCouter = 0;

            m_MoneySumCouter = OldLvl;
            m_MoneySum = money;
            m_bIsOnShowJingHuaCount = true;
        }

        /// <summary>
        /// Keeps the last table row, in enumeration order, whose RecMinDef and RecMinLv the player
        /// meets, and stops at the first row that needs more, so the pick depends on rows being
        /// ordered by rising requirements.
        /// </summary>
        public void InitInfo()
        {
            //recMinDef  //RecMinLv //Exp
            long AttrPower = GameManager.gameManager.PlayerDataPool.AttrData.CombatValue;
            int PMD = GameManager.gameManager.PlayerDataPool.AttrData.PMDefence;
            int Level = GameManager.gameManager.PlayerDataPool.AttrData.Level;

            Dictionary<int,Tab_OfflineReward>.Enumerator iter = DataInstance<Tab_OfflineReward>.Instance.GetData().GetEnumerator();
            Tab_OfflineReward offlineTab = null;

            while (iter.MoveNext())
            {
                if (iter.Current.Value.RecMinDef > PMD)
                {
                    break;
                }
                if (iter.Current.Value.RecMinLv > Level)
                {
                    break;
                }
                offlineTab = iter.Current.Value;
            }

            if (offlineTab != null)
            {
                // The ratio is the square root of combat value over the row's standard power,
                // clamped to 1.0-1.5, e.g. 20,000 against 10,000 gives about 1.41, while 40,000
                // gives 2.0, clamped to 1.5.
                float AttrRatio = Mathf.Sqrt((float)AttrPower / (float)offlineTab.StandardAttrpower);

                if (AttrRatio > 1.5)
                {
                    AttrRatio = 1.5f;
                }
                else if (AttrRatio < 1.0)
                {
                    AttrRatio = 1.0f;
                }
                // Experience per minute is StandardExp times the ratio times ExpRate, and the
                // bonus shown is (ExpRate - 1) * 100, e.g. an ExpRate of 1.2 shows +20%.
                MinExp.text = "[1851A6FF]" + Utils.GetExpString((long)(offlineTab.StandardExp * AttrRatio * GameManager.Instance.PlayerDataPool.ExpRate)) + "/分钟" + "[007C14]" + string.Format(" (+{0:N0}%)", (GameManager.Instance.PlayerDataPool.ExpRate - 1) * 100);
            }

            // Remaining minutes are shown as zero-padded hours and minutes, e.g. 125 gives 02 and
            // 05; hours of 100 or more are shown unpadded.
            int nLeftMin = GameManager.Instance.PlayerDataPool.OCMinutes;
            int hours = nLeftMin / 60;
            if (hours < 10)
            {
                m_Hour.text = "0" + hours.ToString();
            }
            else
            {
                m_Hour.text = hours.ToString();
            }
            int minutes = nLeftMin % 60;
            if (minutes < 10)
            {
                m_Min.text = "0" + minutes.ToString();
            }
            else
            {
                m_Min.text = minutes.ToString();
            }
            m_DicInfo.text = StrDictionary.GetClientDictionaryString("#{1600000}");
        }

        /// <summary>
        /// Refreshes the info view, stops the level count-up timer and swaps the two views.
        /// </summary>
        public void OpenInfoBtnOnClick()
        {
            InitInfo();
            RemoveTimer("Updatetime");
            m_Info.SetActive(true);
            m_RewardInfo.SetActive(false);
        }

        /// <summary>
        /// Fills the reward view from the stored record: offline and remaining time as hours and
        /// minutes, the old level (a dictionary string instead when offline minutes are zero), item
        /// totals and the grid.
        /// </summary>
        public void InitOffInfo()
        {
            Get.SMDOfflineReward parameter =
                GameManager.Instance.PlayerDataPool.OffLineReward;
            int nLeftMin = GameManager.Instance.PlayerDataPool.OCMinutes;
            m_lblLeftOC.text = (parameter.offMin / 60).ToString()
                + StrDictionary.GetClientDictionaryString("#{1663132}")
                + (parameter.offMin % 60).ToString()
                + StrDictionary.GetClientDictionaryString("#{1663131}");
            m_RemainTime.text = "(" + (nLeftMin / 60).ToString()
                + StrDictionary.GetClientDictionaryString("#{1663132}")
                + (nLeftMin % 60).ToString()
                + StrDictionary.GetClientDictionaryString("#{1663131}") + ")";

            //老等级
            string oldLvl = ixlavo.hotfix.Utils.GetLvlString( parameter.OldLvl,true)
                    + StrDictionary.GetClientDictionaryString("#{1669144}");
            if (parameter.offMin == 0)
            { oldLvl = StrDictionary.GetClientDictionaryString("#{1669283}");}

            //物品个数用Item.Count得不到
            int itemCount = 0;
            // This total includes entries that SortItem leaves out because their id has no row in
            // the common item table.
            for (int i = 0; i < parameter.RewardItem.Count; i++)
            {
                itemCount += parameter.RewardItem[i].RewardNum;
            }
            m_ItemInfo.text = itemCount.ToString()
                + StrDictionary.GetClientDictionaryString("#{1669284}")
                + " ("
                + StrDictionary.GetClientDictionaryString("#{1669285}")
                + parameter.SellEquipCount.ToString()
                + ", "
                + StrDictionary.GetClientDictionaryString("#{1669286}")
                + parameter.DevcourCount.ToString()
                + ")";
            //老等级
            m_OldlblLvl.text = oldLvl;

            // The grid is filled only while empty, so repeated refreshes add no duplicates and
            // keep the items from the first fill.
            if (m_RewardGrid.transform.childCount == 0)
            {
                SortItem();
            }

            m_RewardGrid.Reposition();
            m_RewardList.ResetPosition();
        }

        /// <summary>
        /// Builds CItem entries for rewards whose id exists in the common item table, sorts them
        /// with ItemSort and adds one copy of the template per item under the grid.
        /// </summary>
        public void SortItem()
        {
            //获得奖励数据，然后排序出来
            Get.SMDOfflineReward parameter =
                GameManager.Instance.PlayerDataPool.OffLineReward;

            List<CItem> list = new List<CItem>(); 

            for (int i = 0; i < parameter.RewardItem.Count; i++)
            {
                CItem temp = new CItem();

                //策划给的表是错的
                if (DataInstance<Tab_CommonItem>.Instance.GetDataById(parameter.RewardItem[i].RewardId)
                    != null)
                {
                    temp.ItemId = parameter.RewardItem[i].RewardId;
                    temp.ItemCount = parameter.RewardItem[i].RewardNum;
                    list.Add(temp);
                }
            }

            Games.Item.ItemTool.ItemSort(list);

            for (int i = 0; i < list.Count; i++)
            {
                GameObject ItemObj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardItem);
                UIItemCtrl UICtrl = CheckAndAddComp<UIItemCtrl>(ItemObj);
                // Each copy is wired like the template in InitInspector, using the same quality
                // effect and title objects at indices 6 and 7.
                AttributeList Attr = rootTransform.GetComponent<AttributeList>();
                List<GameObject> gos = Attr.m_lstGameObj;
                UICtrl.SetQualityEffect(gos[6]);
                UICtrl.SetItemTitle(gos[7]);
                UICtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                UICtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(UICtrl.BtnOnClick));

                // Get-path display is turned off on both the item data and its controller.
                list[i].ItemShowGetPath = false;
                UICtrl.ChangeItem(list[i]);
                UICtrl.m_ShowGetPath = false;
            }
        }

        /// <summary>
        /// Closing stops the level timer and, if RefreshPanel saw a level change, plays a level-up
        /// effect once; the effect id depends on whether the new level is above 370.
        /// </summary>
        public void OnClickCloseBtn()
        {
            GameManager.gameManager.SoundManager.
                PlaySoundEffect(22003);
            RemoveTimer("Updatetime");
            UIManager.CloseUI(UIInfo.OffLineReward);
            if (IsLevelUp)
            {
                Obj_Character player= Singleton<ObjManager>.GetInstance().MainPlayer;
                if (GameManager.Instance.PlayerDataPool.OffLineReward.NewLvl > 370)
                {
                    player.PlayEffect(347);
                }
                else
                {
                    player.PlayEffect(303);
                }
                IsLevelUp = false;
            }
        }

        public void OnClickOpenInfo()
        {
            OpenInfoBtnOnClick();
            GameManager.gameManager.SoundManager.
                PlaySoundEffect(22021);
        }

        public void AddOCBtnOnClick()
        {
            UIManager.ShowUI(UIInfo.SellByMoney);
        }
        /// <summary>
        /// Reopens the reward view with the final experience and level written at once, with no
        /// count-up.
        /// </summary>
        public void OpenRewardInfoOnClick()
        {
            GameManager.gameManager.SoundManager.
                PlaySoundEffect(22021);
            UpdatePanel();
            Get.SMDOfflineReward parameter =
                GameManager.Instance.PlayerDataPool.OffLineReward;
            if (parameter.NewLvl != parameter.OldLvl)
            {
                m_LevelUp.SetActive(true);
                m_NewLvl.text = Utils.GetLvlString(parameter.NewLvl, true)
                    + StrDictionary.GetClientDictionaryString("#{1669144}");
            }
            m_lblExp.text = Utils.GetExpString(parameter.Exp);
        }

        /// <summary>
        /// Opens settings, and its callback fires Setting_Changed.
        /// </summary>
        public void OnClickSetBtn()
        {
            UIManager.
                ShowUI(
                UIInfo.Setting,
                delegate(bool bSync, object[] vParams)
                {
                    CEventManager.Instance.FireEvent(EEventType.Setting_Changed);
                }
                );
        }

        /// <summary>
        /// Parameterless wrapper, so it can be registered for the UpdateTime event.
        /// </summary>
        private void UpdateTime2()
        {
            UpdateTime();
        }

        /// <summary>
        /// Uses the same zero padding as InitInfo, but refreshes only the remaining hours and
        /// minutes.
        /// </summary>
        private void UpdateTime(object o = null)
        {
            int nLeftMin = GameManager.Instance.PlayerDataPool.OCMinutes;

            int hours = nLeftMin / 60;
            if (hours < 10)
            {
                m_Hour.text = "0" + hours.ToString();
            }
            else
            {
                m_Hour.text = hours.ToString();
            }
            int minutes = nLeftMin % 60;
            if (minutes < 10)
            {
                m_Min.text = "0" + minutes.ToString();
            }
            else
            {
                m_Min.text = minutes.ToString();
            }
        }

        /// <summary>
        /// Removes the panel handlers and the enable and disable listeners that Awake registered.
        /// </summary>
        public override void Dispose()
        {
            HandleOnDisable(this.rootObj.name);
            CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIOnEnable, HandleOnEnable);
            CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIOnDisable, HandleOnDisable);
        }
    }
}
