/*
 * Handles the login reply. It always stores the session and marks the network as logged in. For a
 * forbidden account or a login queue, it then opens an OK box whose close callback resets
 * NetworkSystem.
 */
using Shark;
using Lidgren.Network;

public class GCLoginRetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_LOGIN_RET rec = msg as Shark.GC_LOGIN_RET;

        if (rec == null)
            return;

        // These are set before the result check, so they hold even when the reply reports a
        // forbidden account or a queue.
        NetworkSystem.Instance.Session = rec.session;
        NetworkSystem.Instance.IsLogin = true;

        if (rec.result == (int)EConstDefineLoginRetCode.ELRC_ACCOUNT_FORBID)
        {
            string title = StrDictionary.GetClientDictionaryString("#{30620}");
            string NotShow = StrDictionary.GetClientDictionaryString("#{11153}");
            MessageBoxLogic.OpenOKBox(title, null, CloseMsgBox, NGUIText.Alignment.Center, NotShow, -1, null);
        }
        else if (rec.result == (int)EConstDefineLoginRetCode.ELRC_LOGIN_QUEUE)
        {
            // Example: WaitSec 90 and QueuePos 2 give 90 * 3 / 60 = 4 minutes; a result under 1 is
            // shown as 1.
            int time = rec.WaitSec * (rec.QueuePos + 1) / 60;
            string title = StrDictionary.GetClientDictionaryString("#{30621}", rec.QueuePos, time > 0 ? time : 1);
            string NotShow = StrDictionary.GetClientDictionaryString("#{11153}");
            MessageBoxLogic.OpenOKBox(title, null, CloseMsgBox, NGUIText.Alignment.Center, null, -1, null);
        }
    }

    public static void CloseMsgBox()
    {
        NetworkSystem.Instance.Reset();
    }
}
