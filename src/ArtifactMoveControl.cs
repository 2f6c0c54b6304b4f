/*
 * Drives one artifact model by sliding its world z and fading its gray shader value. Init resets
 * the state and starts a show move, and SetObj caches the renderer, effects and animation once a
 * model exists. After that, every Update call advances three independent animations in turn: the
 * show/hide slide between PosZ and 0, the gray fade, and the unlock slide. The unlock slide also
 * resets PosLerp so the show slide can continue from where it stopped.
 */
using Shark;
using UnityEngine;

public class ArtifactMoveControl
{
    private float Speed = 5.0f;
    private float ActiveQuickSpeed = 2.0f;
    private float ActiveNormalSpeed = 1.3f;
    private int Direct = 1;
    /// <summary>
    /// z used when PosLerp is 0; a PosLerp of 1 maps to z 0.
    /// </summary>
    private float PosZ = -2.0f;
    private float GraySpeed = 5f;
    private float ActiveEnd = 100f;
    private int ActiveDirect = 1;
    private int m_CurId = -1;
    public int CurId { get { return m_CurId; } }

    public GameObject ArtifactObj = null;
    private bool IsShowModel = false;
    public bool IsInited = false;
    private SkinnedMeshRenderer m_Renderer = null;
    private EffectSettingCollection[] Effectlist = null;
    private float PosLerp = 0f;
    private bool IsMoving = false;
    private Animation Anima = null;
    private bool IsChangeActive = false;
    private float GrayLerp = 0f;

    private bool IsActiveMove = false;
    private bool IsDisappear = false;
    private float ActiveLerp = 0f;

    private ArtifactData ArtifactData { get { return GameManager.gameManager.PlayerDataPool.ArtifactData; } }

    /// <summary>
    /// Resets every animation value, then sets PosLerp to 1 and starts a show move. The immediate
    /// UpdateShow overshoots (1 + 5·dt &gt; 1), stops the move and leaves z at 0. ArtifactObj must
    /// be assigned before this call because UpdateShow reads its transform.
    /// </summary>
    public void Init(int nId)
    {
        IsShowModel = false;
        Speed = 5.0f;
        ActiveQuickSpeed = 2.0f;
        ActiveNormalSpeed = 1.3f;
        IsInited = false;
        m_Renderer = null;
        Effectlist = null;
        PosLerp = 0f;
        Direct = 1;
        IsMoving = false;
        PosZ = -2.0f;
        Anima = null;
        IsChangeActive = false;
        GrayLerp = 0f;
        GraySpeed = 5f;

        IsActiveMove = false;
        IsDisappear = false;
        ActiveEnd = 100f;
        ActiveLerp = 0f;
        ActiveDirect = 1;

        PosLerp = 1f;
        Speed = 5f;
        SetModelState(true);
        ActiveLerp = 0f;

        UpdateShow();
        m_CurId = nId;
    }

    public void ChangeAnima()
    {
        if (Anima != null)
            Anima.Play("chujidaiji");
    }

    public void Update()
    {
        UpdateShow();
        UpdateGray();
        UpdateActiveMove();
    }

    /// <summary>
    /// Returns until ArtifactObj is set. The renderer and effects are searched under ArtifactObj,
    /// including inactive children, while the animation comes from go. The model starts gray when
    /// the artifact is not activated, and IsInited becomes true only after all of this.
    /// </summary>
    public void SetObj(GameObject go)
    {
        if (!ArtifactObj)
            return;
        bool bActivated = ArtifactData.IsArtifactActivated(m_CurId);
        m_Renderer = ArtifactObj.GetComponentInChildren<SkinnedMeshRenderer>(true);
        Effectlist = ArtifactObj.GetComponentsInChildren<EffectSettingCollection>(true);
        Anima = go.GetComponent<Animation>();
        if (Anima != null)
            Anima.Play("chujidaiji");
        SetGray(!bActivated);

        IsInited = true;
    }

    /// <summary>
    /// Places the model at once and cancels both slides. A true flag puts z at PosZ (-2) and false
    /// puts it at 0; PosLerp is left unchanged.
    /// </summary>
    public void SetPosition(bool bShow)
    {
        IsShowModel = bShow;
        IsActiveMove = false;
        IsMoving = false;
        var pos = ArtifactObj.transform.position;
        pos.z = Mathf.Lerp(PosZ, 0, bShow ? 0f : 1f);
        ArtifactObj.transform.position = pos;
    }

    public void SetModelState(bool bShow)
    {
        IsShowModel = bShow;
        StartChange(bShow);
    }

    /// <summary>
    /// The flag chooses the direction: true moves PosLerp toward 1 (z 0), false toward 0 (z PosZ).
    /// </summary>
    private void StartChange(bool bGray)
    {
        IsMoving = true;
        Direct = bGray ? 1 : -1;
    }

    /// <summary>
    /// At Speed 5 a full sweep takes 0.2 s. Clamping after the stop check makes the last frame land
    /// exactly on 0 or PosZ instead of overshooting.
    /// </summary>
    private void UpdateShow()
    {
        if (!IsMoving)
            return;
        PosLerp += Direct * Speed * Time.deltaTime;
        if (PosLerp > 1f || PosLerp < 0f)
        {
            IsMoving = false;
        }

        PosLerp = Mathf.Clamp01(PosLerp);
        var pos = ArtifactObj.transform.position;
        pos.z = Mathf.Lerp(PosZ, 0, PosLerp);
        ArtifactObj.transform.position = pos;
    }

    /// <summary>
    /// _GrayRange falls from 1 to 0 over 1/GraySpeed = 0.2 s. On overshoot, SetGray(false) finishes
    /// the fade and also re-enables the effects.
    /// </summary>
    private void UpdateGray()
    {
        if (!IsChangeActive)
            return;

        GrayLerp += GraySpeed * Time.deltaTime;
        if (GrayLerp > 1f)
        {
            IsChangeActive = false;
            SetGray(false);
            return;
        }
        if (m_Renderer != null)
        {
            m_Renderer.material.SetFloat("_GrayRange", 1f - Mathf.Clamp01(GrayLerp));
        }
    }

    /// <summary>
    /// _GrayRange 1 means fully gray and 0 means full color; the effect objects are visible only
    /// when the model is not gray.
    /// </summary>
    public void SetGray(bool bGray)
    {
        if (m_Renderer != null)
        {
            m_Renderer.material.SetFloat("_GrayRange", bGray ? 1 : 0);
        }
        if (Effectlist != null)
        {
            for (int i = 0; i < Effectlist.Length; i++)
            {
                Effectlist[i].gameObject.SetActive(!bGray);
            }
        }
    }

    /// <summary>
    /// Hides or shows the whole renderer object. The effects appear only when the model is not
    /// disappearing and the artifact is activated.
    /// </summary>
    public void SetActiveMove(bool bDisappear)
    {
        if (m_Renderer != null)
            m_Renderer.gameObject.SetActive(!bDisappear);
        if (Effectlist != null)
        {
            for (int i = 0; i < Effectlist.Length; i++)
            {
                Effectlist[i].gameObject.SetActive(!bDisappear && ArtifactData.IsArtifactActivated(m_CurId));
            }
        }
    }

    /// <summary>
    /// Restarts the unlock slide from ActiveLerp 0 in non-disappearing mode, so it runs at
    /// ActiveNormalSpeed.
    /// </summary>
    public void SetUnLockMove()
    {
        IsActiveMove = true;
        IsDisappear = false;
        ActiveDirect = 1;
        ActiveLerp = 0f;
    }

    /// <summary>
    /// At 1.3 per second the slide from z 0 to PosZ takes about 0.77 s; in disappearing mode z
    /// would run toward ActiveEnd at 2 per second instead. On finishing, PosLerp is set to 0 to
    /// match z = PosZ, so a later show move starts from there.
    /// </summary>
    private void UpdateActiveMove()
    {
        if (!IsActiveMove)
            return;

        ActiveLerp += ActiveDirect * (IsDisappear ? ActiveQuickSpeed : ActiveNormalSpeed) * Time.deltaTime;
        if (ActiveLerp > 1f || ActiveLerp < 0f)
        {
            IsActiveMove = false;
            PosLerp = 0f;
        }

        ActiveLerp = Mathf.Clamp01(ActiveLerp);
        var targetPos = IsDisappear ? Mathf.Lerp(0f, ActiveEnd, ActiveLerp) : Mathf.Lerp(0f, PosZ, ActiveLerp);
        var pos = ArtifactObj.transform.position;
        pos.z = targetPos;
        ArtifactObj.transform.position = pos;
    }
}
