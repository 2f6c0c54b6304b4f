/*
 * Builds a hidden UI-layer scene holding one row of artifact models per class, plus a dedicated
 * camera that slides along x between them. Init() must run first: it creates the class-to-controls
 * map, the node hierarchy, the camera and every model. Init(class, active) or QuickMoveTo then
 * selects a row and clamps the camera range to it. Drags, automatic snapping and explicit moves
 * all pass through CameraMoveTo, which swaps the shared Target and calls the start and end
 * delegates. Update forwards to every control, and LateUpdate steps the camera.
 */
using Shark;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArtifactUICameraLogic
{
    public GameObject ArtifactObj;

    /// <summary>
    /// A drag delta is divided by SpeedRate; MoveSpeed is the camera's animated speed in units per
    /// second.
    /// </summary>
    private float SpeedRate = 100;
    private float MoveSpeed = 5.0f;
    private float ActiveMoveSpeed = 100.0f;

    private Transform InitList;
    private Transform ArtifactCamera;
    public Dictionary<int, ArtifactMoveControl> ArtifactList;
    /// <summary>
    /// Camera x clamp range, reset for each row by Init(class) and QuickMoveTo.
    /// </summary>
    private float MinPosX = -8.0f;
    private float MaxPosX = 8.0f;
    /// <summary>
    /// OffsetY is the vertical gap between rows and OffsetX the horizontal gap between models in a
    /// row.
    /// </summary>
    private float OffsetY = 5.0f;
    private float OffsetX = 3.0f;
    private float MoveDir = 1.0f;
    private float MoveTargetX;
    private ArtifactMoveControl Target;
    private bool IsCameraMoving = false;
    private bool IsStartMove = false;
    private int CurClassId = -1;
    public delegate void ArtifactDelegate(ArtifactMoveControl target);
    private ArtifactDelegate OnDelMoveStart;
    private ArtifactDelegate OnDelMoveEnd;
    /// <summary>
    /// Maps class id to a map from artifact id to its control; ArtifactList holds the inner map of
    /// the selected row.
    /// </summary>
    private Dictionary<int, Dictionary<int, ArtifactMoveControl>> m_DicControl;

    private ArtifactData ArtifactData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.ArtifactData;
        }
    }

    /// <summary>
    /// Reuses the root, Offset and Artifact nodes when present, so repeated calls do not duplicate
    /// them. The spacing fields are set before InitArtifactModel because it reads OffsetX and
    /// OffsetY to place models.
    /// </summary>
    public void Init()
    {
        if(m_DicControl == null)
        {
            m_DicControl = new Dictionary<int, Dictionary<int, ArtifactMoveControl>>();
        }
        if(!ArtifactObj)
        {
            ArtifactObj = new GameObject("ArtifactGameObj");
            ArtifactObj.layer = LayerMask.NameToLayer("UI");
        }
        var offset = ArtifactObj.transform.Find("Offset");
        if(!offset)
        {
            offset = NGUITools.AddChild(ArtifactObj).transform;
            offset.name = "Offset";
        }
        // Moves the whole scene far from the origin.
        offset.localPosition = new Vector3(-5000, -5001, 0);

        InitCamera(offset);

        InitList = offset.Find("Artifact");
        if(!InitList)
        {
            InitList = NGUITools.AddChild(offset.gameObject).transform;
            InitList.name = "Artifact";
        }

        SpeedRate = 100;
        MoveSpeed = 10;
        ActiveMoveSpeed = 100;

        MinPosX = 0;
        MaxPosX = 100;

        OffsetY = 7;
        OffsetX = 3.5f;

        InitArtifactModel();
    }

    private void InitCamera(Transform parent)
    {
        ArtifactCamera = parent.Find("Camera");
        if (!ArtifactCamera)
        {
            ArtifactCamera = NGUITools.AddChild(parent.gameObject).transform;
            ArtifactCamera.name = "Camera";
        }
        // Fixed camera pose relative to Offset: raised, pulled back in z and tilted 5 degrees.
        ArtifactCamera.localPosition = new Vector3(0.0f, 1.47f, -5.74f);
        ArtifactCamera.localRotation = Quaternion.Euler(5, 0, 0);

        // A Camera component is added only when the node does not already have one.
        var ArtifactCameraCamera = ArtifactCamera.gameObject.GetComponent<Camera>();
        if (ArtifactCameraCamera == null)
            ArtifactCameraCamera = ArtifactCamera.gameObject.AddComponent<Camera>();
        ArtifactCameraCamera.clearFlags = CameraClearFlags.Depth;
        // Renders only the UI layer. Depth clearing with depth 2 draws this view over cameras of
        // lower depth.
        ArtifactCameraCamera.cullingMask = BitOperator.SetBitFlag(0, LayerMask.NameToLayer("UI"), true);
        ArtifactCameraCamera.orthographic = false;
        ArtifactCameraCamera.fieldOfView = 60.0f;
        ArtifactCameraCamera.farClipPlane = 50;
        ArtifactCameraCamera.nearClipPlane = 0.3f;
        ArtifactCameraCamera.depth = 2;
        ArtifactCameraCamera.renderingPath = RenderingPath.UsePlayerSettings;
        ArtifactCameraCamera.useOcclusionCulling = true;
        ArtifactCameraCamera.allowHDR = true;
        ArtifactCameraCamera.allowMSAA = false;
    }

    /// <summary>
    /// Advances the controls of every row, not only the selected one.
    /// </summary>
    public void Update()
    {
        if(m_DicControl != null)
        {
            var iter = m_DicControl.GetEnumerator();
            while(iter.MoveNext())
            {
                var iterT = iter.Current.Value.GetEnumerator();
                while(iterT.MoveNext())
                {
                    iterT.Current.Value.Update();
                }
            }
        }
    }

    public void LateUpdate()
    {
        UpdateCamera();
    }

    /// <summary>
    /// If the class has no row, ArtifactList stays null and later calls such as ActiveMoveTo return
    /// early. Otherwise all models are reset and the camera snaps to the row's first control.
    /// InitList is raised by (class-1)·OffsetY: with class 3 and OffsetY 7 it moves to y 14, which
    /// brings the third-created row (y −14) to 0.
    /// </summary>
    public void Init(int nClassId, bool isActive)
    {
        CurClassId = nClassId;
        ArtifactList = null;
        if(!m_DicControl.TryGetValue(nClassId, out ArtifactList))
        {
            return;
        }

        if (ArtifactList == null)
            return;
        ResetArtifactModel();
        CameraMoveTo(ArtifactList.First().Value, true, isActive);
        var Pos = InitList.localPosition;
        Pos.y = (nClassId - 1) * OffsetY;
        InitList.localPosition = Pos;
        // Allows one unit past the first (x 0) and last models.
        MinPosX = -1f;
        MaxPosX = ArtifactList.Last().Value.ArtifactObj.transform.localPosition.x + 1f ;
    }

    /// <summary>
    /// Does the same row selection as Init(class), using the class of nId's table row. The camera
    /// snaps only when nId has a control in that row, and the target is moved back through
    /// SetModelState(false).
    /// </summary>
    public void QuickMoveTo(int nId)
    {
        Tab_ArtifactBase dbOther = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (dbOther == null)
            return;
        ArtifactList = null;
        if (!m_DicControl.TryGetValue(dbOther.Class, out ArtifactList))
        {
            return;
        }

        if (ArtifactList == null)
            return;
        ResetArtifactModel();
        var Pos = InitList.localPosition;
        Pos.y = (dbOther.Class - 1) * OffsetY;
        InitList.localPosition = Pos;
        MinPosX = -1f;
        MaxPosX = ArtifactList.Last().Value.ArtifactObj.transform.localPosition.x + 1f;
        ArtifactMoveControl ObjControl;
        if (!ArtifactList.TryGetValue(nId, out ObjControl))
            return;

        CameraMoveTo(ObjControl, true, false);
    }

    /// <summary>
    /// Makes every model visible and snaps it to z 0. A model keeps color only when it is activated
    /// and is not ShowArtifactId; all others turn gray.
    /// </summary>
    private void ResetArtifactModel()
    {
        var iter = m_DicControl.GetEnumerator();
        while (iter.MoveNext())
        {
            var iterT = iter.Current.Value.GetEnumerator();
            while (iterT.MoveNext())
            {
                bool bGray = this.ArtifactData.IsArtifactActivated(iterT.Current.Key) && ArtifactData.ShowArtifactId != iterT.Current.Key;
                iterT.Current.Value.SetActiveMove(false);
                iterT.Current.Value.SetPosition(false);
                iterT.Current.Value.SetGray(!bGray);
            }
        }
    }

    /// <summary>
    /// Snaps the camera with isActive true, so the new target's model state is not changed.
    /// SetPosition(false) then places it at z 0 and cancels its slides.
    /// </summary>
    public void ActiveMoveTo(int nId)
    {
        if (ArtifactList == null)
            return;
        var moveControl = GetArtifactMoveControl(nId);
        if (moveControl == null)
            return;
        if(!moveControl.ArtifactObj)
            return;
        ActiveMoveSpeed = moveControl.ArtifactObj.transform.localPosition.x * 4;
        CameraMoveTo(moveControl, true, true);
        moveControl.SetPosition(false);
    }

    /// <summary>
    /// Creates a control and node for each table entry. In the ladder artifact's class, entries
    /// whose Index is past the ladder artifact's Index are skipped. A missing fake object or char
    /// model ends the whole loop, so later entries are not built.
    /// </summary>
    private void InitArtifactModel()
    {
        var EndData = GetLadderBeginData();

        var Iter = DataInstance<Tab_ArtifactBase>.Instance.GetData().GetEnumerator();
        while(Iter.MoveNext())
        {
            if(EndData != null)
            {
                if(EndData.Class == Iter.Current.Value.Class)
                {
                    if(Iter.Current.Value.Index > EndData.Index)
                        continue;
                }
            }
            var fakeObject = DataInstance<Tab_FakeObject>.Instance.GetDataById(Iter.Current.Value.FakeobjID);
            if (fakeObject == null)
                return;
            var CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(fakeObject.CharModelId);
            if (CharModel == null)
                return;

            Dictionary<int, ArtifactMoveControl> ChildIDList = null;
            if (!m_DicControl.TryGetValue(Iter.Current.Value.Class, out ChildIDList))
            {
                ChildIDList = new Dictionary<int, ArtifactMoveControl>();
                m_DicControl.Add(Iter.Current.Value.Class, ChildIDList);
            }

            var Parent = InitList.Find(Iter.Current.Value.Class.ToString());
            if (!Parent)
            {
                Parent = new GameObject(Iter.Current.Value.Class.ToString()).transform;
                Parent.parent = InitList;
                // Rows are stacked downward in creation order, so the nth row created sits at y
                // −OffsetY·(n−1).
                Parent.localPosition = new Vector3(0, -OffsetY * (InitList.childCount - 1), 0);
                Parent.localRotation = Quaternion.identity;
                Parent.localScale = Vector3.one;
                Parent.gameObject.layer = InitList.gameObject.layer;
            }

            // nCount becomes the id's position among the existing controls, or the row size for a
            // new id. With OffsetX 3.5, the third model of a row sits at x 7.
            int nCount = 0;
            ArtifactMoveControl CurMoveControl = null;
            var itePos = ChildIDList.GetEnumerator();
            while(itePos.MoveNext())
            {
                if(itePos.Current.Key == Iter.Current.Key)
                {
                    CurMoveControl = itePos.Current.Value;
                    break;
                }
                nCount += 1;
            }

            if (CurMoveControl == null)
            {
                nCount = ChildIDList.Count;
                CurMoveControl = new ArtifactMoveControl();
                ChildIDList.Add(Iter.Current.Key, CurMoveControl);
            }

            var child = Parent.Find(Iter.Current.Key.ToString());
            if (!child)
            {
                child = new GameObject(Iter.Current.Key.ToString()).transform;
                child.parent = Parent;
                child.localPosition = new Vector3(OffsetX * nCount, 0, 0);
                child.localRotation = Quaternion.identity;
                child.localScale = Vector3.one;
                child.gameObject.layer = Parent.gameObject.layer;
            }
            // ArtifactObj is assigned before Init because Init reads its transform.
            CurMoveControl.ArtifactObj = child.gameObject;
            CurMoveControl.Init(Iter.Current.Key);
            ObjManager.ReloadArtifactModel(child.gameObject, CharModel.ResPath, Iter.Current.Value, this);
        }
    }

    private Shark.Tab_ArtifactBase GetLadderBeginData()
    {
        int artifactId = 0;
        // Takes CurServerTime × 10000 as DateTime ticks and uses only the month: odd months pick
        // DIdShenQi and even months SIdShenQi.
        var nMonth = new System.DateTime(ServerTimeHelper.CurServerTime * 10000).Month;
        var LadderData = DataInstance<Tab_Ladder>.Instance.GetData().First().Value;
        if (LadderData == null)
            return null;
        if (nMonth % 2 == 1)
        {
            artifactId = LadderData.DIdShenQi;
        }
        else
        {
            artifactId = LadderData.SIdShenQi;
        }

        return DataInstance<Tab_ArtifactBase>.Instance.GetDataById(artifactId);
    }

    /// <summary>
    /// Moves the camera opposite to the drag, scaled down by SpeedRate; a drag of 200 shifts x by
    /// −2, clamped to the row range. The start delegate fires only once until OnMoveEnd clears
    /// IsStartMove.
    /// </summary>
    public void SetCameraPosX(float x)
    {
        var pos = ArtifactCamera.localPosition;
        pos.x += -x / SpeedRate;
        if(pos.x > MaxPosX)
        {
            pos.x = MaxPosX;
        }
        else if(pos.x < MinPosX)
        {
            pos.x = MinPosX;
        }
        ArtifactCamera.localPosition = pos;

        if(!IsStartMove)
        {
            if (OnDelMoveStart != null)
                OnDelMoveStart(Target);
            IsStartMove = true;
        }
    }

    public void SetDel(ArtifactDelegate start, ArtifactDelegate end)
    {
        OnDelMoveStart = start;
        OnDelMoveEnd = end;
    }

    /// <summary>
    /// Animates the camera to the model nearest its current x, usually after a drag.
    /// </summary>
    public void AutoMoveCamera()
    {
        CameraMoveTo(FindNearestTargetId());
    }

    /// <summary>
    /// Steps toward MoveTargetX and snaps when within 0.01 or when the next step would pass it.
    /// Example: camera at 0, target 3.5, MoveSpeed 10, dt 0.5: step 5 leaves x = 1.5 with dir 1
    /// matching MoveDir, so x snaps to 3.5 and the move ends.
    /// </summary>
    private void UpdateCamera()
    {
        if (ArtifactCamera == null)
            return;
        if(IsCameraMoving)
        {
            var distoff = MoveSpeed * MoveDir * Time.deltaTime;
            var pos = ArtifactCamera.localPosition;
            var x = pos.x + distoff - MoveTargetX;
            var dir = x > 0f ? 1f : -1f;
            if (Mathf.Abs(x) <= 0.01f || dir * MoveDir > 0f)
            {
                IsCameraMoving = false;
                pos.x = MoveTargetX;
                OnMoveEnd();
            }
            else
                pos.x += distoff;
            ArtifactCamera.localPosition = pos;
        }
    }

    /// <summary>
    /// Compares only x distances; on a tie the earlier control in enumeration order wins.
    /// </summary>
    private ArtifactMoveControl FindNearestTargetId()
    {
        if (ArtifactCamera == null || ArtifactList == null)
            return null;
        ArtifactMoveControl RetTarget = null;
        float minDist = -1.0f;
        var iter = ArtifactList.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Value.ArtifactObj)
            {
                var tran = iter.Current.Value.ArtifactObj.transform;
                var dist = Mathf.Abs(ArtifactCamera.localPosition.x - tran.localPosition.x);
                if (minDist < 0 || minDist > dist)
                {
                    RetTarget = iter.Current.Value;
                    minDist = dist;
                }
            }
        }

        return RetTarget;
    }

    public void CameraMoveTo(int nId)
    {
        var objControl = GetArtifactMoveControl(nId);
        CameraMoveTo(objControl);
    }

    /// <summary>
    /// A quick move snaps at once and calls OnMoveEnd without firing the start delegate. Otherwise
    /// it records the target and direction for UpdateCamera and fires the start delegate unless a
    /// move is already in progress.
    /// </summary>
    public void CameraMoveTo(ArtifactMoveControl target, bool isQuick = false, bool isActive = false)
    {
        if (ArtifactCamera== null)
            return;
        if (target == null)
            return;
        if (!target.ArtifactObj)
            return;
        Transform tran = target.ArtifactObj.transform;
        if (tran == null)
        {
            return;
        }
        if (isQuick)
        {
            var pos = ArtifactCamera.localPosition;
            pos.x = tran.localPosition.x;
            ArtifactCamera.localPosition = pos;
            OnMoveStart(target, isActive);
            MoveTargetX = tran.localPosition.x;
            OnMoveEnd();
            return;
        }
        IsCameraMoving = true;
        MoveTargetX = tran.localPosition.x;
        MoveDir = ArtifactCamera.localPosition.x > MoveTargetX ? -1.0f : 1.0f;
        OnMoveStart(target, isActive);
        if (!IsStartMove)
        {
            if (OnDelMoveStart != null)
                OnDelMoveStart(Target);
            IsStartMove = true;
        }
    }

    /// <summary>
    /// The previous Target slides back to z 0. Unless isActive is true, the new Target slides
    /// toward PosZ.
    /// </summary>
    private void OnMoveStart(ArtifactMoveControl target, bool isActive)
    {
        if(Target != null)
        {
            Target.SetModelState(true);
        }

        Target = target;
        if(Target != null)
        {
            if(!isActive)
                Target.SetModelState(false);
        }
    }

    private void OnMoveEnd()
    {
        IsStartMove = false;
        if (OnDelMoveEnd!= null)
            OnDelMoveEnd(Target);
    }

    /// <summary>
    /// Affects only the current Target.
    /// </summary>
    public void SetGray(bool bGray)
    {
        if (Target != null)
        {
            Target.SetGray(bGray);
        }
    }

    /// <summary>
    /// Applies the hide or show to every control in every row except nExId; an id missing from the
    /// table changes nothing.
    /// </summary>
    public void SetModelDisappear(int nExId, bool bDisappear)
    {
        if (DataInstance<Tab_ArtifactBase>.Instance.GetDataById(nExId) == null)
        {
            return;
        }

        var iter = m_DicControl.GetEnumerator();
        while (iter.MoveNext())
        {
            var iterT = iter.Current.Value.GetEnumerator();
            while (iterT.MoveNext())
            {
                if(iterT.Current.Value.CurId != nExId)
                    iterT.Current.Value.SetActiveMove(bDisappear);
            }
        }
    }

    public void SetModelActive(int nId)
    {
        if (DataInstance<Tab_ArtifactBase>.Instance.GetDataById(nId) == null)
        {
            return;
        }
        var objControl = GetArtifactMoveControl(nId);
        if (objControl == null)
            return;
        if (!objControl.ArtifactObj)
            return;
        objControl.SetUnLockMove();
    }

    /// <summary>
    /// Activates the root and restarts the idle animation on every model.
    /// </summary>
    public void SetObjActive()
    {
        ArtifactObj.SetActive(true);

        var iter = m_DicControl.GetEnumerator();
        while (iter.MoveNext())
        {
            var iterT = iter.Current.Value.GetEnumerator();
            while (iterT.MoveNext())
            {
                iterT.Current.Value.ChangeAnima();
            }
        }
    }

    /// <summary>
    /// Finds the row through the table row's Class. Returns null when the id has no table row, its
    /// class has no row, or the row lacks the id.
    /// </summary>
    public ArtifactMoveControl GetArtifactMoveControl(int nId)
    {
        Tab_ArtifactBase dbOther = DataInstance<Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (dbOther == null)
            return null;

        Dictionary<int, ArtifactMoveControl> ObjControlList = null;
        if (!m_DicControl.TryGetValue(dbOther.Class, out ObjControlList))
        {
            return null;
        }

        if (ObjControlList.ContainsKey(nId))
        {
            return ObjControlList[nId];
        }
        return null;
    }
}
