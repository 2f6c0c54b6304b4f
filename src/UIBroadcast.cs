/*
 * Plays queued broadcast messages in turn through a three-state loop: Sleeping until a message is
 * current, Waitting through a one-second gap with the container hidden, then Showing while the
 * label rolls left until it passes destPositionX. Roughly once a second the queue is polled and
 * its head becomes the current message. The queue and lastMsg are static, so every instance shares
 * them and Reset clears them.
 */
using System.Collections;
using System.Collections.Generic;
using Games.LogicObj;
using UnityEngine;

public class UIBroadcast : MonoBehaviour
{
	public MyChatLabel noticeLabel;
	public GameObject container;

	private enum WorkState
	{
		Showing,
		Waitting,
		Sleeping,
	}

	private WorkState mState = WorkState.Sleeping;

	private const float C_GetDeltaTime = 1f;
	private float totalTime_Get = 0;

	private const float C_ShowDeltaTime = 1f;
	private float totalTime_Show = 0;
	private const int C_ShowTimes = 1;
	private int leftShowCount = 0;

	private static List<ChatInfo> mTask = new List<ChatInfo>();
	private static ChatInfo lastMsg = null;
	private ChatInfo currentShow = null;
	
	private bool isInitShow = false;
	private float destPositionX = 0;

	private const float C_BeginX = 380;
	private const float C_Length = 764f;
	private const float C_RollSpeed = 150f;

	// Use this for initialization
	void Start()
	{
		mState = WorkState.Sleeping;
	}

	void Reset()
	{
		mTask.Clear();
		lastMsg = null;
		totalTime_Get = 0;
		totalTime_Show = 0;
		leftShowCount = 0;
		currentShow = null;

		mState = WorkState.Sleeping;

		isInitShow = false;
		destPositionX = 0;
	}

	void Update()
	{
		totalTime_Get += Time.deltaTime;
		// The timer is zeroed rather than reduced, so leftover time is dropped and polls come
		// slightly more than one second apart.
		if(totalTime_Get > C_GetDeltaTime)
		{
			totalTime_Get = 0;
			GetMessage();

			if(currentShow == null && mTask.Count > 0)
			{
				currentShow = mTask[0];
			}
		}

		switch(mState)
		{
		case WorkState.Sleeping:
			if(currentShow != null)
			{
				mState = WorkState.Waitting;
				// Starting at the threshold makes the first Waitting frame exceed it, so the first
				// message skips the one-second gap.
				totalTime_Show = C_ShowDeltaTime;

				leftShowCount = C_ShowTimes;
			}
			break;
		case WorkState.Showing:
			if(Show(currentShow) == true)
			{
				leftShowCount--;
				if(leftShowCount < 1)
				{
					ChangeToNextMsg();
				}
				else if(mTask.Count > 0 && currentShow != mTask[0])
				{
					ChangeToNextMsg();
				}
				else
				{
					mState = WorkState.Waitting;
				}
			}
			break;
		case WorkState.Waitting:
			totalTime_Show += Time.deltaTime;
			if(totalTime_Show > C_ShowDeltaTime)
			{
				totalTime_Show = 0;
				mState = WorkState.Showing;

				// Makes the next Show call set up the label for this message once before rolling
				// it.
				isInitShow = false;

				if(container != null)
				{
					container.SetActive(true);
				}
			}
			else if(container != null)
			{
				container.SetActive(false);
			}
			break;
		}
	}

	bool Show(ChatInfo msg)
	{
		if(noticeLabel == null || msg == null) return false;

		if(isInitShow == false)
		{
			InitShow(msg);
			isInitShow = true;
		}

		Vector3 pos = noticeLabel.rootTransform.localPosition;
		if(pos.x < destPositionX)
		{
			return true;
		}
		// At 150 units per second, rolling 300 units takes 2 seconds.
		float move = C_RollSpeed * Time.deltaTime;
		noticeLabel.rootTransform.localPosition = new Vector3(pos.x - move, pos.y, pos.z);
		return false;
	}

	void InitShow(ChatInfo msg)
	{
	}

	void ChangeToNextMsg()
	{
		// Removes the finished message by reference; the next head gets a fresh show count and
		// another one-second gap.
		mTask.Remove(currentShow);
		
		if(mTask.Count > 0)
		{
			currentShow = mTask[0];

			leftShowCount = C_ShowTimes;

			mState = WorkState.Waitting;
		}
		else
		{
			if(container != null) container.SetActive(false);

			currentShow = null;

			mState = WorkState.Sleeping;
		}
	}

	void AddTaskRange(IEnumerable<ChatInfo> collection)
	{
		if(collection == null) return;

		foreach(ChatInfo msg in collection)
		{
		}
	}

	void GetMessage()
	{
	}
}
