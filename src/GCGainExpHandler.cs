/*
 * Applies an experience-gain message to the main player's pooled attribute data and notifies
 * listeners through CEventManager. Non-normal gain types show a money tip. Unless the message
 * marks a level seal, CurExp grows by ExpGain and the change events fire. Normal-type gains also
 * fire the two gold-grab events.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;


public class GCGainExpHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
		Shark.GC_DispatchEventList.GC_GainExp Msg = msg as Shark.GC_DispatchEventList.GC_GainExp;
        if (Msg == null)
        {
           return;
        }

		// The type decides which extra path runs: any type except EXP_TYPE_PLAYER_NORMAL shows the
		// tip, and a normal gain fires the events at the end instead.
		if (Msg.ExpType != (int)GAIN_EXP_TYPE.EXP_TYPE_PLAYER_NORMAL)
		{
            MessageTipManager.ShowMoneyTips(StrDictionary.GetClientDictionaryString("#{1672003}"), "gold_004", 7, Msg.ExpGain);
		}

        // An absent IsLevelSeal counts as unsealed, so only a specified true blocks the add.
        // Example: CurExp 500 with ExpGain 30 becomes 530, which is sent together with MaxExp.
        if (!Msg.IsLevelSealSpecified || !Msg.IsLevelSeal)
        {
            GameManager.gameManager.PlayerDataPool.AttrData.CurExp += Msg.ExpGain;
            CEventManager.Instance.FireEvent(EEventType.EXP_CHANGE, GameManager.gameManager.PlayerDataPool.AttrData.CurExp, GameManager.gameManager.PlayerDataPool.AttrData.MaxExp);
            CEventManager.Instance.FireEvent(EEventType.EET_ExpLabelUpdate);
            CEventManager.Instance.FireEvent(EEventType.ENERGY_CHANGE);
            CEventManager.Instance.FireEvent(EEventType.GAIN_NORMAL_TREASURE, (long)Msg.ExpGain);
        }
       
		if (Msg.ExpType == (int)GAIN_EXP_TYPE.EXP_TYPE_PLAYER_NORMAL)
		{
            CEventManager.Instance.FireEvent(EEventType.ACTIVITY_GRAP_GOLD, (long)Msg.ExpGain);
            CEventManager.Instance.FireEvent(EEventType.UPDATE_GRAP_GOLD_VALUE, (long)Msg.ExpGain);
		}
    }
}
