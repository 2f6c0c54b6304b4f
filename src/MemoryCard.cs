/*
 * Drives one flippable card in a memory-matching game. Awake binds the positive and reverse faces,
 * the texture and the effect anchor from an AttributeList. Start then sets up two 0.2 s rotation
 * tweens so that a flip is two chained quarter turns: the showing face turns edge-on, and its
 * finish callback turns the other face in. A click starts the flip and locks further clicks for 2
 * × duration seconds, which Update counts down. Half a second after the click, EEvent_CardUp is
 * fired with this card for the game logic. ResetCard runs the same chain backwards to hide a
 * face-up card.
 */
using UnityEngine;
using System.Collections;
using Games.GlobeDefine;

public class MemoryCard : ComponentBase
{
    private GameObject positive;
    private GameObject reverse;


    public EMemoryCardStateType CardStare
    {
        get;
        set;
    }

    public int CardID
    {
        get;
        set;
    }
    public bool IsRight
    {
        get;
        set;
    }

    private UITexture m_CardTex;
    private GameObject m_EffectRoot;
    private TweenRotation mPositiveTween;
    private TweenRotation mReverseTween;
    public float duration;
    private GameObject mNowDown;

    /// <summary>
    /// Seconds accumulated since clicks were locked; reset to 0 when the lock lifts.
    /// </summary>
    private float m_fTotalTime = 0f;
    /// <summary>
    /// False while a flip is in progress; cleared by a click or by ResetCard, and set back by
    /// Update.
    /// </summary>
    private bool m_bCanClick;

    void InitAttrbutes()
    {
        duration = 0.5f;
        m_bCanClick = true;
        // The AttributeList order is fixed: 0 positive face, 1 reverse face, 2 card texture, 3
        // effect anchor.
        var atts = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        positive = atts[0];
        reverse = atts[1];
        m_CardTex = atts[2].GetComponent<UITexture>();
        m_EffectRoot = atts[3];
    }

    public override void Dispose()
    {
        positive = null;
        reverse = null;
        m_CardTex = null;
        m_EffectRoot = null;
    }

    public override void Awake()
    {
        // InitAttrbutes must run first because Start reads positive and reverse.
        InitAttrbutes();
        Start();
    }

    public override void Update()
    {
        if (!m_bCanClick)
        {
            m_fTotalTime = m_fTotalTime + Time.deltaTime;
            // With duration 0.5 the lock lasts 1 s of frame time, longer than the 0.4 s taken by
            // the two tween halves.
            if (m_fTotalTime >= 2 * duration)
            {
                m_bCanClick = true;
                m_fTotalTime = 0f;
            }
        }
    }

    void Start()
    {
        CardStare = EMemoryCardStateType.CARDSTATE_NOTUP;
        //获得Tween组件  
        mPositiveTween = positive.GetComponent<TweenRotation>();
        if (mPositiveTween == null) mPositiveTween = positive.AddComponent<TweenRotation>();

        mReverseTween = reverse.GetComponent<TweenRotation>();
        if (mReverseTween == null) mReverseTween = reverse.AddComponent<TweenRotation>();


        //禁止Tween组件自动旋转
        mPositiveTween.enabled = false;
        mReverseTween.enabled = false;

        // Reverse starts turned 90° on Y, edge-on, so only positive is shown until a flip.
        reverse.gameObject.transform.localEulerAngles = new Vector3(0, 90, 0);
        //设置Tween组件的旋转量  
        mPositiveTween.from = Vector3.zero;
        mPositiveTween.to = new Vector3(0, 90, 0);
        //设置Tween组件的旋转时间  
        mPositiveTween.duration = 0.2f;

        //设置Tween组件的旋转量  
        mReverseTween.from = new Vector3(0, 90, 0);
        mReverseTween.to = Vector3.zero;
        //设置Tween组件的旋转时间  
        mReverseTween.duration = 0.2f;

        // Both faces share one handler, which tells them apart by the clicked object.
        UIEventListener.Get(positive.gameObject).onClick = ClickUIButton;   
        UIEventListener.Get(reverse.gameObject).onClick = ClickUIButton;

        // Each tween's finish callback starts the other face's half of the flip; the mNowDown
        // checks in the callbacks decide which one continues.
        mPositiveTween.onFinished.Add(new EventDelegate(PositiveEventDelegate));
        mReverseTween.onFinished.Add(new EventDelegate(ReverseEventDelegate));
    }


    public void InitItem(CardUnit vCard)
    {
        IsRight = false;
        CardID = vCard.Id;
        // The texture path ends in the card's name, so CardName selects the asset under
        // Texture/CardGame/Card/.
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/CardGame/Card/" + vCard.CardName, m_CardTex));
    }

    ///重置卡牌状态，出现时调用
    public void ResetCard()
    {
        // Only face-up cards are turned back; a face-down card is left untouched. Setting mNowDown
        // to reverse lets ReverseEventDelegate finish the turn.
        if (CardStare == EMemoryCardStateType.CARDSTATE_UP)
        {
            IsRight = false;
            m_bCanClick = false;
            mNowDown = reverse;
            PlayReverse();
        }
    }

    public void PlayerEffect()
    {
        // Marks the card as matched and attaches the effect under m_EffectRoot.
        IsRight = true;
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_wujian_01", m_EffectRoot, 0, "BG_ui_huoyuedu_shuxingtisheng_01", 2000, null);
    }

    void ClickUIButton(GameObject click)
    {
        // The click sound plays even when the click is then ignored because the judge list is
        // full, the card is already up, or a flip is still locked.
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundId.EUISoundId_Commom_Click, 1f);
        if (MemoryChallengeLogic.Instance.IsJudgeListFull())
        {
            return;
        }
        if (CardStare == EMemoryCardStateType.CARDSTATE_UP)
        {
            return;
        }

        if (m_bCanClick)
        {
            m_bCanClick = false;
            // Remembered so that only the clicked face's tween finish continues the flip.
            mNowDown = click;
            //判断点击的物体  
            if (click == positive)
            {
                PlayPositive();
            }
            else if (click == reverse)
            {
                PlayReverse();
            }

           StartCoroutineManager.inst.StartCoroutine(MemoryCardOnClick());
        }
    }

    IEnumerator MemoryCardOnClick()
    {
        // By then the two 0.2 s tween halves have had time to complete.
        yield return new WaitForSeconds(0.5f);

        CEventManager.Instance.FireEvent(EEventType.EEvent_CardUp, this);
    }

    //播放正面  
    public void PlayPositive()
    {
        // Forward play turns positive from 0° to 90°, leaving it edge-on.
        mPositiveTween.Play(true);
    }
    //播放反面  
    public void PlayReverse()
    {
        // Backward play turns reverse from 0° to 90°; this is the first half of turning the card
        // face-down.
        mReverseTween.Play(false);
    }

    //正面播放完成  
    void PositiveEventDelegate()
    {
        //判断当前是否为点击的物体  
        if (mNowDown == mPositiveTween.gameObject)
        {
            // Second half of the flip: reverse turns from 90° to 0° into view, and only now is the
            // card counted as up.
            mReverseTween.Play(true);
            CardStare = EMemoryCardStateType.CARDSTATE_UP;
        }

    }

    //反面播放完成  
    void ReverseEventDelegate()
    {
        //判断当前是否为点击的物体  
        if (mNowDown == mReverseTween.gameObject)
        {
            // Positive turns back from 90° to 0°, completing the face-down turn. Without the
            // mNowDown check, this callback would also run after the forward flip's second half
            // and undo it.
            mPositiveTween.Play(false);
            CardStare = EMemoryCardStateType.CARDSTATE_NOTUP;
        }

    }
}
