/*
 * One stage result of an order's score in the result UI: passed or not, and what it shows while
 * hovered. Hovering calls the result's hover handlers with the element.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza
{
    public class PizzaOrderResultElement : MonoBehaviour
    {
        [SerializeField] private Image passedImage;
        [SerializeField] private Image failedImage;

        public ResultUIData Data { get; private set; }

        public class ResultUIData
        {
            /// <summary>
            /// 1 for a passed stage, 0 for a failed one.
            /// </summary>
            public int Result { get; }
            public Action<PizzaOrderResultElement> OnHover { get; }
            public Action<PizzaOrderResultElement> OnHoverExit { get; }

            public ResultUIData(int result, Action<PizzaOrderResultElement> onHover, Action<PizzaOrderResultElement> onHoverExit)
            {
                Result = result;
                OnHover = onHover;
                OnHoverExit = onHoverExit;
            }
        }

        public void SetData(ResultUIData data)
        {
            Data = data;
            passedImage.enabled = data.Result == 1;
            failedImage.enabled = data.Result != 1;
        }

        public void PointerEnter() => Data?.OnHover?.Invoke(this);

        public void PointerExit() => Data?.OnHoverExit?.Invoke(this);
    }
}
