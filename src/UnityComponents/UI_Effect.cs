/*
 * Shows and hides a target object with a DOTween scale or local-position animation, and keeps a
 * group of such effects exclusive. Start records the target's initial scale and position as the
 * hidden state. DoScale or DoPosition flips the active flag and tweens toward the target or back.
 * Each then snaps every effect in off_Other_Effect to its recorded state and hides it through
 * Recover.
 */
using DG.Tweening;
using UnityEngine;
using static DG.Tweening.DOTweenModuleUI;
using static MyTool.Tools.MyTools;

namespace MyTool.UnityComponents
{
    /// <summary>
    /// 注意UI的坐标都是以屏幕的中心为准
    /// </summary>
    public class UI_Effect : MonoBehaviour
    {
        [System.Serializable]
        public class UI_EffectScale { [SerializeField] public Vector3 targetScale; [HideInInspector]public Vector3 oldScale; }
        [System.Serializable]
        public class UI_EffectPosition { [SerializeField] public Vector3 targetPosition; [HideInInspector] public Vector3 oldPosition; }
        public GameObject targetObj;
        public bool active;
        public float time = 0.15f;
        public UI_Effect[] off_Other_Effect;
        public UI_EffectScale UES;
        public UI_EffectPosition UEP;
        Vector3 recoverScale;
        Vector3 recoverPosition;

        private void Start()
        {
            recoverScale = targetObj.transform.localScale;
            recoverPosition = targetObj.transform.localPosition;
            if (UES != null)
            {
                UES.oldScale = recoverScale;
            }
            if (UEP != null)
            {
                UEP.oldPosition = recoverPosition;
            }
        }

        /// <summary>
        /// Snaps without a tween. Only the transform parts whose settings object exists are
        /// restored, and then the object and the flag are set to the given state.
        /// </summary>
        public void Recover(bool active)
        {
            if (UES != null)
            {
               targetObj.transform.localScale = recoverScale;
            }
            if (UEP != null)
            {
                targetObj.transform.localPosition = recoverPosition;
            }
            targetObj.SetActive(active);
            this.active = active;
        }
       public void DoScale()
        {
            active = !active;
            if (active)
            {
                targetObj.SetActive(active);
                //采用DoTween插件,变化的目标物体,目标缩放大小, 变化用时
                targetObj.transform.DOScale(UES.targetScale, time);
            }
            else
            {
                // The completion callback reads active when the tween ends. If DoScale is called
                // again before then, the object keeps the newer state instead of being hidden.
                targetObj.transform.DOScale(UES.oldScale, time).onComplete = () => { targetObj.SetActive(active); };
            }
            // Runs on every toggle, opening or closing, so the linked effects are hidden either
            // way.
            for (int i = 0; i < off_Other_Effect.Length; i++)
            {
                off_Other_Effect[i].Recover(false);
            }
        }
        public void DoPosition()
        {
            active = !active;
            if (active)
            {
                targetObj.SetActive(active);
                //采用DoTween插件,变化的目标物体,目标坐标大小, 变化用时
                targetObj.transform.DOLocalMove(UEP.targetPosition, time);
            }
            else
            {
                // As in the scale case, the object is hidden only if active is still false when
                // the move finishes.
                targetObj.transform.DOLocalMove(UEP.oldPosition, time).onComplete = () => { targetObj.SetActive(active); };
            }
            for (int i = 0; i < off_Other_Effect.Length; i++)
            {
                off_Other_Effect[i].Recover(false);
            }
        }
    }
}
