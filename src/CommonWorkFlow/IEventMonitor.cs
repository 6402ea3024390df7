namespace CommonWorkFlow
{
    /// <summary>
    /// 自定义逻辑代理
    /// </summary>
    public delegate void ListenerDel<T>(string keyName, T CEventObj);

    /// <summary>
    /// 事件处理类
    /// </summary>
    public interface IEventMonitor<T>
    {
        /// <summary>
        /// 是否有监听事件
        /// </summary>
        bool HasDBEventListent(string keyName);

        /// <summary>
        ///  调度监听事件
        /// </summary>
        void DispatchDBEvent(string keyName, T CEventObj);

        /// <summary>
        /// Listeners are registered and removed per key name; removing needs the same delegate
        /// instance that was added. Invoke is declared alongside Dispatch with the same signature,
        /// and the interface leaves any difference between them to the implementation.
        /// </summary>
        void InvokeDBEvent(string keyName, T CEventObj);

        /// <summary>
        /// 添加监听
        /// </summary>
        void AddDBEventListener(string keyName, ListenerDel<T> listener);

        /// <summary>
        /// 去除监听
        /// </summary>
        void RemoveDBEventListener(string keyName, ListenerDel<T> listener);
    }
}
