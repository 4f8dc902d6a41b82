/*
 * The base of a recipe component's steps. A step takes products and the prep work of earlier steps
 * and gives its result products; the editor offers it the products it can take. Prepare puts the
 * step in its component, mends its data and counts its result. A step's instructions, workload
 * and work time describe it to the player.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RecipesComponentData
{
    [Serializable]
    public class Action
    {
        protected List<int> availableProducts = new List<int>();
        protected List<ProductPartStats> previousPrepwork = new List<ProductPartStats>();

        public List<ProductPartStats> InputProducts = new List<ProductPartStats>();
        public List<ProductPartStats> InputPrepWork = new List<ProductPartStats>();
        public List<ProductPartStats> ResultProducts = new List<ProductPartStats>();

        public List<Action> AllActionsInComponent { get; private set; } = new List<Action>();
        public int ThisActionIndex { get; private set; }

        public virtual List<int> AvailableProducts
        {
            get => availableProducts;
            set => availableProducts = value;
        }

        public virtual List<ProductPartStats> PreviousPrepWork
        {
            get => previousPrepwork;
            set => previousPrepwork = value;
        }

        public void Prepare(List<Action> allActionsInComponent, int thisActionIndex)
        {
            AllActionsInComponent = allActionsInComponent;
            ThisActionIndex = thisActionIndex;
            CheckForInconsistencies();
            CountResult();
        }

        public void AddProduct(ProductPartStats product)
        {
            InputProducts.Add(product);
            OnProductAdded();
        }

        public void RemoveProduct(int index)
        {
            InputProducts.RemoveAt(index);
            OnProductRemoved(index);
        }

        /// <summary>
        /// By default a step passes its products and prep work on unchanged.
        /// </summary>
        public virtual void CountResult()
        {
            ResultProducts = InputProducts.Union(InputPrepWork).Select(product => product.Clone()).ToList();
        }

        public virtual List<InstructionPart> GetInstructions()
        {
            return new List<InstructionPart>();
        }

        public virtual float GetWorkLoad()
        {
            return 0f;
        }

        public virtual float GetWorkTime(out float freeTime)
        {
            freeTime = 0f;
            return 0f;
        }

        protected virtual void OnProductAdded()
        {
        }

        protected virtual void OnProductRemoved(int index)
        {
        }

        protected virtual void CheckForInconsistencies()
        {
            InputProducts ??= new List<ProductPartStats>();
            InputPrepWork ??= new List<ProductPartStats>();
            ResultProducts ??= new List<ProductPartStats>();
        }
    }
}
