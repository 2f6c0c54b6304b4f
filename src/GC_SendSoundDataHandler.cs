/*
 * Stores voice data from the server in the chat record under its guid. If that guid is the sound
 * currently waiting to play, it plays the PCM data and fires EEvent_Play_Sound_End with the guid.
 * The data is stored first, so it is already in the record by the time playback starts.
 */
using Shark;
using UnityEngine;
using ixlavo.hotfix;
class GC_SendSoundDataHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		Shark.GC_DispatchEventList.GC_SendSoundData _msg = msg as Shark.GC_DispatchEventList.GC_SendSoundData;
		if (_msg == null)
		{
			return;
		}
		ChatManager chatManager = GameManager.gameManager.ChatManager;
		if(chatManager == null)
		{
			return;
		}
		//添加到聊天记录
		chatManager.AddChatSoundData(_msg.SoundDataGuid, _msg.SoundData);
		//正在播放的语音
        if (chatManager.PlayingSoundGuid == _msg.SoundDataGuid)
        {
            // Playback and the end event both happen only when the guid matches PlayingSoundGuid.
            chatManager.playPcmAudioWithData(_msg.SoundData, _msg.SoundDataGuid);
            CEventManager.Instance.FireEvent(EEventType.EEvent_Play_Sound_End, _msg.SoundDataGuid);
        }
	}
}
