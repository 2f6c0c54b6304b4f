using Games.Item;
using Shark;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The added enums as the code compares them: the tip an item opens by its class, and the glow an
/// item icon shows by its quality.
/// </summary>
public class EnumTests
{
    // PopTip picks the tip from the item's id (soul stones by their id's class digits) and from
    // its ClassID (equipment, 4, the class whose items have Tab_EquipAttr rows; any other class
    // the plain item tip).
    [Fact]
    public void ItemTipFollowsTheItemClass()
    {
        EventTests.StartGameAndUI();
        int tip = (int)UIPathData.UIType.TYPE_TIP;
        DataInstance<Tab_UIInfo>.Instance.Load("id\tAnimationType\tBlurBg\tIsShowJuHua\tLayer\tPath\tType\n"
            + EUI.TipItem + "\t-1\t0\t0\t-1\tTipItem\t" + tip + "\n"
            + EUI.TipJuHunItem + "\t-1\t0\t0\t-1\tTipJuHun\t" + tip + "\n"
            + EUI.PopTipEquip + "\t-1\t0\t0\t-1\tPopTipEquip\t" + tip + "\n");
        // Id, five flags, ClassID: a class-2 item, a sword and a soul stone.
        DataInstance<Tab_CommonItem>.Instance.Load("Id\tBindType\tCanCompound\tCanGift\tCanThrow\tCanWarehouse\tClassID\n"
            + "100000001\t0\t0\t0\t0\t0\t2\n"
            + "110000001\t0\t0\t0\t0\t0\t4\n"
            + ((int)EClass.ClassItem_JuHun * 10000000 + 1) + "\t0\t0\t0\t0\t0\t2\n");
        // Id, eight attribute columns, Component: a piece that is no weapon.
        DataInstance<Tab_EquipAttr>.Instance.Load("Id\tA0\tV0\tA1\tV1\tA2\tV2\tA3\tV3\tComponent\n110000001\t0\t0\t0\t0\t0\t0\t0\t0\t3\n");
        PlayerLoop.Paced = false;

        Assert.Equal(EUI.TipItem, OpenedTip(100000001));
        Assert.Equal(EUI.PopTipEquip, OpenedTip(110000001));
        Assert.Equal(EUI.TipJuHunItem, OpenedTip((int)EClass.ClassItem_JuHun * 10000000 + 1));
    }

    private static int OpenedTip(int nItemId)
    {
        // Each tip opens once here, so the new window is the one this item chose.
        int[] tips = { EUI.TipItem, EUI.TipJuHunItem, EUI.PopTipEquip };
        bool[] open = System.Array.ConvertAll(tips, id => UIManager.GetUIByUIInfo(id) != null);
        PopTip.Instance.ToPopItemTips(new CItem { ItemId = nItemId }, null);
        for (int i = 0; i < 30; i++)
        {
            PlayerLoop.RunFrame();
            for (int j = 0; j < tips.Length; j++)
            {
                if (!open[j] && UIManager.GetUIByUIInfo(tips[j]) != null)
                {
                    return tips[j];
                }
            }
        }
        return -1;
    }

    // An item icon's glow: 4 orange, 5 red, 6 gold (QualityEffect's own note); a red item lights
    // the red frame alone.
    [Fact]
    public void RedQualityLightsTheRedFrame()
    {
        GameObject root = new GameObject("QualityEffect");
        AttributeList attrList = root.AddComponent<AttributeList>();
        for (int i = 0; i < 5; i++)
        {
            GameObject frame = new GameObject("Frame" + i);
            frame.transform.parent = root.transform;
            frame.AddComponent<UISprite>();
            attrList.m_lstGameObj.Add(frame);
        }
        attrList.m_lstSprite.Add(attrList.m_lstGameObj[0].GetComponent<UISprite>());
        QualityEffect effect = ComponetFactory.Inst.CheckAndCreateComponent<QualityEffect>(root);

        effect.SetQualityEffect(5, false, 12);

        Assert.False(attrList.m_lstGameObj[0].activeSelf);
        Assert.True(attrList.m_lstGameObj[1].activeSelf);
        Assert.False(attrList.m_lstGameObj[2].activeSelf);
        Assert.Equal(12, attrList.m_lstGameObj[1].GetComponent<UISprite>().depth);
    }

    // A copy scene's end opens the end screen of its kind: the tower's copies (type 1, as
    // TowerPanel lists them) pass the card, moduo and other kinds' branches to the tower's panel.
    [Fact]
    public void TowerCopyEndOpensTheTowerEndPanel()
    {
        EventTests.StartGameAndUI();
        ResourceManager.LoadBaseResource();
        PlayerLoop.Paced = false;
        // The end screen shows its models through the scene's preview camera; the game's objects
        // stay across the scene load, as the start-up keeps them.
        Object.DontDestroyOnLoad(GameManager.gameManager.ABManager.gameObject);
        AsyncOperation ao = SceneManager.LoadSceneAsync("Scene_Test");
        for (int i = 0; i < 5 && !ao.isDone; i++)
        {
            PlayerLoop.RunFrame();
        }
        ComponetFactory.Inst.CheckAndCreateComponent<SceneLogicHelper>(GameObject.Find("SceneLogic"), true, null);
        GameManager.gameManager.RunningScene = 500;
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd shown = null;
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd>(
            EEventType.UI_OpenTowerCopyPanel, m => shown = m);
        var end = new GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd { CopySceneId = 100 };

        GameManager.gameManager.PlayerDataPool.CopySceneEndData.PushCopySceneEndMsg(end);
        for (int i = 0; i < 90 && shown == null; i++)
        {
            PlayerLoop.RunFrame();
        }

        Assert.Same(end, shown);
    }
}
