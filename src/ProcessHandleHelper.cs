/*
 * Turns left mouse clicks and screen taps into world selections for the main player. Each Update
 * runs ProcessClientInput, which does nothing when there is no main player, during a model story,
 * or while the camera or joystick is being dragged. A press is stored in ProcessInput.currentTouch
 * under the finger id (the mouse uses 0), and it is marked pressed only when it does not land on
 * visible UI. A release within the drag radius of that press counts as a click:
 * AnalyseMousePos_Click casts a ray from the main camera, and Object_Click hands the hit to
 * collect-item pickup, friendly NPC selection or character selection, in that order.
 */
using UnityEngine;
using Shark;
using System;
using Games.GlobeDefine;
using Games.LogicObj;
using ixlavo.main;


public class ProcessHandleHelper : ComponentBase
{

    public override void Awake()
    {
        TimerManager.Inst.AddComponentBase(this);
        // Stores ResetStickState in Game.Hotfix.ResetStickState, so code holding that delegate can
        // clear the main player's move target.
        Game.Hotfix.ResetStickState = ResetStickState;
    }

    private void ProcessMounse()
    {
        bool GetMouseDown = Input.GetMouseButtonDown((int)tMouseButton.eLeft);
        bool GetMouseUp = Input.GetMouseButtonUp((int)tMouseButton.eLeft);
        Vector3 Mousepos = Input.mousePosition;


        if (GetMouseDown)
        {
            ProcessInput.ClientInput ClientInput_Data = null;
            // The mouse shares key 0 in currentTouch with touch finger id 0, so both update the
            // same entry.
            if (!ProcessInput.Instance().currentTouch.TryGetValue(0, out ClientInput_Data))
            {
                ClientInput_Data = new ProcessInput.ClientInput();
                ProcessInput.Instance().currentTouch.Add(0, ClientInput_Data);
            }

            ClientInput_Data.Pressed = false;
            ClientInput_Data.Pos = Vector3.zero;
            // A press over visible UI leaves Pressed false, so the matching release produces no
            // click.
            if (AnalyseMousePos_Stay(Mousepos))
            {
                ClientInput_Data.Pressed = true;
                ClientInput_Data.Pos = Mousepos;
            }
        }

        if (GetMouseUp)
        {
            ProcessInput.ClientInput ClientInput_Data = null;
            if (!ProcessInput.Instance().currentTouch.TryGetValue(0, out ClientInput_Data))
            {
                // A release with no stored press is ignored.
                return;
            }
            if (ClientInput_Data.Pressed)
            {
                // Both sides are squared, which avoids a square root. For example, with drag 10, a
                // move of (6, 8) has sqrMagnitude 100, which is not below 100, so it counts as a
                // drag and no click fires.
                if ((ClientInput_Data.Pos - Mousepos).sqrMagnitude < ProcessInput.Instance().drag * ProcessInput.Instance().drag)
                {
                    AnalyseMousePos_Click(ClientInput_Data.Pos);
                }
            }

            ClientInput_Data.Pressed = false;
        }
    }

    public override void Update()
    {
        ProcessClientInput();
    }

    private void ProcessClientInput()
    {

        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }
        if (player.IsInModelStory)
        {
            return;
        }
        if (CameraLogicHelper.Instance != null && CameraLogicHelper.Instance.IsOnDragCamera)
        {
            return;
        }
        if (JoyStickLogic.Instance() != null && JoyStickLogic.Instance().IsOnDragMove)
        {
            return;
        }
        ProcessMounse();
        ProcessTouch();
    }

    private void ProcessTouch()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Vector3 PosPressed = touch.position;
            bool touchDown = (touch.phase == TouchPhase.Began);
            bool GetMouseUp = (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled);

            if (touchDown)
            {
                ProcessInput.ClientInput ClientInput_Data = null;
                if (!ProcessInput.Instance().currentTouch.TryGetValue(touch.fingerId, out ClientInput_Data))
                {
                    ClientInput_Data = new ProcessInput.ClientInput();
                    ProcessInput.Instance().currentTouch.Add(touch.fingerId, ClientInput_Data);
                }

                ClientInput_Data.Pressed = false;
                ClientInput_Data.Pos = Vector3.zero;
                if (AnalyseMousePos_Stay(PosPressed))
                {
                    ClientInput_Data.Pressed = true;
                    ClientInput_Data.Pos = PosPressed;
                }
            }

            if (GetMouseUp)
            {
                ProcessInput.ClientInput ClientInput_Data = null;
                if (!ProcessInput.Instance().currentTouch.TryGetValue(touch.fingerId, out ClientInput_Data))
                {
                    // This return, not a continue, ends the loop, so any remaining touches in this
                    // frame are not processed.
                    return;
                }
                if (ClientInput_Data.Pressed)
                {
                    // Uses the same squared drag-radius test as the mouse path, applied per
                    // finger.
                    if ((ClientInput_Data.Pos - PosPressed).sqrMagnitude < ProcessInput.Instance().drag * ProcessInput.Instance().drag)
                    {
                        AnalyseMousePos_Click(ClientInput_Data.Pos);
                    }

                }

                ClientInput_Data.Pressed = false;
            }

        }
    }
    private void Object_Click(Ray vRay)
    {
        Obj_MainPlayer player = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (player == null)
        {
            return;
        }
        RaycastHit vRaycastHit;
        // The inverted mask 1 << 11 lets the rays hit every layer except layer 11.
        LayerMask GroundMask = 1 << 11;
        // The first pass checks only the nearest hit for a collect item or a friendly NPC.
        if (Physics.Raycast(vRay, out vRaycastHit, 100.0f, ~GroundMask.value))
        {
            if (GroupPointClick(vRaycastHit))
            {
                return;
            }

            if (NpcClick(vRaycastHit))
            {
                return;
            }
        }

        RaycastHit[] vRaycastHitArray = Physics.RaycastAll(vRay, 100.0f, ~GroundMask.value);
        if (vRaycastHitArray.Length > 0)
        {
            // After sorting with m_RaycastHitCompare, the first hit is the reference. Later hits
            // are checked only while their distance is within 0.5 of it; the first hit outside
            // that range ends the loop.
            Array.Sort(vRaycastHitArray, ProcessInput.Instance().m_RaycastHitCompare);

            RaycastHit targetHit = vRaycastHitArray[0];
            for (int j = 0; j < vRaycastHitArray.Length; j++)
            {
                RaycastHit hitCheckNpc = vRaycastHitArray[j];
                if (Mathf.Abs(targetHit.distance - hitCheckNpc.distance) < 0.5f)
                {
                    if (GroupPointClick(hitCheckNpc))
                    {
                        return;
                    }

                    if (NpcClick(hitCheckNpc))
                    {
                        return;
                    }
                }
                else
                {
                    break;
                }
            }

            // If no hit in the group was a collect item or friendly NPC, the reference hit is
            // tried as a character.
            CharacterClick(targetHit);
        }
    }


    /// <summary>
    /// Returns true only for an Obj_NPC component whose ObjType is OBJ_NPC and that Reputation does
    /// not mark as an enemy. Enemy NPCs fall through to the character check.
    /// </summary>
    private bool NpcClick(RaycastHit vRaycastHit)
    {
        Obj_NPC npc = ComponetFactory.Inst.GetComponent<Obj_NPC>(vRaycastHit.collider.gameObject);
        if (npc && npc.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_NPC 
            && !Reputation.IsEnemy(npc)
            )
        {
            Singleton<ObjManager>.GetInstance().MainPlayer.OnSelectTarget(npc);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Any collider whose GameObject has the CollectItem tag is picked up and counts as handled.
    /// </summary>
    private bool GroupPointClick(RaycastHit vRaycastHit)
    {
        GameObject targetObject = vRaycastHit.collider.gameObject;
        if (targetObject && targetObject.CompareTag("CollectItem"))
        {
            GameManager.gameManager.SceneLogic.GroupPointsManager.PickUpGroupPoint(targetObject);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the object id from the collider's GameObject name; a name that is not an integer ends
    /// the method. The main player's own root object is never selected.
    /// </summary>
    private void CharacterClick(RaycastHit vRaycastHitCharacter)
    {
        int objId = -1;
        if (!int.TryParse(vRaycastHitCharacter.collider.gameObject.name, out objId))
        {
            return;
        }

        Obj_MainPlayer player = Singleton<ObjManager>.GetInstance().MainPlayer;
        Obj_Character targetObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(objId);
        if (targetObj && player.rootObj != vRaycastHitCharacter.collider.gameObject)
        {
            player.OnSelectTarget(targetObj);
            player.m_AutoCombatStarPos = vRaycastHitCharacter.collider.transform.position;
        }
    }

    /// <summary>
    /// Does nothing while UIManager filters input or when there is no main camera.
    /// </summary>
    public void AnalyseMousePos_Click(Vector3 posPressed)
    {
        if (UIManager.IsFilterInput())
        {
            return;
        }
        if (Camera.main)
        {
            Ray ray = Camera.main.ScreenPointToRay(posPressed);
            Object_Click(ray);
        }
    }

    /// <summary>
    /// Clears the main player's move target. A stop move is requested only if the player can
    /// currently operate movement.
    /// </summary>
    public void ResetStickState()
    {
        if (Singleton<ObjManager>.GetInstance().MainPlayer == null)
        {
            return;
        }
        Singleton<ObjManager>.GetInstance().MainPlayer.MoveTarget = null;
        if (Singleton<ObjManager>.GetInstance().MainPlayer.IsCanOperate_Move())
        {
            Singleton<ObjManager>.GetInstance().MainPlayer.RequestStopMove();
        }
    }

    /// <summary>
    /// Returns false when any hit on layers 5, 8 or 20 within 100 units is visible according to
    /// UITool.IsHitVisibal. It returns true otherwise, including when there is no UI camera, which
    /// means the press is treated as a world press.
    /// </summary>
    public bool AnalyseMousePos_Stay(Vector3 posPressed)
    {
        int LayerPosFilter = 1 << 5 | 1 << 8 | 1 << 20;
        if (null != UICamera.mainCamera)
        {
            Ray ray = UICamera.mainCamera.ScreenPointToRay(posPressed);

            RaycastHit[] VRaycastHitArray = Physics.RaycastAll(ray, 100.0f, LayerPosFilter);
            for (int i = 0; i < VRaycastHitArray.Length; i++)
            {
                if ( UITool.IsHitVisibal(VRaycastHitArray[i].point , VRaycastHitArray[i].collider.gameObject))
                {
                    return false;
                }
            }
        }

        return true;
    }
}
