/*
 * Turns a UI element into a pointer-driven button. Each handler checks IsEnable first, then plays
 * optional feedback, then invokes the listeners in the matching Cellbacks holder. Press and
 * release tween the transform between the scale captured in Start and 1.1 times it, and can fade
 * the Graphic to downColor and back. Enter and exit reuse the same scale tween when their flags
 * are set. Listeners are added through the SetOn methods and dropped by ClearAllEvents.
 */
using DG.Tweening;
using MyTool.Tools;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyTool.UnityComponents
{
    public class UI_Click : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IDragHandler, IUIClickable
    {
        /// <summary>
        /// Subclasses can override this to add conditions. By default it only mirrors interactable,
        /// and every pointer handler returns early when it is false.
        /// </summary>
        protected virtual bool IsEnable { get { return interactable; } }
        public bool interactable = true;

        #region 输入参数

        public bool effect = true;
        public bool effectEnter = false;//产生指针进入游戏对象效果
        public bool effectExit = false;//产生指针推出游戏对象效果
        public bool music = false;
        public bool color = false;
        public Color downColor = Color.white;

        #endregion
        /// <summary>
        /// Wraps one Callback so each pointer event gets its own serialized listener list. A new
        /// instance starts with an empty Callback.
        /// </summary>
        [Serializable] public class Cellbacks
        {
            public Callback cellback = new Callback();
        }
        public AudioSource customAudioSource;
        public AudioClip customAudioClip;
        [HideInInspector] public Graphic target;
        /// <summary>
        /// Click, down and up store the event here before the enable check, so it holds the latest
        /// of those events even while the component is disabled. Enter, exit and drag leave it
        /// unchanged.
        /// </summary>
        [HideInInspector] public PointerEventData PointerEventData;
        [Space] public Cellbacks Action_OnPointerClick;
        [Space] public Cellbacks Action_OnPointerDown;
        [Space] public Cellbacks Action_OnPointerUp;
        [Space] public Cellbacks Action_OnPointerEnter;
        [Space] public Cellbacks Action_OnPointerExit;
        [Space] public Cellbacks Action_OnDrag;
        private Graphic graphic;
        private Vector3 initScale;
        private Vector3 tweenToScale;
        float alphaValue;
        Tweener tweener;
        Transform zoomTargetTrans;
        Color initColor;//记录初始颜色，关闭时用来进行还原
        /// <summary>
        /// Expects a Graphic on this GameObject, because its color is read at once as the rest
        /// color. When music is on and no source is assigned, an AudioSource is added so
        /// OnPointerClick can play customAudioClip.
        /// </summary>
        void Awake()
        {
            graphic = graphic == null ? gameObject.GetComponent<Graphic>() : graphic;
            initColor = graphic.color;
            zoomTargetTrans = transform;
            if (music)
            {
                customAudioSource = customAudioSource == null ? gameObject.AddComponent<AudioSource>() : customAudioSource;
            }
        }

        /// <summary>
        /// Captures the current local scale as the rest size and derives the pressed size, e.g.
        /// (1,1,1) becomes (1.1,1.1,1.1). Call it again after changing the scale from outside, or
        /// release and exit tweens will return to the old value.
        /// </summary>
        public void ResetScale()
        {
            initScale = transform.localScale;
            tweenToScale = initScale * 1.1f;
        }

        public virtual void SetInteractable(bool interactable)
        {
            this.interactable = interactable;
        }

        /// <summary>
        /// Replaces every holder, and with it its Callback, so all listeners added through the
        /// SetOn methods are dropped.
        /// </summary>
        public void ClearAllEvents()
        {
            Action_OnPointerEnter = new Cellbacks();
            Action_OnPointerExit = new Cellbacks();
            Action_OnDrag = new Cellbacks();
            Action_OnPointerClick = new Cellbacks();
            Action_OnPointerDown = new Cellbacks();
            Action_OnPointerUp = new Cellbacks();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            PointerEventData = eventData;
            if (!IsEnable) return;
            // A release that ends a drag does not count as a click, so neither the sound nor the
            // click listeners fire.
            if (eventData.dragging) return;
            if (music)
                customAudioSource.PlayOneShot(customAudioClip);
            Action_OnPointerClick.cellback?.Invoke();
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            PointerEventData = eventData;
            if (IsEnable == false)
                return;
            if (effect)
            {
                // Down, up, enter and exit share this one tweener. Killing the running scale tween
                // stops it from fighting the new one, and SetUpdate(true) lets the tween run even
                // while Time.timeScale is 0.
                tweener?.Kill();
                tweener = zoomTargetTrans.DOScale(tweenToScale, 0.15f).SetUpdate(true);
            }
            if (color)
            {
                graphic.DOColor(downColor, .15f);
            }
            Action_OnPointerDown.cellback?.Invoke();
        }
        //GetColor() 是一个自定义方法，用于获取颜色对象的颜色大小值  
        Color GetColor()
        {
            return graphic.color;
        }
        //, SetColor() 是一个自定义方法，用于设置颜色对象的颜色大小值。非常灵活的设置，很方便。 
        void SetColor(Color color)
        {
            graphic.color = color;
        }
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            PointerEventData = eventData;
            if (IsEnable == false)
                return;
            if (effect)
            {
                tweener?.Kill();
                tweener = zoomTargetTrans.DOScale(initScale, 0.15f).SetUpdate(true);
            }
            if (color)
            {
                // Fades back to the color recorded in Awake, not to whatever color the Graphic had
                // when pressed.
                graphic.DOColor(initColor, .15f);
            }
            Action_OnPointerUp.cellback?.Invoke();
        }
        protected virtual void Start()
        {
            ResetScale();
        }
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            if (IsEnable == false) return;
            if (effectEnter)
            {

                tweener?.Kill();
                // Hover grows to the same enlarged size as a press, through the shared tweener.
                tweener = zoomTargetTrans.DOScale(tweenToScale, 0.15f).SetUpdate(true);
            }


            Action_OnPointerEnter.cellback?.Invoke();
        }
        public virtual void OnPointerExit(PointerEventData eventData)
        {
            if (IsEnable == false) return;
            if (effectExit)
            {

                tweener?.Kill();
                tweener = zoomTargetTrans.DOScale(initScale, 0.15f).SetUpdate(true);
            }
            Action_OnPointerExit.cellback?.Invoke();
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (IsEnable == false) return;
            Action_OnDrag.cellback?.Invoke();
        }

        /// <summary>
        /// Adds to the click listeners rather than replacing them. ClearAllEvents is the only way
        /// here to remove them.
        /// </summary>
        public virtual void SetOnClick(UnityAction callback)
        {
            Action_OnPointerClick.cellback.AddListener(callback);
        }

        public void SetOnDown(UnityAction callback)
        {
            Action_OnPointerDown.cellback.AddListener(callback);
        }
        public void SetOnUp(UnityAction callback)
        {
            Action_OnPointerUp.cellback.AddListener(callback);
        }
        public void SetOnDrag(UnityAction callback)
        {
            Action_OnDrag.cellback.AddListener(callback);
        }
    }
}
