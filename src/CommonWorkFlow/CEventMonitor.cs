/*
 * Keeps a map from string keys to multicast ListenerDel<T> delegates on a Unity component.
 * AddEventListener appends a listener once per key, while AddKeyEventListener replaces every
 * listener under a key with one. RemoveEventListener detaches a listener and drops the key when
 * none remain. DisPatchEvent and InvokeEvent both call every listener under the key synchronously
 * with the key and payload, and do nothing for an unknown key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CommonWorkFlow
{
    /// <summary>
    /// 事件监视器
    /// </summary>
    public class CEventMonitor<T> : MonoBehaviour
    {
        /// <summary>
        /// Each value is a combined delegate; RemoveEventListener deletes a key once its delegate
        /// becomes null.
        /// </summary>
        private readonly Dictionary<string, ListenerDel<T>> _listeners = new Dictionary<string, ListenerDel<T>>();
        /// <summary>
        /// 派发事件
        /// </summary>
        public void DisPatchEvent(string keyName, T cEventObj)
        {
            if (!_listeners.ContainsKey(keyName))
            {
                return;
            }

            // Listeners run in the order they were combined; an exception thrown by one stops the
            // rest and reaches the caller.
            _listeners[keyName](keyName, cEventObj);
        }
        /// <summary>
        /// 调用事件
        /// </summary>
        public void InvokeEvent(string keyName, T cEventObj)
        {
            if (!_listeners.ContainsKey(keyName))
            {
                return; //判定是否存在于字典，不存在返回
            }

            _listeners[keyName](keyName, cEventObj);
        }
        /// <summary>
        /// 是否有该事件监听
        /// </summary>
        public bool HasEventListener(string type)
        {
            return _listeners.ContainsKey(type);
        }
        /// <summary>
        /// 添加事件监听
        /// </summary>
        public void AddEventListener(string type, ListenerDel<T> listener)
        {
            if (_listeners.ContainsKey(type))//判定有无包含键
            {
                //循环事件执行列表
                Delegate[] temp = _listeners[type].GetInvocationList();
                // Delegate equality compares target and method, so the same method on the same
                // object is not added twice, while the same method on another object is added.
                for (int i = 0, max = temp.Length; i < max; i++)
                {
                    //判定监听是否存在
                    if (listener == temp[i] as ListenerDel<T>)
                    {
                        //仅记录一次
                        return;
                    }
                }
                //字典添加监听
                _listeners[type] = (ListenerDel<T>)Delegate.Combine(_listeners[type], listener);
            }
            else
            {
                //字典添加监听
                _listeners.Add(type, listener);
            }
        }
        public void AddKeyEventListener(string type, ListenerDel<T> listener)
        {
            if (_listeners.ContainsKey(type))//判定有无包含键
            {
                // Overwrites the whole chain, silently dropping listeners added earlier under this
                // key.
                _listeners[type] = listener;
            }
            else
            {
                _listeners.Add(type, listener);
            }
        }
        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveEventListener(string type, ListenerDel<T> listener)
        {
            if (!_listeners.ContainsKey(type))
            {
                return;   //判定是否存在于字典，不存在返回
            }
            //从字典中找到监听列表，并拿出来监听的事件，添加为可执行事件
            Delegate[] temp = _listeners[type].GetInvocationList();
            // The scan makes removal of an absent listener a no-op, leaving the chain untouched.
            for (int i = 0, max = temp.Length; i < max; i++)
            {
                //判定监听是否存在
                if (listener == temp[i] as ListenerDel<T>)
                {
                    //将这个事件移除
                    _listeners[type] = (ListenerDel<T>)Delegate.Remove(_listeners[type], listener);
                    break;
                }
            }
            // Delegate.Remove returns null after the last listener goes, and the key is then
            // removed so HasEventListener reports false.
            if (_listeners[type] == null)
            {
                _listeners.Remove(type);
            }
        }
    }
}
