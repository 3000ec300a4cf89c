/*
 * Stacks UI canvases so that only the most recently shown one receives raycast input. Show hands
 * the canvas to the singleton manager, which saves the canvas's original sorting once. The manager
 * then moves the canvas onto a dedicated sorting layer with a counter-based order above every
 * earlier one, disables the previous top canvas's raycaster and enables this one. Hide restores
 * the saved sorting and re-enables whichever canvas is then on top.
 */
using Welrinor;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor {
    [RequireComponent(typeof(Canvas), typeof(GraphicRaycaster))]
    public class WelrinorBlockableCanvas : MonoBehaviour, IBlockableCanvas {
        private GraphicRaycaster raycaster;
        private Canvas myCanvas;

        private void Awake() {
            raycaster = GetComponent<GraphicRaycaster>();
            myCanvas = GetComponent<Canvas>();
        }

        public virtual void Show() {
            WelrinorBlockableCanvasManager.Instance.Add(this);
        }

        public virtual void Hide() {
            // Hide reaches the manager only when HasInstance is true, whereas Show always goes
            // through Instance.
            if (WelrinorBlockableCanvasManager.HasInstance) {
                WelrinorBlockableCanvasManager.Instance.Remove(this);
            }
        }

        void IBlockableCanvas.Active() {
            raycaster.enabled = true;
        }

        void IBlockableCanvas.DeActive() {
            raycaster.enabled = false;
        }

        bool IBlockableCanvas.IsBlockable() {
            return true;
        }

        SortOrder IBlockableCanvas.GetOrder() {
            return new SortOrder(myCanvas.sortingLayerName, myCanvas.sortingOrder);
        }

        void IBlockableCanvas.SetOrder(SortOrder val) {
            myCanvas.sortingOrder = val.sortingOrder;
            myCanvas.sortingLayerName = val.sortingLayer;
        }
    }

    public class SortOrder {
        public int sortingOrder;
        public string sortingLayer;

        public SortOrder(string layer, int order) {
            sortingLayer = layer;
            sortingOrder = order;
        }
    }

    public class WelrinorBlockableCanvasManager : WelrinorSingleton<WelrinorBlockableCanvasManager> {
        private const string LAYER_NAME = "WelrinorBlockableCanvas";
        /// <summary>
        /// This counter is only ever incremented, so each Add gets a higher order than every
        /// earlier one. The first Add gets 1 and the second gets 2, and re-showing the first then
        /// gives it 3.
        /// </summary>
        private int index = 0;
        private WelrinorStack<IBlockableCanvas> canvasList = new WelrinorStack<IBlockableCanvas>();
        private Dictionary<IBlockableCanvas, SortOrder> prevOrder = new Dictionary<IBlockableCanvas, SortOrder>();
        public void Add(IBlockableCanvas obj) {
            // If a re-added canvas is already on top, it is deactivated here and then reactivated
            // at the end of Add.
            if (!canvasList.IsEmpty() && obj.IsBlockable()) {
                canvasList.Peek().DeActive();
            }


            if (canvasList.Contains(obj)) {
                canvasList.Remove(obj);
            }

            // The original sorting is stored only on the first add, so re-showing a canvas does
            // not overwrite it with the managed layer's order.
            if (!prevOrder.ContainsKey(obj)) {
                prevOrder.Add(obj, obj.GetOrder());
            }

            obj.SetOrder(new SortOrder(LAYER_NAME, ++index));
            canvasList.Push(obj);
            obj.Active();
        }

        public void Remove(IBlockableCanvas obj) {
            obj.DeActive();
            if (prevOrder.ContainsKey(obj)) {
                obj.SetOrder(prevOrder[obj]);
                prevOrder.Remove(obj);
            }
            canvasList.Remove(obj);
            // The next canvas is reactivated only when the removed one is blockable, which mirrors
            // the deactivation in Add.
            if (!canvasList.IsEmpty() && obj.IsBlockable()) {
                canvasList.Peek().Active();
            }
        }
    }
}
