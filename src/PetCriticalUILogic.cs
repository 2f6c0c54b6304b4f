/*
 * Shows a pet introduction panel with a render-to-texture preview. Awake creates the FakeObject,
 * then Start binds the label and texture, wires the close and enter buttons, and initializes the
 * fake object. Start also points the texture at the fake-object camera's target texture and clears
 * IsFirstClick. Update advances the fake object every frame. The enter button opens the pet
 * manager only when the CollectPet function bit is set.
 */
using Shark;
using UnityEngine;
using ixlavo.hotfix;
using Games.GlobeDefine;
using Games.FakeObject;
public class PetCriticalUILogic : ComponentBase
{
    UILabel Desc;

    UITexture FakeTex;
    FakeObject FakeObj;
    AttributeList m_attrlist;

    public override void Awake()
    {
        Desc = null;
        FakeTex = null;
        // FakeObj must exist before Start, because Init calls initFakeObject on it.
        FakeObj = new FakeObject();


        Start();
    }

    public override void Dispose()
    {
        // The loop covers exactly the two buttons wired in Init: 0 is close and 1 is enter.
        for (int i = 0; i < 2; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }

        Desc = null;
        FakeTex = null;
        FakeObj = null;
        m_attrlist = null;
    }

    public override void Update()
    {
        // The null check is needed because Dispose sets FakeObj to null while Update may still be
        // called.
        if(FakeObj!=null)
        FakeObj.Update();
    }

    void Start()
    {
        // Init must come first because it assigns FakeTex, which the next line uses.
        Init();
        FakeTex.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        GameManager.gameManager.PlayerDataPool.PetData.IsFirstClick = false;
    }

    void Init()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        var gameObjs = m_attrlist.m_lstGameObj;
        var but = m_attrlist.m_lstUIButton;
        Desc = gameObjs[0].GetComponent<UILabel>();
        FakeTex = gameObjs[1].GetComponent<UITexture>();

        but[0].onClick.Clear();
        EventDelegate.Add(but[0].onClick, OnCloseBtnClick);

        but[1].onClick.Clear();
        EventDelegate.Add(but[1].onClick, OnEnterBtnClick);

        FakeObj.initFakeObject(999, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.Env, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.PetTown);
    }

    public void OnEnterBtnClick()
    {
        // If the CollectPet bit is not set in FunctionOpen, a tip is shown and the panel stays
        // open.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)(EFunctionOpenType.CollectPet)))
        {
            MessageTipManager.ShowTips(37019);
            return;
        }

        UIManager.CloseUI(EUIID.UI_PetCriticalUI);
        UIManager.ShowUI(EUIID.UI_PetManager);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(EUIID.UI_PetCriticalUI);
    }

}
