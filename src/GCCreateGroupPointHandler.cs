/*
 * Builds a group-point object on the client from a server create message. A message of another
 * type, or one with a negative object id, is ignored. Any object already registered under the same
 * server id is removed first, so a repeated create replaces the old object instead of adding a
 * second one. The message fields are copied into an init-data record, and the object manager turns
 * that record into the scene object.
 */
using System;
using Games.GlobeDefine;
using Lidgren.Network;
using Games.Events;
using Shark;
using Games.LogicObj;

public class GCCreateGroupPointHandler
{

	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_Create_GroupPoint receiveMsg = msg as GC_DispatchEventList.GC_Create_GroupPoint;
		if (receiveMsg == null)
		{
			return;
		}
		

		
		// Negative ids are rejected before any lookup or removal, so they never reach the object
		// manager.
		if (receiveMsg.ObjId < 0)
			return;


		if (Singleton<ObjManager>.GetInstance().IsObjExist(receiveMsg.ObjId))
		{
			Singleton<ObjManager>.GetInstance().RemoveObj(receiveMsg.ObjId);
		}
		Obj_Group_InitData groupPointInitData = new Obj_Group_InitData();
		
		groupPointInitData.m_nServerId	   = receiveMsg.ObjId;
		groupPointInitData.m_nGroupPointId = receiveMsg.GroupPointId;
		groupPointInitData.m_nSceneGroupId = receiveMsg.SceneGroupPointId;
		groupPointInitData.m_fPosX 		   = receiveMsg.PosX;
		groupPointInitData.m_fPosZ 		   = receiveMsg.PosZ;
		groupPointInitData.m_fFaceDir	   = receiveMsg.FaceDir;
		groupPointInitData.m_nModelId 	   = receiveMsg.ModelId;
        // Owners are appended to the fresh record's owner list, so it holds exactly the message's
        // owners.
        groupPointInitData.m_lstOwner.AddRange(receiveMsg.OwnerList);
        // Life end time is copied only when the server flagged it as set; otherwise the record
        // keeps the value it was constructed with.
        if (receiveMsg.LifeTimeSpecified)
        {
            groupPointInitData.m_lLifeEndTime = receiveMsg.LifeTime;
        }
		
		Singleton<ObjManager>.GetInstance().CreateGroupPointObj(groupPointInitData);
	}
}
