/*
 * Receives the reply to a guild dinner answer and does nothing with it.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_AnswerGuildDinnerQuestion_RetHandler 
{
    static public void Execute(object msg, NetConnection conn)
    {
    }
}
