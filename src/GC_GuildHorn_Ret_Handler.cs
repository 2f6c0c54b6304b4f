/// <summary>
/// Acts on Ret_Type. A value of 1 shows tip 3344 and closes UI 384. A value of 2 closes UI 384 and
/// opens UI 281. Any other value does nothing, and no data is stored in any case.
/// </summary>
public class GC_GuildHorn_Ret_Handler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildHorn_Ret gC_GuildHorn_Ret;
		if ((gC_GuildHorn_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildHorn_Ret)) == null)
			return;

        int retType = gC_GuildHorn_Ret.Ret_Type;
        switch (retType)
        {
            case 1:
                MessageTipManager.ShowTips(3344);

                UIManager.CloseUI(384, true, false, null);

                break;

            case 2:
                UIManager.CloseUI(384, true, false, null);

                UIManager.ShowUI(281);

                break;

            default:
                break;
        }

	}
}
