/*
 * Maps a message's runtime type to a single handler and invokes it. A type must be registered
 * before Dispatch can route messages of that type.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using UnityEngine;

namespace Shark
{
    class MessageDispatch
    {
        public delegate void MsgHandler(object msg, NetConnection user);
        Dictionary<Type, MsgHandler> m_DicHandler = new Dictionary<Type, MsgHandler>();

        public void RegisterHandler(Type t, MsgHandler handler)
        {
            // The indexer overwrites, so registering a type twice keeps only the last handler.
            m_DicHandler[t] = handler;
        }

        public bool Dispatch(object msg, NetConnection conn)
        {
            MsgHandler handler;
            // Lookup uses the exact runtime type, so a subclass of a registered type finds no
            // handler. A null msg throws here.
            if (m_DicHandler.TryGetValue(msg.GetType(), out handler))
            {
                try
                {
                    handler(msg, conn);
                    return true;
                }
                catch (Exception)
                {
                    // Rethrowing passes handler failures up to the caller, so true is returned
                    // only when the handler completes.
                    throw;
                }
            }
            else
            {
                Debug.LogError("Error!!! Message has no handler. Message = " + msg.GetType());
                return false;
            }
        }
    }
}
