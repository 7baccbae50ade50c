using System;
using UnityEngine.Events;

namespace MyTool.Tools
{
    /// <summary>
    /// 无参回调,可在Inspector中配置
    /// </summary>
    [Serializable]
    public class Callback : UnityEvent
    {
    }
    /// <summary>
    /// 带float参数的回调
    /// </summary>
    [Serializable]
    public class CallbackFloat : UnityEvent<float>
    {
    }
}
