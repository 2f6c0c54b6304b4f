/*
 * Shows system notices one at a time in a banner. Update polls each frame. While a notice is
 * showing and less than SystemNoticeDuration seconds have passed, nothing happens. Once that time
 * is up the banner is hidden, and the next notice from ChatManager.GetSystemNoticeCache is shown
 * with its position tween replayed and its start time recorded. With the 3-second duration,
 * notices waiting in ChatManager's cache can follow each other about every three seconds.
 */
using UnityEngine;
using Shark;

internal class SystemNoticeLogic : ComponentBase
{
    //---------------------Inspector--------------------
    public GameObject SystemNotice;
    public UILabel SystemNoticeLabel;
    public TweenPosition SystemNoticeTween;
    //---------------------------------------------------
    private ChatManager ChatManager { get { return GameManager.gameManager.ChatManager; } }
    private bool isSystemNotice;
    private float SystemNoticeStartTime;
    public float SystemNoticeDuration = 3.0f;

    public override void Awake()
    {
        AttributeList list = rootObj.GetComponent<AttributeList>();
        SystemNotice = list.m_lstGameObj[0];
        SystemNoticeLabel = list.m_lstGameObj[1].GetComponent<UILabel>();
        SystemNoticeTween = list.m_lstGameObj[2].GetComponent<TweenPosition>();
        // Overrides any value set before Awake.
        SystemNoticeDuration = 3.0f;//公告持续时间
        Start();
    }
    public override void Dispose()
    {
        SystemNotice = null;
        SystemNoticeLabel = null;
        SystemNoticeTween = null;
    }
    void Start()
    {
        isSystemNotice = false;
    }

    public override void Update()
    {
        UpdateSystemNotice();
    }

    void UpdateSystemNotice()
    {
        if (isSystemNotice)
        {
            if (Time.time - SystemNoticeStartTime <= SystemNoticeDuration)//公告时间还没到，直接返回
            {
                return;
            }
            //当前公告时间到了
            isSystemNotice = false;
            SystemNotice.SetActive(false);
        }
        // When a notice has just expired and another is waiting, it is shown in the same frame.
        ChatInfo chatinfo = ChatManager.GetSystemNoticeCache();
        if (chatinfo == null)
        {
            return;
        }
        SystemNotice.SetActive(true);
        UIManager.SetLabel(SystemNoticeLabel, chatinfo.Contents);
        isSystemNotice = true;
        SystemNoticeTween.ResetToBeginning();
        SystemNoticeTween.PlayForward();
        SystemNoticeStartTime = Time.time;
    }    
}
