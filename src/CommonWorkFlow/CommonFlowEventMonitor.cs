/*
 * Specializes the event monitor to CEventObj payloads and exposes its operations under DB-prefixed
 * names, each forwarding unchanged to the base method. DisallowMultipleComponent keeps one such
 * monitor per GameObject. CEventObj carries a player id, a key name and a Callback for listeners
 * to use.
 */
using UnityEngine;

namespace CommonWorkFlow
{
    /// <summary>
    /// 事件功能组件
    /// </summary>
    [DisallowMultipleComponent]
    public class CommonFlowEventMonitor : CEventMonitor<CEventObj>, IEventMonitor<CEventObj>
    {
        public void AddDBEventListener(string keyName, ListenerDel<CEventObj> listener)
        {
            this.AddEventListener(keyName, listener);
        }

        public void AddDBKeyEventListener(string keyName, ListenerDel<CEventObj> listener)
        {
            this.AddKeyEventListener(keyName, listener);
        }

        public void DispatchDBEvent(string keyName, CEventObj CEventObj)
        {
            // Dispatch and invoke reach base methods with identical behaviour, so callers may use
            // either.
            this.DisPatchEvent(keyName, CEventObj);
        }

        public void InvokeDBEvent(string keyName, CEventObj CEventObj)
        {
            this.InvokeEvent(keyName, CEventObj);
        }
        public bool HasDBEventListent(string keyName)
        {
            return this.HasEventListener(keyName);
        }

        public void RemoveDBEventListener(string keyName, ListenerDel<CEventObj> listener)
        {
            this.RemoveEventListener(keyName, listener);
        }
    }

    /// <summary>
    /// Plain data carrier passed to listeners; the monitor neither fills nor reads its fields.
    /// </summary>
    public class CEventObj
    {
        /// <summary>
        /// PlayerID
        /// </summary>
        public int PlayerID;
        public string KeyName;
        /// <summary>
        /// 回调
        /// </summary>
        public Callback EventType0;
    }
}
