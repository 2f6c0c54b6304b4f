/*
 * Stretches the chat window to the current UI root's virtual height at startup. Awake finds the
 * child widgets by path and calls Start. Start sets the background height and pins the button row
 * and the bottom bar to the top and bottom edges. It then sizes the talk container, the scroll
 * clip region and the highlight from the height minus a fixed 78-unit offset.
 */
using Shark;
using UnityEngine;

public class AdaptiveChatWindow : ComponentBase
{
    private int ScrollViewOffsetY = 78;

    public UISprite BackGround;                //聊天窗口的背景
    public Transform ButtonList;               //聊天窗口按钮
    public Transform Bottom;                   //聊天窗口的底部
    public UISprite Container;                 //聊天窗口中容器
    public UIPanel ScrollViewPanel;            //聊天窗口ScrollView
    public Transform BottomHeighLight;         //聊天窗口高亮底

    public override void Awake()
    {
        BackGround = rootTransform.Find("Bg/BgSp").GetComponent<UISprite>();
        ButtonList = rootTransform.Find("Bg/Btns");
        Bottom = rootTransform.Find("Bg/Bottom");
        Container = rootTransform.Find("Bg/Talk/Container").GetComponent<UISprite>();
        ScrollViewPanel = rootTransform.Find("Bg/Talk/Scroll View").GetComponent<UIPanel>();
        BottomHeighLight = rootTransform.Find("Bg/Talk/Container/Bg");
        ScrollViewOffsetY = 78;
        Start();
    }

    public override void Dispose()
    {
        BackGround = null;
        ButtonList = null;
        Bottom = null;
        Container = null;
        ScrollViewPanel = null;
        BottomHeighLight = null;
    }

    public void Start()
    {
        // Uses the first registered UIRoot. The positions below treat the window's origin as its
        // vertical centre, so half the height reaches each edge.
        int Height = UIRoot.list[0].activeHeight;  //取像素值
        BackGround.height = Height + 2;
        Vector3 p = ButtonList.localPosition;
        p.y = Height/2.0f;
        ButtonList.localPosition = p;
        p = Bottom.localPosition;
        p.y = -Height/2.0f;
        Bottom.localPosition = p;
        
        // For an activeHeight of 720, the talk height is 642, the clip region height is 642 and
        // the highlight sits at y = -321.
        int TalkHeigt = Height - ScrollViewOffsetY;
        Container.height = TalkHeigt;
        Vector4 v = ScrollViewPanel.baseClipRegion;
        v.w = TalkHeigt;
        ScrollViewPanel.baseClipRegion = v;  //设置剪裁区域
        p = BottomHeighLight.localPosition;
        p.y = -TalkHeigt / 2.0f ;
        BottomHeighLight.localPosition = p;

    }
}
