using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace MyTool.Tools
{
    public static class MyTools
    {
        #region 定时器
        /// <summary>
        /// 定时器
        /// </summary>
        /// <param name="TimeCount">延时总时间</param>
        /// <param name="secondCallback">每秒执行的回调</param>
        /// <param name="overCallback">时间到后执行的回调</param>
        public static Tween Timer(float TimeCount, CallbackFloat secondCallback, Action overCallback)
        {
            // Each call gets its own captured counter, so timers running at the same time share no
            // state.
            var StartTimeCount = 0f;
            var SecondCount = 0;
            // Tweens the seconds passed from 0 to TimeCount over TimeCount seconds; Timer(3, ...)
            // calls secondCallback with 1, 2 and 3, then overCallback after 3 s. It runs on scaled
            // time, so it stops while Time.timeScale is 0.
            return DOTween.To(() => StartTimeCount, a =>
            {
                StartTimeCount = a;
                while (SecondCount < (int)a) secondCallback?.Invoke(++SecondCount);
            }, TimeCount, TimeCount)
            .OnComplete(() =>
            {
                overCallback?.Invoke();
            });
        }
        /// <summary>
        /// 定时器,循环版本
        /// </summary>
        public static Tween TimerLoop(float TimeCount, Callback callback)
        {
            var StartTimeCount = 0f;
            // SetLoops(-1) repeats forever and OnStepComplete fires every cycle, e.g. every 2 s
            // for TimeCount 2. Kill the returned tween to stop it.
            return DOTween.To(() => StartTimeCount, a => StartTimeCount = a, TimeCount, TimeCount)
                .OnStepComplete(() =>
                {
                    callback?.Invoke();
                })
                .SetLoops(-1);
        }
        /// <summary>
        /// 定时器
        /// </summary>
        /// <param name="TimeCount">延时总时间</param>
        /// <param name="action">时间到后执行的回调</param>
        public static Tween Timer(float TimeCount, Action action)
        {
            var StartTimeCount = 0f;
            return DOTween.To(() => StartTimeCount, a => StartTimeCount = a, TimeCount, TimeCount)
            .OnComplete(() =>
            {
                action?.Invoke();
            });
        }
        /// <summary>
        /// 定时器,循环版本
        /// </summary>
        public static Tween TimerLoop(float TimeCount, Action action)
        {
            var StartTimeCount = 0f;
            return DOTween.To(() => StartTimeCount, a => StartTimeCount = a, TimeCount, TimeCount)
                .OnStepComplete(() =>
                {
                    action?.Invoke();
                })
                .SetLoops(-1);
        }
        #endregion
        #region Unity射线
        /// <summary>
        /// Extension form of Physics.Raycast; the LayerMask is passed on as its int bitmask.
        /// </summary>
        public static bool Raycast(this Ray ray, out RaycastHit hit, float distance, LayerMask layerMask)
        {
            return Physics.Raycast(ray, out hit, distance, layerMask);
        }
        #endregion
    }
}
