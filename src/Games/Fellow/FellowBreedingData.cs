/*
 * Holds the state of one fellow breeding session. The remaining time is derived from
 * BreedingLeftTime minus the seconds elapsed since LastCurTime, both measured against Unity's
 * realtimeSinceStartup. Callers run GetBreedingLeftTime to refresh the cached leftTime that
 * GetLeftTime then formats.
 */
using Shark;

namespace Games.Fellow
{
	/// <summary>
	/// 伴侣配种时的信息
	/// </summary>
	public class FellowBreedingData
	{
		private ulong targetGuid;
		private ulong ownerFellowGuid;
		private ulong partnerFellowGuid;
		private int partnerFellowDataId;
		private int breedingLeftTime;
		private int lastCurTime;
		private int leftTime;
		private int isHaveNotReceiveChild;
		private bool isBreeding;

		public ulong TargetGuid { set { targetGuid = value; } get { return targetGuid; } }		//目的伴侣的id

		public ulong OwnerFellowGuid { set { ownerFellowGuid = value; } get { return ownerFellowGuid; } }		//主人伴侣的id

		public ulong PartnerFellowGuid { set { partnerFellowGuid = value; } get { return partnerFellowGuid; } }		//对方伴侣的id

		public int PartnerFellowDataId { set { partnerFellowDataId = value; } get { return partnerFellowDataId; } }

		public int LastCurTime  {get { return lastCurTime; } set { lastCurTime = value; } }

		public int BreedingLeftTime { get { return breedingLeftTime; } set { breedingLeftTime = value; } }	  //配种结束剩余时间

		public bool IsBreeding { get { return isBreeding; } set { isBreeding = value; } } //是否已经配种

		public int IsHaveNotReceiveChild { get { return isHaveNotReceiveChild; } set { isHaveNotReceiveChild = value; } } //是否有还没领的子代，0否1是

		public int LeftTime { get { return leftTime; } set { leftTime = value; } } //配种的剩余时间

		public void SetTargetGuid(ulong targetGuid)
		{
			this.targetGuid = targetGuid;
		}

		public void SetOwnerFellowGuid(ulong ownerFellowGuid)
		{
			this.ownerFellowGuid = ownerFellowGuid;
		}

		public void SetPartnerFellowGuid(ulong partnerFellowGuid)
		{
			this.partnerFellowGuid = partnerFellowGuid;
		}

		public void SetPartnerFellowDataId(int partnerFellowDataId)
		{
			this.partnerFellowDataId = partnerFellowDataId;
		}

		/// <summary>
		/// Clamps a negative cached value to 0 in the field itself before formatting it.
		/// </summary>
		public string GetLeftTime()
		{
			if (leftTime <= 0)
			{
				leftTime = 0;
			}

			return ixlavo.hotfix.Utils.GetTimeDiffFormatString(leftTime);
		}

		public int GetBreedingLeftTime()
		{
			// Elapsed time is truncated to whole seconds. With BreedingLeftTime 600, LastCurTime
			// 100 and realtime 160.7, the elapsed time is 60, so the result is 540. The result is
			// stored in leftTime and never drops below 0.
			leftTime = BreedingLeftTime - ((int)UnityEngine.Time.realtimeSinceStartup - LastCurTime);
			if (leftTime < 0)
			{
				leftTime = 0;
			}
			return leftTime;
		}

		public void DecTime()
		{
			BreedingLeftTime--;
		}

		/// <summary>
		/// Leaves targetGuid, isHaveNotReceiveChild and all time fields unchanged.
		/// </summary>
		public void cleanAllData()
		{
			ownerFellowGuid = 0;
			partnerFellowDataId = 0;
			partnerFellowGuid = 0;
			isBreeding = false;
		}

		/// <summary>
		/// Only the owner side is reset, and the partner fields are kept.
		/// </summary>
		public void cleanMyData()
		{
			ownerFellowGuid = 0;
			isBreeding = false;
		}
	}
}
