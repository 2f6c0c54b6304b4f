/*
 * Runs an in-game photo mode: it sets up the capture UI, takes a screenshot, shows the result and
 * saves or shares it. Awake caches and forces the 3D camera mode, binds widgets and click handlers
 * from the attribute list by index, and resets the pre-capture UI. While composing, the user
 * toggles effect, pose and visibility-filter sub-panels and moves a slider that changes the camera
 * distance. TakePhotoBtnClick hides the HUD and asks TakePhotoConnector for a snapshot, which
 * comes back through SnapShotFinished; MSG_FreeCameraOpera events hide the pre-capture UI or play
 * the flash, whose end reveals the animated result panel. ClearTakePhotoState undoes the session
 * on close or destroy, restoring the camera distance, stopping effects and destroying the
 * generated list items.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.LogicObj;
using Games.GlobeDefine;
using Games;
using Shark;

/// <summary>
/// 写真功能ボードロジック
/// </summary>
public class FreeViewCameraLogic : ComponentBase
{
    /// <summary>
    /// Backing field for Instance. Awake first clears it in InitVariables and then sets it to this
    /// component; OnDestroy clears it again.
    /// </summary>
    private static FreeViewCameraLogic m_FreeView;    // 写真功能ボードクラス
    // 変数定義
    public GameObject m_prePhotoPanel;                  // 写真UI
    public GameObject m_phoneResultPanel;               // 写真UI
    public GameObject m_phoneResultPanelScale;          // 写真撮った結果表示
    public GameObject m_prfbEffectTableItem;            // 効果prefab
    public GameObject m_prfbActionTableItem;            // 動作prefab
    public UIScrollView m_effectScrollView;             // 効果ScrollView
    public UIGrid m_effectGrid;                         // 効果UIGrid
    public UIScrollView m_poseScrollView;               // 動作ScrollView
    public UIGrid m_poseGrid;                           // 動作UIGrid
    public GameObject m_effectPanel;                    // 効果パネル
    public GameObject m_posePanel;                      // 動作パネル
    public GameObject m_showFilterPanel;                // 表示フィルタパネル
    public UIToggle m_showSelfToggleBtn;                // 自身表示フィルタ
    public UIToggle m_showOtherPlayerToggleBtn;         // その他表示フィルタのトグル
    public UIToggle m_showNpcToggleBtn;                 // NPC表示のトグル
    public UIToggle m_showNameBoardBtn;                 // 名前表示のトグル
    public UIToggle m_showPetBtn;                       // ペット表示のトグル
    public UIToggle m_showShouHuBtn;                    // 守護獣表示のトグル
    public UISprite m_returnBtn;                        // 戻る
    public GameObject m_snapShotEffect;                 // 写真を撮った効果
    public GameObject m_myInfoPanel;                    // プレイヤーの名前、服装、サーバー
    public UILabel m_myLevelLabel;                      // プレイヤーの服装
    public UILabel m_myNameLabel;                       //プレイヤーの名前
    public UILabel m_myServerLabel;                     // プレイヤーのサーバー
    public UITexture m_snapShotTexture;                 // 写真結果UITexture
    public TweenAlpha m_snapShotTweenAlpha;             // 写真を撮った効果再生のTweenAlpha
    public TweenPosition m_photoTweenPosition;          // 写真結果のTweenPosition
    public TweenScale m_photoTweenScale;                // 写真結果のTweenScale
    public TweenRotation m_photoTweenRotation;          // 写真結果のTweenRotation
    public UISlider m_slider;                           // ズームイン／ズームアウト
    public GameObject m_sharePanel;                     // 共有パネル
    public GameObject m_shareBtn;                       // 共有ボタン
    public GameObject m_effectBtnSelected;              // 効果ボタン押した状態
    public GameObject m_showFilterBtnSelected;          // 表示フィルタボタン押した状態
    public UISprite m_backgroundSprite;                 // 撮った結果周りの白い背景
    public GameObject m_resultBottomContainer;          // 撮った結果下の部分
    public UISprite m_frameSprite;                      // 枠

    /// <summary>
    /// Normalized slider position (0 to 1) last applied to the camera. OnSliderValueChange passes
    /// on only the difference from this value, so it must be set whenever the slider is moved by
    /// code.
    /// </summary>
    private float m_lastSliderValue;                    // 直近スライダ値
    /// <summary>
    /// Camera distance read in PrePhotoInit. ClearTakePhotoState writes it back as the camera's
    /// desired distance when the session ends.
    /// </summary>
    private float m_savedCameraDistance;                // 退避するカメラ距離
    /// <summary>
    /// Lazy-fill flags for the two grids. The effect or pose list is built on the first open of its
    /// panel, and the flag is cleared when the grid's children are destroyed, so the next open
    /// rebuilds it.
    /// </summary>
    private bool m_bInitedEffectGrid;                   // 効果UIGridが初期化あるか     
    private bool m_bInitedPoseGrid;                     // 動作UIGridが初期化あるか
    /// <summary>
    /// Item whose effect is playing on the main player. Its effect is stopped before another is
    /// played and again on clear and destroy; the "none" entry has a null m_pe, so selecting it
    /// stops the old effect and plays nothing.
    /// </summary>
    private EffectTableItem m_currentEffectTableItem;
    /// <summary>
    /// PoseItems created by FillPoseScrollView. UpdatePose walks this list to refresh each item's
    /// cooldown display.
    /// </summary>
    private List<PoseItem> vItems;
    /// <summary>
    /// Encoded image from the latest snapshot, set in SnapShotFinished. Save and both share actions
    /// read it, and ClearTakePhotoState sets it to null.
    /// </summary>
    private byte[] m_snapShotPngBytes;
    private byte[] m_snapShotRawBytes;
    // 撮影中かどうか
    private bool m_isTakePhoto = false;
    // 撮った結果表示し後、全体の大きさは変わるだけで、シェアや戻る部分の大きさは変わらない
    private int m_orgTextHeight;                        // 写真内容の高さ
    /// <summary>
    /// Captured in Awake before 3D mode is forced on; OnDestroy writes it back only when the root
    /// object is inactive.
    /// </summary>
    private bool m_Cached3D;                            // 撮影ツールに入る前に、三人称カメラ動作のキャッシュ

	/// <summary>
	/// 変数初期化
	/// </summary>
	private void InitVariables()
    {
        // Clearing the static reference here means Instance is null while SetAttributes runs;
        // Awake assigns it only afterwards.
        m_FreeView = null;
        // A fresh pose list per Awake; FillPoseScrollView clears and refills it.
        vItems = new List<PoseItem>();
        m_Cached3D = false;

    }

    /// <summary>
    /// 撮影中かどうか
    /// </summary>
    public bool IsTakePhoto
    {
        get
        {
            return m_isTakePhoto;
        }
        set
        {
            m_isTakePhoto = value;
        }
    }

    /// <summary>
    /// 撮影前ＵＩに戻る
    /// </summary>
    private void ChangeToPrePhotoState()
    {
        // 撮影前ＵＩ表示
        m_prePhotoPanel.SetActive(true);

        // 撮影後ＵＩ非表示
        m_phoneResultPanel.SetActive(false);

        
    }
	
	/// <summary>
	/// 写真ボードクラス、ボードがある場合はそのボード、ない場合はヌルを返す
	/// Return Value ：写真ボードクラス
	/// Is It Static Function：True
	/// </summary>
	public static FreeViewCameraLogic Instance
    {
        // Both branches return m_FreeView, so this yields null whenever no photo window has
        // registered itself; HandleFreeCamearOpera tests for that before using it.
        get
        {
            if (m_FreeView != null)
            {
                return m_FreeView;
            }
            else
            {
                return null;
            }

        }
        set
        {
            m_FreeView = value;
        }
    }

    /// <summary>
    /// BtnOnClick 
    /// </summary>
    public void BtnOnClick()
    {
        // The session state is cleared before the window is closed, so effects are stopped, the
        // camera distance is restored and the generated grid items are destroyed while the widget
        // references are still valid.
        ClearTakePhotoState();
        UIManager.CloseUI((int)eUIID.PhotographTools);
        // 撮影で音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.SendPhotoEnd, 1f);
    }

    /// <summary>
    /// Awake 
    /// </summary>	
    public override void Awake()
    {
        // 変数初期化
        InitVariables();
        // 属性初期化
        SetAttributes();
        // Reads the current 3D camera mode into m_Cached3D before forcing it on, so OnDestroy can
        // restore the earlier value.
        m_Cached3D = CameraLogicHelper.Instance.Is3DMode;
        // The order in Awake matters: the static reference is set only after this, and
        // PrePhotoInit must run after that assignment because it reaches IsTakePhoto through
        // Instance.
        CameraLogicHelper.Instance.Is3DMode = true;

        // 写真ボートクライアの現在状態をマーク
        m_FreeView = this;

        // 撮影前ＵＩの初期化
        PrePhotoInit();

        // Registers the photo-path listener at once, passing this window's own root name so the
        // same name check as the tool open/close handlers applies.
        HandleOnEnable(rootObj.name);

        // These subscriptions live for the life of the component. Dispose removes the tool
        // open/close handlers; the MSG_FreeCameraOpera handler drives the hide-UI and flash steps
        // around a capture.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_TOOLS_OPEN, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_TOOLS_CLOSE, HandleOnDisable);
        CEventManager.Instance.RegisterEvent<int>(EEventType.MSG_FreeCameraOpera, HandleFreeCamearOpera);

    }

    /// <summary>
    /// 属性読み込み着
    /// </summary>
    private void SetAttributes()
    {
        // Widgets are taken from the attribute list by fixed position, 0 to 49. The prefab's list
        // order must match these indices exactly, or fields and click handlers bind to the wrong
        // objects.
        AttributeList attrList = GetAttrList();
        m_prePhotoPanel = attrList.m_lstGameObj[0];
        m_phoneResultPanel = attrList.m_lstGameObj[1];
        m_phoneResultPanelScale = attrList.m_lstGameObj[2];
        m_prfbEffectTableItem = attrList.m_lstGameObj[3];
        m_prfbActionTableItem = attrList.m_lstGameObj[4];
        m_effectScrollView = attrList.m_lstGameObj[5].GetComponent<UIScrollView>();
        m_effectGrid = attrList.m_lstGameObj[6].GetComponent<UIGrid>();
        m_poseScrollView = attrList.m_lstGameObj[7].GetComponent<UIScrollView>();
        m_poseGrid = attrList.m_lstGameObj[8].GetComponent<UIGrid>();
        m_effectPanel = attrList.m_lstGameObj[9];
        m_posePanel = attrList.m_lstGameObj[10];
        m_showFilterPanel = attrList.m_lstGameObj[11];
        m_showSelfToggleBtn = attrList.m_lstGameObj[12].GetComponent<UIToggle>();
        m_showOtherPlayerToggleBtn = attrList.m_lstGameObj[13].GetComponent<UIToggle>();
        m_showNpcToggleBtn = attrList.m_lstGameObj[14].GetComponent<UIToggle>();
        m_showNameBoardBtn = attrList.m_lstGameObj[15].GetComponent<UIToggle>();
        m_showPetBtn = attrList.m_lstGameObj[16].GetComponent<UIToggle>();
        m_showShouHuBtn = attrList.m_lstGameObj[17].GetComponent<UIToggle>();
        m_returnBtn = attrList.m_lstGameObj[18].GetComponent<UISprite>();
        m_snapShotEffect = attrList.m_lstGameObj[19];
        m_myInfoPanel = attrList.m_lstGameObj[20];
        m_myLevelLabel = attrList.m_lstGameObj[21].GetComponent<UILabel>();
        m_myNameLabel = attrList.m_lstGameObj[22].GetComponent<UILabel>();
        m_myServerLabel = attrList.m_lstGameObj[23].GetComponent<UILabel>();
        m_snapShotTexture = attrList.m_lstGameObj[24].GetComponent<UITexture>();
        m_snapShotTweenAlpha = attrList.m_lstGameObj[25].GetComponent<TweenAlpha>();
        m_photoTweenPosition = attrList.m_lstGameObj[26].GetComponent<TweenPosition>();
        m_photoTweenScale = attrList.m_lstGameObj[27].GetComponent<TweenScale>();
        m_photoTweenRotation = attrList.m_lstGameObj[28].GetComponent<TweenRotation>();
        m_slider = attrList.m_lstGameObj[29].GetComponent<UISlider>();
        m_sharePanel = attrList.m_lstGameObj[30];
        m_shareBtn = attrList.m_lstGameObj[31];
        m_effectBtnSelected = attrList.m_lstGameObj[32];
        m_showFilterBtnSelected = attrList.m_lstGameObj[33];
        m_backgroundSprite = attrList.m_lstGameObj[34].GetComponent<UISprite>();
        m_resultBottomContainer = attrList.m_lstGameObj[35];
        m_frameSprite = attrList.m_lstGameObj[36].GetComponent<UISprite>();
        // Entries 37 to 49 are buttons that are only wired up and not stored. Two entries both
        // lead to RePhotoBtnOnClick, and three mask entries all close the pop-up sub-panels.
        attrList.m_lstGameObj[37].GetComponent<UIButton>().onClick.Add(new EventDelegate(SpecialEffectBtnOnClick));
        attrList.m_lstGameObj[38].GetComponent<UIButton>().onClick.Add(new EventDelegate(ActionBtnOnClick));
        attrList.m_lstGameObj[39].GetComponent<UIButton>().onClick.Add(new EventDelegate(ShowFilterBtnOnClick));
        attrList.m_lstGameObj[40].GetComponent<UIButton>().onClick.Add(new EventDelegate(TakePhotoBtnClick));
        attrList.m_lstGameObj[41].GetComponent<UIButton>().onClick.Add(new EventDelegate(RePhotoBtnOnClick));
        attrList.m_lstGameObj[42].GetComponent<UIButton>().onClick.Add(new EventDelegate(RePhotoBtnOnClick));
        attrList.m_lstGameObj[43].GetComponent<UIButton>().onClick.Add(new EventDelegate(SavePhotoBtnOnClick));
        attrList.m_lstGameObj[44].GetComponent<UIButton>().onClick.Add(new EventDelegate(PopPanelMaskOnClick));
        attrList.m_lstGameObj[45].GetComponent<UIButton>().onClick.Add(new EventDelegate(PopPanelMaskOnClick));
        attrList.m_lstGameObj[46].GetComponent<UIButton>().onClick.Add(new EventDelegate(PopPanelMaskOnClick));
        attrList.m_lstGameObj[47].GetComponent<UIButton>().onClick.Add(new EventDelegate(MaskOnClick));
        attrList.m_lstGameObj[48].GetComponent<UIButton>().onClick.Add(new EventDelegate(ShareToWeiXinFriends));
        attrList.m_lstGameObj[49].GetComponent<UIButton>().onClick.Add(new EventDelegate(ShareToWeiXinMoments));
        // The return button closes the whole tool through BtnOnClick. HidePrePhotoUIForSnapShot
        // hides it during capture, and SnapShotEffectPlayFinished shows it again.
        m_returnBtn.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(BtnOnClick));
        m_shareBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(ShareBtnOnClick));
        // Slider changes become camera distance changes; see OnSliderValueChange.
        m_slider.onChange.Add(new EventDelegate(OnSliderValueChange));

        // Each visibility toggle maps to one ObjManager hide mask. Where NGUI raises onChange for
        // values set by code, the toggle resets in PrePhotoInit and ClearTakePhotoState also apply
        // the masks again through these handlers.
        m_showSelfToggleBtn.onChange.Add(new EventDelegate(OnShowSelfBtnValueChange));
        m_showOtherPlayerToggleBtn.onChange.Add(new EventDelegate(OnShowOtherPlayerBtnValueChange));
        m_showNpcToggleBtn.onChange.Add(new EventDelegate(OnShowNpcBtnValueChange));
        m_showNameBoardBtn.onChange.Add(new EventDelegate(OnShowNameBoardBtnValueChange));
        m_showPetBtn.onChange.Add(new EventDelegate(OnShowPetBtnValueChange));
        m_showShouHuBtn.onChange.Add(new EventDelegate(OnShowShouHuBtnValueChange));
    }

    /// <summary>
    /// A FIXED_CAMERA value plays the capture flash and then calls RecoverPrePhotoUI; any other
    /// value hides the pre-capture UI to get ready for the capture. Both paths go through Instance,
    /// so nothing happens once the window has cleared the static reference.
    /// </summary>
    public void HandleFreeCamearOpera(int operaType)
    {
        if (operaType == (int)FreeCameraType.FIXED_CAMERA)
        {
            //写真機の写真を撮る機能
            if (Instance != null)
            {
                Instance.PlaySnapShotEffect();
                Instance.RecoverPrePhotoUI();
            }
        }
        else
        {
            //撮影前UIを非表示、キャプチャ用意
            if (Instance != null)
            {
                Instance.HidePrePhotoUIForSnapShot();
            }
        }
    }

    /// <summary>
    /// 効果クレッリクイベント
    /// </summary>
    public void SpecialEffectBtnOnClick()
    {
        //音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);

        // The effect panel toggles. Opening it closes the pose and filter panels and moves the
        // selected-state marker from the filter button to the effect button.
        if (m_effectPanel.activeSelf)
        {
            m_effectPanel.SetActive(false);
            m_effectBtnSelected.SetActive(false);
        }
        else
        {
            m_posePanel.SetActive(false);
            m_showFilterPanel.SetActive(false);
            m_effectPanel.SetActive(true);
            m_effectBtnSelected.SetActive(true);
            m_showFilterBtnSelected.SetActive(false);
            // The list is built only on the first open after a reset, so repeated toggling does
            // not add duplicate items.
            if (!m_bInitedEffectGrid)
            {
                m_bInitedEffectGrid = true;
                FillEffectScrollView();
            }
        }
    }

    /// <summary>
    /// 効果ScrollViewを表示
    /// </summary>
    private void FillEffectScrollView()
    {

        // A null row is added first as the "no effect" entry, followed by one item per
        // Tab_PhotoEffect row in the dictionary's enumeration order.
        Dictionary<int, Tab_PhotoEffect>.Enumerator it = DataInstance<Tab_PhotoEffect>.Instance.GetData().GetEnumerator();
        AddEffectTableItem(null);

        while (it.MoveNext())
        {
            AddEffectTableItem(it.Current.Value);
        }

        // Asks the grid to lay out the new children and returns the scroll view to its start.
        m_effectGrid.repositionNow = true;
        m_effectScrollView.ResetPosition();
    }

    /// <summary>
    /// Creates one effect entry under the grid from the prefab, stores the table row (or null) on
    /// its EffectTableItem and routes clicks on its root object to EffectTableItemOnClick.
    /// </summary>
    private void AddEffectTableItem(Tab_PhotoEffect vPE)
    {
        // 効果Item
        GameObject tempObj = NGUITools.AddChild(m_effectGrid.gameObject, m_prfbEffectTableItem);
        UISprite tempSprite = tempObj.GetComponent<UISprite>();
        tempObj.SetActive(true);

        // 効果コードイベント登録
        EffectTableItem tempComp = CheckAndAddComp<EffectTableItem>(tempObj);
        tempComp.m_pe = vPE;

        // クレッリク効果　該当効果ターゲットへ応答が有３D人物设置
        UIEventListener.Get(tempComp.rootObj).onClick = (UIEventListener.VoidDelegate)EffectTableItemOnClick;

        // item名
        if(vPE != null)
        {
            // Real rows show their own Name; the null "none" entry gets a client dictionary string
            // in the else branch.
            UIManager.SetLabel(tempComp.m_nameLabel, vPE.Name);
        }
        else
        {
            UIManager.SetLabel(tempComp.m_nameLabel, StrDictionary.GetClientDictionaryString("#{1672006}"));
        }

        
    }

    /// <summary>
    /// 効果クレッリクイベント
    /// </summary>
    /// <param name="go"></param>
    public void EffectTableItemOnClick(GameObject go)
    {
        // Clicks with no object are ignored.
        if (go == null)
        {
            return;
        }
        // When the main player is not visible or is in a team vehicle that cannot move, a tip is
        // shown and the current selection stays as it was.
        if (!MainPlayer.IsVisibleChar() || MainPlayer.IsInTeamShipCanNotMove())
        {
            MessageTipManager.ShowTips(LogicDataDefine.LDDMsgBox.IS_NOT_ON_VISIBLE_CG_CAN_NOT_PLAY_EMOTICON);
            return;
        }

        // Reads the EffectTableItem from the clicked entry to get the row it represents.
        EffectTableItem tempComp = CheckAndAddComp<EffectTableItem>(go);

        // 以前の効果をリセット
        if (m_currentEffectTableItem != null && MainPlayer != null)
        {
            // Stops the previously selected effect first. For example, choosing A, then B, then
            // "none" plays A, then stops A and plays B, then stops B and plays nothing.
            if (m_currentEffectTableItem.m_pe != null)
            {
                MainPlayer.StopEffect(m_currentEffectTableItem.m_pe.EffectID);
            }
        }

        // 効果を再生、効果がないし、ボタンを押す
        if (MainPlayer != null)
        {
            if (tempComp.m_pe != null)
            {
                MainPlayer.PlayEffect(tempComp.m_pe.EffectID);
            }
        }

        // The clicked item is recorded even when its row is null, so that clear and destroy know
        // which effect, if any, to stop.
        m_currentEffectTableItem = tempComp;
    }

    /// <summary>
    /// 効果内部効果を破棄
    /// </summary>
    private void DestroyEffectGridItem()
    {
        // Resetting the flag together with destroying the children makes the next panel open
        // rebuild the list from the table.
        m_bInitedEffectGrid = false;
        NGUITools.DestroyChildren(m_effectGrid.transform);

    }

    /// <summary>
    /// 動作ScrollView用
    /// </summary>
    private void FillPoseScrollView()
    {
        // Rebuilds the pose list: vItems is emptied, then one PoseItem is created and initialized
        // with this window and a row for each Tab_PoseBase entry.
        Dictionary<int, Tab_PoseBase>.Enumerator it = DataInstance<Tab_PoseBase>.Instance.GetData().GetEnumerator();
        vItems.Clear();
        while (it.MoveNext())
        {
            GameObject tempItem = NGUITools.AddChild(m_poseGrid.gameObject, m_prfbActionTableItem);
            tempItem.SetActive(true);
            PoseItem tempTable = CheckAndAddComp<PoseItem>(tempItem);
            tempTable.Init(this, it.Current.Value);
            vItems.Add(tempTable);
        }

        // Same layout and scroll reset as the effect grid.
        m_poseGrid.repositionNow = true;
        m_poseScrollView.ResetPosition();
    }

    /// <summary>
    /// PoseItemGridの内部効果を破棄
    /// </summary>
    private void DestroyPoseGridItem()
    {
        // Resetting the flag together with destroying the children makes the next open of the pose
        // panel rebuild the list.
        m_bInitedPoseGrid = false;
        NGUITools.DestroyChildren(m_poseGrid.transform);
    }

    /// <summary>
    /// 動作ボタンクレッリクイベント
    /// </summary>
    public void ActionBtnOnClick()
    {
        // Opening the pose panel closes the filter and effect panels. Unlike the other two buttons
        // it plays no sound and has no selected-state marker.
        if (m_posePanel.activeSelf)
        {
            m_posePanel.SetActive(false);
        }
        else
        {
            m_posePanel.SetActive(true);
            m_showFilterPanel.SetActive(false);
            m_effectPanel.SetActive(false);
            // Lazy first-time fill, as for the effect grid.
            if (!m_bInitedPoseGrid)
            {
                m_bInitedPoseGrid = true;
                FillPoseScrollView();
            }
        }
    }

    /// <summary>
    /// 表示フィルタボタン
    /// </summary>
    public void ShowFilterBtnOnClick()
    {
        // 音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);

        // The filter panel toggles the same way as the effect panel, with its own selected-state
        // marker.
        if (m_showFilterPanel.activeSelf)
        {
            m_showFilterPanel.SetActive(false);
            m_showFilterBtnSelected.SetActive(false);
        }
        else
        {
            m_posePanel.SetActive(false);
            m_showFilterPanel.SetActive(true);
            m_effectPanel.SetActive(false);
            m_effectBtnSelected.SetActive(false);
            m_showFilterBtnSelected.SetActive(true);
        }
    }

    /// <summary>
    /// item　クレッリクイベント
    /// </summary>
    /// <param name="go">クレッリクボタン</param>
    public void PoseItemOnClick(GameObject go)
    {

        // Passes the click to the pose item's own handler and then closes the pose panel whether
        // or not an item was found.
        PoseItem tempItem = CheckAndAddComp<PoseItem>(go);
        if (tempItem != null)
        {
            tempItem.OnItemClick();
        }

        // The pose panel closes after every item click.
        m_posePanel.SetActive(false);
    }

    /// <summary>
    /// 写真を保存終える
    /// </summary>
    /// <param name="rawBytes">ピクセル</param>
    /// <param name="pngBytes">pngについて</param>
    /// <param name="vTexture">写真結果UIのテクスチャ</param>
    private void SnapShotFinished(byte[] rawBytes, byte[] pngBytes, Texture2D vTexture)
    {
        // Disabling and re-enabling the widget after swapping mainTexture makes it go through its
        // enable path again with the new texture.
        m_snapShotTexture.mainTexture = vTexture;
        m_snapShotTexture.enabled = false;
        m_snapShotTexture.enabled = true;

        // 写真結果の大きさを計算
        m_snapShotTexture.height = (int)(Screen.height * 1.00f / Screen.width * m_snapShotTexture.width);

        // その他部分の大きさを変更
        m_backgroundSprite.height = m_snapShotTexture.height + 89;
        // The texture height follows the screen's aspect ratio at a fixed width. For example,
        // width 800 on a 1920x1080 screen gives 1080/1920*800 = 450; the background becomes 539
        // and the frame 455.
        m_frameSprite.height = m_snapShotTexture.height + 5;

        // 撮った結果下の部分とトップUIの位置を調整
        m_resultBottomContainer.transform.localPosition = new Vector3(0, (m_orgTextHeight - m_snapShotTexture.height));
        // Both offsets are measured from the height captured in PrePhotoInit. With an original
        // height of 400 and a new height of 450, the bottom container moves to y = -50 and the
        // panel to y = 25; integer division drops the half for odd differences, so 51 gives 25.
        m_phoneResultPanel.transform.localPosition = new Vector3(0, ((m_snapShotTexture.height - m_orgTextHeight) / 2));

        // 後ほど保存する用の写真バイトをキャリー
        m_snapShotPngBytes = pngBytes;
        // The raw pixels are kept alongside the encoded bytes. The HUD hidden in TakePhotoBtnClick
        // is shown again once the capture callback arrives.
        m_snapShotRawBytes = rawBytes;

        // 写真を撮って、InGameのUI表示が崩れるのを回避するためにHUDバーを表示
        CEventManager.Instance.FireEvent<bool>(EEventType.MSG_SetHUDVisible, true);

    }

    /// <summary>
    /// 撮影前ＵＩ非表示、キャプチャ用意
    /// </summary>
    public void HidePrePhotoUIForSnapShot()
    {

        // 戻る非表示
        m_returnBtn.gameObject.SetActive(false);

        // 撮影前ＵＩ非表示
        m_prePhotoPanel.SetActive(false);

        // 名前、服装、サーバーを表示
        m_myInfoPanel.SetActive(true);
    }

    /// <summary>
    /// 写真を撮った効果再生
    /// </summary>
    public void PlaySnapShotEffect()
    {

        // 写真を撮った効果再生開始
        m_snapShotEffect.SetActive(true);
        // The flash sprite is made fully opaque and its fade tween is restarted from the
        // beginning, so every capture plays the whole fade.
        UISprite snapShotEffectSprite = m_snapShotEffect.GetComponent<UISprite>();
        snapShotEffectSprite.alpha = 1;
        m_snapShotTweenAlpha.ResetToBeginning();
        m_snapShotTweenAlpha.PlayForward();

        // The finish callback is set after every replay, so the end of the fade leads into
        // SnapShotEffectPlayFinished, which reveals the result.
        m_snapShotTweenAlpha.SetOnFinished(SnapShotEffectPlayFinished);
    }

    /// <summary>
    /// 写真を撮った効果再生終了応答
    /// </summary>
    private void SnapShotEffectPlayFinished()
    {

        // 写真の背景を表示
        if (CameraEffectManager.instance != null)
        {
            // A box blur is turned on behind the result; RePhotoBtnOnClick and ClearTakePhotoState
            // turn it off again.
            CameraEffectManager.instance.ShowBoxBlur();
        }

        // 写真を撮った効果非表示
        m_snapShotEffect.SetActive(false);

        // 戻る表示
        m_returnBtn.gameObject.SetActive(true);
        // 名前、服装、サーバーを非表示
        m_myInfoPanel.SetActive(false);
        // 撮影後ＵＩ表示開始
        m_phoneResultPanel.SetActive(true);

        // 渠道が微信の場合、共有ボタンを隠す
        if (ChanConnector.GetChannelId() == "1000")
        {
            // Share button visibility depends on the channel: hidden for channel id "1000", shown
            // for an IsYSDKChannel channel only when the package name equals one specific value,
            // and hidden everywhere else.
            m_shareBtn.SetActive(false);
        }
        // 渠道がQQの場合、共有ボタンを表す
        else if (ChanConnector.IsYSDKChannel())
        {
            if (ChanConnector.GetPackageName() == "com.tencent.tmgp.obtelix.ixlavo")
                m_shareBtn.SetActive(true);
            else
                m_shareBtn.SetActive(false);
        }
        // その以外の渠道、共有ボタンを隠す
        else
        {
            m_shareBtn.SetActive(false);
        }

        // 位置、サイズ、回転をリセット
        Transform resultTransform = m_phoneResultPanelScale.transform;
        // The result container is put back at its rest position, scale and rotation before the
        // three tweens are rewound, so each new result animates from the same starting pose.
        resultTransform.localPosition = Vector3.zero;
        resultTransform.localScale = Vector3.one;
        resultTransform.localRotation = Quaternion.identity;

        // 写真撮った結果を演力再生開始
        m_photoTweenRotation.ResetToBeginning();
        m_photoTweenPosition.ResetToBeginning();
        m_photoTweenScale.ResetToBeginning();
        // The container is activated after the tweens are rewound and before they play, so it does
        // not first appear in a leftover state.
        m_phoneResultPanelScale.SetActive(true);

        m_photoTweenScale.PlayForward();
        m_photoTweenPosition.PlayForward();
        m_photoTweenRotation.PlayForward();
    }

    /// <summary>
    /// 撮影前ＵＩ回復、キャプチャ用意
    /// </summary>
    public void RecoverPrePhotoUI()
    {
    }

    /// <summary>
    /// 写真を撮ったボタンクレッリクイベント
    /// </summary>
    public void TakePhotoBtnClick()
    {
        // 音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);

        // All pop-up and share panels are closed so they are hidden when the capture is requested.
        // The HUD is turned off next, and SnapShot reports back through SnapShotFinished, which
        // turns it on again.
        m_sharePanel.SetActive(false);
        m_posePanel.SetActive(false);
        m_showFilterPanel.SetActive(false);
        m_effectPanel.SetActive(false);

        // 写真のキャプチャを開始の時間、HUDバーを非表示
        CEventManager.Instance.FireEvent<bool>(EEventType.MSG_SetHUDVisible, false);
        // 写真を撮ろう
        TakePhotoConnector.Instance.SnapShot((TakePhotoEventListener.TakePhotoFinishDelegate)SnapShotFinished);
    }
    
    /// <summary>
    /// 自身表示フィルタのクレッリクイベント
    /// </summary>
    public void OnShowSelfBtnValueChange()
    {
        // Inside a team vehicle that cannot move, showing oneself is refused: the toggle is forced
        // back off, a tip is shown and the hide mask is left as it was.
        if (MainPlayer.IsInTeamShipCanNotMove())
        {
            if (m_showSelfToggleBtn.value == true)
            {
                m_showSelfToggleBtn.value = false;
            }

            MessageTipManager.ShowTips(LogicDataDefine.LDDMsgBox.IS_IN_A_TEAM_VEHICLE_CAN_NOT_SHOW_SELF);
            return;
        }

        // The mask flag is the inverse of the toggle: a checked "show" toggle clears
        // HIDE_SELF_VISIABLE.
        Singleton<ObjManager>.Instance.SetHideMask(GameDefine_Globe.HideMask.HIDE_SELF_VISIABLE, !m_showSelfToggleBtn.value);
    }

    /// <summary>
    /// スライダ値反応
    /// </summary>
    public void OnSliderValueChange()
    {
        // Nothing happens without a camera, and a value equal to the last applied one is ignored.
        // This also absorbs the onChange raised when PrePhotoInit sets the slider.
        if (CameraLogic.Instance == null)
        {
            return;
        }

        if (m_lastSliderValue == m_slider.value)
        {
            return;
        }
        // The slider change is scaled to the camera's distance range. For example, if MIN_DISTANCE
        // were 2 and MAX_DISTANCE 10, moving from 0.25 to 0.5 passes 0.25*8 = 2 to
        // updateDistanceByPinch.
        float delta = (m_slider.value - m_lastSliderValue) * (CameraLogicHelper.Instance.MAX_DISTANCE - CameraLogicHelper.Instance.MIN_DISTANCE);
        // The last value is stored before the camera is updated, so the next change is measured
        // from here.
        m_lastSliderValue = m_slider.value;
        CameraLogicHelper.Instance.updateDistanceByPinch(delta);
    }

    /// <summary>
    ///　フィルタ～／～OFF他の他人
    /// </summary>
    public void OnShowOtherPlayerBtnValueChange()
    {
        // Checked shows other characters; the mask flag is the inverse.
        Singleton<ObjManager>.Instance.SetHideMask(GameDefine_Globe.HideMask.HIDE_OTHER_CHARATOR, !m_showOtherPlayerToggleBtn.value);
    }

    /// <summary>
    ///　フィルタ～／～OFF他のNPC
    /// </summary>
    public void OnShowNpcBtnValueChange()
    {
        // Checked shows NPCs; the mask flag is the inverse.
        Singleton<ObjManager>.Instance.SetHideMask(GameDefine_Globe.HideMask.HIDE_NPC, !m_showNpcToggleBtn.value);
    }

    /// <summary>
    ///　フィルタ～／～OFF名前板
    /// </summary>
    public void OnShowNameBoardBtnValueChange()
    {
        // Checked shows name boards; the mask flag is the inverse.
        Singleton<ObjManager>.Instance.SetHideMask(GameDefine_Globe.HideMask.HIDE_NAME_BOARD, !m_showNameBoardBtn.value);
    }

    /// <summary>
    /// フィルタ～／～OFFペット
    /// </summary>
    public void OnShowPetBtnValueChange()
    {
        // When the player's model node is inactive, a tip about the pet not being visible is
        // shown, but the mask is still applied below.
        if (MainPlayer != null && !MainPlayer.ModelNode.activeSelf)
        {
            MessageTipManager.ShowTips(LogicDataDefine.LDDMsgBox.CAN_NOT_SEE_PET_IF_NOT_VISIABLE);
        }
        Singleton<ObjManager>.Instance.SetHideMask(GameDefine_Globe.HideMask.HIDE_PET, !m_showPetBtn.value);
    }
    /// <summary>
    /// フィルタ～／～OFF守護獣
    /// </summary>
    public void OnShowShouHuBtnValueChange()
    {
        // Checked shows the guardian; the mask flag is the inverse.
        Singleton<ObjManager>.Instance.SetHideMask(GameDefine_Globe.HideMask.HIDE_SHOUHU, !m_showShouHuBtn.value);
    }


    /// <summary>
    /// pose情報を更新
    /// </summary>
    public void UpdatePose()
    {
        // Called on LOGIC_BEFORE_REFRESH_HEROPOINTLIST, which PrePhotoInit subscribes and
        // ClearTakePhotoState unsubscribes; it refreshes the cooldown of each pose item.
        for (int i = 0; i < vItems.Count; ++i)
        {
            vItems[i].UpdateCD();
        }
    }

    /// <summary>
    /// 写真ウィンドウが表示中かどうか
    /// </summary>
    /// <returns></returns>
    public bool IsPopUpPanelOnShow()
    {
        // Counts only the effect, pose and filter panels; the share panel is not included.
        return m_effectPanel.activeSelf || m_posePanel.activeSelf || m_showFilterPanel.activeSelf;
    }

    /// <summary>
    /// 写真ウィンドウを閉める
    /// </summary>
    public void ClosePopUpPanel()
    {
        // Closes all three sub-panels and both selected-state markers, and plays the sound even if
        // they were already closed.
        m_effectPanel.SetActive(false);
        m_posePanel.SetActive(false);
        m_showFilterPanel.SetActive(false);
        m_effectBtnSelected.SetActive(false);
        m_showFilterBtnSelected.SetActive(false);
        // 音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);
    }

    /// <summary>
    /// 写真撮り直すボタンクレッリク
    /// </summary>
    public void RePhotoBtnOnClick()
    {
        // 音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);
        // Retaking a photo closes the share panel, removes the blur and goes back to the
        // pre-capture layout. The stored image bytes stay until they are overwritten or cleared.
        if (m_sharePanel.activeSelf)
        {
            m_sharePanel.SetActive(false);
        }
        if (CameraEffectManager.instance != null)
        {
            CameraEffectManager.instance.HideBoxBlur();
        }

        ChangeToPrePhotoState();
    }

    // 写真を保存ボタンクレッリク
    public void SavePhotoBtnOnClick()
    {
        // The notify flag is lowered before saving, so a plain save runs with IsShouldNotify
        // false.
        if (m_sharePanel.activeSelf)
        {
            m_sharePanel.SetActive(false);
        }
        TakePhotoConnector.IsShouldNotify = false;
        TakePhotoConnector.Instance.SaveToAlbum(m_snapShotPngBytes);
    }

    /// <summary>
    /// 共有ボタンクレッリクイベント
    /// </summary>
    public void ShareBtnOnClick()
    {
		//	微信プラットフォームの場合
		if (ChanConnector.GetChannelId() == "1000")
		{
			// For channel id "1000" the notify flag is raised only for the duration of the
			// SaveToAlbum call; other channels toggle the share panel instead.
			TakePhotoConnector.IsShouldNotify = true;
			TakePhotoConnector.Instance.SaveToAlbum(m_snapShotPngBytes);
			TakePhotoConnector.IsShouldNotify = false;
		}
		else
		{
			// 音を鳴らす
			GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);
			
			// Each press flips the share panel's visibility.
			if (m_sharePanel.activeSelf)
			{
				m_sharePanel.SetActive(false);
			}
			else
			{
				m_sharePanel.SetActive(true);
			}
		}
        
    }

    /// <summary>
    /// 微信共有ボタンクレッリクイベント(友達)　
    /// </summary>
    public void ShareToWeiXinFriends()
    {
        // 音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);

        // Without a captured image the click only plays the sound.
        if (m_snapShotPngBytes == null)
        {
            return;
        }

        // Differs from ShareToWeiXinMoments only in the first argument, 0 here and 1 there, and
        // closes the share panel after sending.
        WeiXinShareConnector.sendImageContentToWeiXin(0, m_snapShotPngBytes);
        m_sharePanel.SetActive(false);
    }

    /// <summary>
    /// 微信のモーメントを共有ボタンクレッリクイベント(モーメント)
    /// </summary>
    public void ShareToWeiXinMoments()
    {
        // 音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);

        // Without a captured image the click only plays the sound.
        if (m_snapShotPngBytes == null)
        {
            return;
        }

        // Differs from ShareToWeiXinFriends only in the first argument, 1 here and 0 there.
        WeiXinShareConnector.sendImageContentToWeiXin(1, m_snapShotPngBytes);
        m_sharePanel.SetActive(false);
    }

    /// <summary>
    /// 写真ウィンドウをクレッリクイベント
    /// </summary>
    public void PopPanelMaskOnClick()
    {
        // Shared by the three mask buttons bound in SetAttributes.
        ClosePopUpPanel();
    }

    /// <summary>
    /// 共有パネルのマスクをクレッリクイベント
    /// </summary>
    public void MaskOnClick()
    {
        // 音を鳴らす
        GameManager.gameManager.SoundManager.PlaySoundEffect(SkillSpecialEvent.OpenPhotoSubUI, 1f);
        // The share panel's mask only ever closes the panel.
        if (m_sharePanel.activeSelf)
        {
            m_sharePanel.SetActive(false);
        }
    }

    // 撮影準備中ＵＩ初期化
    private void PrePhotoInit()
    {
        // 写真撮影中
        Instance.IsTakePhoto = true;

        // 撮った結果を非表示
        m_phoneResultPanel.SetActive(false);
        // 撮り写真後スケールが非表示
        m_phoneResultPanelScale.SetActive(false);
        // 撮影前ＵＩ表示
        m_prePhotoPanel.SetActive(true);
        // 効果パネルは非表示する
        m_effectPanel.SetActive(false);
        // 動作パネルは非表示する
        m_posePanel.SetActive(false);
        // 名前、服装、サーバーを非表示
        m_myInfoPanel.SetActive(false);
        // 効果ボタン押した状態は非表示する
        m_effectBtnSelected.SetActive(false);
        // 表示フィルタボタン押した状態は非表示する
        m_showFilterBtnSelected.SetActive(false);
        // 写真をキャプチャーする効果非表示
        m_snapShotEffect.SetActive(false);
        // 表示フィルタパネル非表示
        m_showFilterPanel.SetActive(false);
        // The self toggle starts off in a team vehicle that cannot move, matching the refusal in
        // OnShowSelfBtnValueChange; all other toggles start checked.
        if (MainPlayer.IsInTeamShipCanNotMove())
        {
            m_showSelfToggleBtn.value = false;
        }
        else
        {
            m_showSelfToggleBtn.value = true;
        }
        m_showOtherPlayerToggleBtn.value = true;
        m_showNpcToggleBtn.value = true;
        m_showNameBoardBtn.value = true;
        m_showPetBtn.value = true;
        m_showShouHuBtn.value = true;

        // No effect is selected at the start of a session.
        m_currentEffectTableItem = null;

        // The texture's layout height is captured before any capture resizes it; SnapShotFinished
        // places the result parts relative to this value.
        m_orgTextHeight = m_snapShotTexture.height;

        // プレイヤー情報を書く
        m_myNameLabel.text = MainPlayer.BaseAttr.RoleName;
        // The level text is the formatted level followed by a client dictionary string.
        m_myLevelLabel.text = ixlavo.hotfix.Utils.GetLvlString(GameManager.gameManager.PlayerDataPool.AttrData.Level, true) + StrDictionary.GetClientDictionaryString("#{1669144}");
        m_myServerLabel.text = GameManager.gameManager.LoginInfo.AccData.m_strServerName;

        // 開始時のカメラ距離を保存し、スライダ値を初期化する
        if (CameraLogic.Instance != null)
        {
            // The starting distance is saved so it can be restored when the session ends.
            m_savedCameraDistance = CameraLogic.Instance.m_fDistance;

            //スライダ計算
            float v = (CameraLogic.Instance.m_fDistance - CameraLogicHelper.Instance.MIN_DISTANCE) / (CameraLogicHelper.Instance.MAX_DISTANCE - CameraLogicHelper.Instance.MIN_DISTANCE);
            // The distance is mapped into the slider's 0 to 1 range and clamped. With MIN_DISTANCE
            // 2 and MAX_DISTANCE 10, a distance of 4 gives 0.25, and 12 gives 1.25, which is
            // clamped to 1.
            if (v < 0)
            {
                v = 0;
            }
            if (v > 1)
            {
                v = 1;
            }
            // m_lastSliderValue is set before the slider value, so any onChange raised by that
            // assignment hits the equality check and does not move the camera.
            m_lastSliderValue = v;

            // 撮影値を初期化
            m_slider.value = v;
        }
		

        // pose画像CDイベントの登録
        CEventManager.Instance.RegisterEvent(EEventType.LOGIC_BEFORE_REFRESH_HEROPOINTLIST, UpdatePose);
    }
	
	/// <summary>
	/// MainPlayer
	/// </summary>
	public	Obj_MainPlayer MainPlayer
	{
		// Looked up from ObjManager on every access rather than cached, so it always reflects the
		// current main player; several callers here test it for null.
		get { return Singleton<ObjManager>.Instance.MainPlayer; }
	}

	/// <summary>
	/// ステータス撮り写真の結果をクリア
	/// </summary>
	private void ClearTakePhotoState()
    {
        // 撮った結果表示中の場合、背景非表示
        if (m_phoneResultPanel.activeSelf &&
           CameraEffectManager.instance != null)
        {
            // The blur is removed only when the result panel was showing, since only the result
            // view turns it on.
            CameraEffectManager.instance.HideBoxBlur();
        }

        // 撮り写真の結果非表示
        m_phoneResultPanel.SetActive(false);

        // 撮影前ＵＩ非表示
        m_prePhotoPanel.SetActive(false);

        // 写真撮影中のフラグをfalseに
        IsTakePhoto = false;

        //効果UIGrid.初期化情報をクリア
        m_bInitedEffectGrid = false;

        //動作UIGrid.初期化情報をクリア
        m_bInitedPoseGrid = false;

        // 効果パネルは非表示する
        m_effectPanel.SetActive(false);

        // 動作パネルは非表示する
        m_posePanel.SetActive(false);

        // 名前、服装、サーバーを非表示
        m_myInfoPanel.SetActive(false);

        // 写真の効果を撮る再生中のUIの再生を中断
        m_snapShotEffect.SetActive(false);

        // 効果ボタン押した状態は非表示する
        m_effectBtnSelected.SetActive(false);

        // 表示フィルタボタン押した状態は非表示する
        m_showFilterBtnSelected.SetActive(false);

        // 表示フィルターパネルは非表示する
        m_showFilterPanel.SetActive(false);

        // The visibility toggles are reset to the same starting values as in PrePhotoInit.
        if (MainPlayer.IsInTeamShipCanNotMove())
        {
            m_showSelfToggleBtn.value = false;
        }
        else
        {
            m_showSelfToggleBtn.value = true;
        }
        m_showOtherPlayerToggleBtn.value = true;
        m_showNpcToggleBtn.value = true;
        m_showNameBoardBtn.value = true;
        m_showPetBtn.value = true;
        m_showShouHuBtn.value = true;

        // 動作リストを破棄する
        DestroyPoseGridItem();

        // 効果リストを破棄する
        DestroyEffectGridItem();

        // Clearing the encoded bytes makes both share buttons do nothing until a new capture
        // arrives.
        m_snapShotPngBytes = null;

        // 効果をリセット
        if (m_currentEffectTableItem != null && MainPlayer != null)
        {
            if (m_currentEffectTableItem.m_pe != null)
            {
                // Stops the effect of the last selected item, if it has one.
                MainPlayer.StopEffect(m_currentEffectTableItem.m_pe.EffectID);
            }
        }

        // カメラ距離をリストア
        if (CameraLogic.Instance != null)
        {
            // The saved distance is written to the desired distance rather than the m_fDistance
            // that was read at the start.
            CameraLogic.Instance.m_fDesiredDistance = m_savedCameraDistance;
        }

        // pose画像CDイベント登録解除
        CEventManager.Instance.UnRegisterEvent(EEventType.LOGIC_BEFORE_REFRESH_HEROPOINTLIST, UpdatePose);

    }

    /// <summary>
    /// 破棄時の処理
    /// </summary>
    private void OnDestroy()
    {
        // 写真ボートクライアの現在状態を破棄し制御
        m_FreeView = null;

        // HUDバーを表示してリストア
        CEventManager.Instance.FireEvent<bool>(EEventType.MSG_SetHUDVisible, true);
        // The selected effect is stopped before the shared clean-up runs.
        if (m_currentEffectTableItem != null)
        {
            if (m_currentEffectTableItem.m_pe != null)
            {
                MainPlayer.StopEffect(m_currentEffectTableItem.m_pe.EffectID);
            }
        }

        // The earlier 3D camera mode is restored only when the window's root object is inactive.
        if (!this.rootObj.activeSelf)
        {
            CameraLogicHelper.Instance.Is3DMode = m_Cached3D;
        }
        // The full session reset also runs on destroy, after the HUD has been shown again.
        ClearTakePhotoState();
    }

    /// <summary>
    /// 画像を保存後内部効果ハンドル、代理UIとの確認画像パス
    /// </summary>
    /// <param name="path">画像パス</param>
    private void SaveResult(string path)
    {

        // Acts only for channel id "1000", passing the saved image path and the player's role name
        // to ChanConnector.ShareImage.
        if (ChanConnector.GetChannelId() == "1000")
        {
            ChanConnector.ShareImage(path, MainPlayer.BaseAttr.RoleName);
        }

    }

    /// <summary>
    /// Reacts only to tool-open events that carry this window's name, and then subscribes
    /// SaveResult to the photo-path response.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // 画像を保存後内部効果ハンドル、代理UIとの確認画像パス
        CEventManager.Instance.RegisterEvent<string>(EEventType.MSG_RESPONSE_PHOTO_PATH, SaveResult);
    }

    /// <summary>
    /// The counterpart of HandleOnEnable: it removes the photo-path listener for tool-close events
    /// that carry this window's name.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // 画像を保存後内部効果ハンドル、代理UIとの確認画像パス
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.MSG_RESPONSE_PHOTO_PATH, SaveResult);
    }

    /// <summary>
    /// Removes the photo-path listener through the same name-checked path, then drops the tool
    /// open/close subscriptions made in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_TOOLS_OPEN, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_TOOLS_CLOSE, HandleOnDisable);
    }
}
