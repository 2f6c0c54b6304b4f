using UnityEngine;
using Lidgren.Network;
using Shark;
using Shark.Net;
using Shark.Data;
using GF_CS_Protocol;
using GF_CS_MessageStruct;

/// <summary>
/// This reply is received and ignored.
/// </summary>
public class GC_AnswerGuildDinnerQuestion_RetHandler 
{
    static public void Execute(object msg, NetConnection conn)
    {
    }
}
