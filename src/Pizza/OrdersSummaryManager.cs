/*
 * Keeps the list of scored orders. CollectOrderSummary scores a finished pizza through its
 * scorable components, closes its order, stamps the current day, appends the result to the in-memory history and
 * raises OnCollectOrder, which PizzaAchievementsManager listens to. The nested save pack stores
 * either today's orders or the most recent configured number of orders, and after loading it hands
 * its list back through OverrideHistory. Initialize registers the manager for saving. Deinitialize
 * unregisters it and empties the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pizza
{
    public class OrdersSummaryManager : ISaveable
    {
        public bool SaveInDefaultSave => false;
        public int SavePriority => 0;

        [Serializable]
        public class OrdersSummaryManagerSave : ISavePack
        {
            public List<OrderSummaryData> History;

            /// <summary>
            /// Runs after the pack is read. The loaded list goes to the manager held by the
            /// PizzaService, and nothing happens if that service or its manager is absent.
            /// </summary>
            public void AfterLoad()
            {
                if (Game.Services.TryGetService(out PizzaService pizzaService))
                {
                    pizzaService.OrdersSummaryManager?.OverrideHistory(History);
                }
            }

            public void BeforeSave()
            {
            }

            /// <summary>
            /// Always reports no binary payload, so everything saved travels in History.
            /// </summary>
            public bool BinaryData(out int id, out byte[] data)
            {
                id = int.MinValue;
                data = null;
                return false;
            }

            public void DeserializeBinary(Dictionary<int, byte[]> data)
            {
            }

            /// <summary>
            /// Fills History from the manager at save time and returns the pack itself, so
            /// SaveYourself can create and fill a pack in one expression.
            /// </summary>
            public ISavePack Set(OrdersSummaryManager ordersSummaryManager)
            {
                History = ordersSummaryManager.GetArchivedOrdersSaveData();
                return this;
            }
        }
        
        public void Initialize()
        {
            Game.SaveLoadManager.RegisterToSave(this);
        }
        
        public void Deinitialize()
        {
            Game.SaveLoadManager.UnregisterFromSave(this);
            history.Clear();
        }

        public ISavePack SaveYourself()
        {
            return new OrdersSummaryManagerSave().Set(this);
        }

        public event Action<PizzaOrder, OrderSummaryData, PizzaBase> OnCollectOrder;

        public OrderSummaryData CollectOrderSummary(PizzaBase pizzaBase, PizzaOrder pizzaOrder)
        {
            var scores = CollectScore(pizzaBase, pizzaOrder);
            var summary = new OrderSummaryData
            {
                Day = Game.CurrentPizzaGameService.PizzaTime.CurrentDay,
                Score = scores,
                PizzaOrder = pizzaOrder
            };
            Game.CurrentPizzaGameService.OrdersManager.CloseOrder(pizzaOrder);
            // The order is added before the phone is notified and the event is raised so that
            // handlers reading GetHistory, such as the phone and the streak checks, already see it.
            history.Add(summary);
            Game.KitchenServices.MobileNotifications?.Notify<GUI.PhoneUI.ArchivedOrderSummaryView>();
            OnCollectOrder?.Invoke(pizzaOrder, summary, pizzaBase);
            return summary;
        }
        
        private List<OrderSummaryDataScoreCell> CollectScore(PizzaBase pizzaBase, PizzaOrder pizzaOrder)
        {
            var scores = new List<OrderSummaryDataScoreCell>();

            foreach (var component in pizzaBase.ScorableComponents)
            {
                var cell = component.GetScore(pizzaOrder);
                // Keeps one cell per source type. A later component with a type already scored is
                // logged and dropped, so the first one wins.
                if (scores.Any(x => x.SourceType == cell.SourceType))
                {
                    UnityEngine.Debug.LogError("Multiply IScorablePizzaComponent source type component");
                    continue;
                }
                scores.Add(cell);
            }
            
            return scores;
        }

        public void OverrideHistory(List<OrderSummaryData> historyList)
        {
            // A null list is ignored and the current history stays. Otherwise the given list
            // itself becomes the history.
            if (historyList != null)
            {
                history = historyList;
            }
        }

        public List<OrderSummaryData> GetArchivedOrdersSaveData()
        {
            var result = GetOrdersByDay(Game.CurrentPizzaGameService.PizzaTime.CurrentDay);
            // With a configured count of 10: if today has 3 orders, the last 10 orders from any
            // days are saved; if today has 12, all 12 of today's are saved.
            if (result.Count < Game.Configurations.Pizza.Constants.PizzaOrdersConstants.NumberOfOrdersToShowInHistory)
            {
                return GetHistory(Game.Configurations.Pizza.Constants.PizzaOrdersConstants.NumberOfOrdersToShowInHistory);
            }
            else
            {
                return result;
            }
        }

        public List<OrderSummaryData> GetOrdersByDay(int dayNumber)
        {
            var result = new List<OrderSummaryData>();
            foreach (var summary in history)
            {
                if (summary.Day == dayNumber)
                {
                    result.Add(summary);
                }
            }
            return result;
        }
        
        public List<OrderSummaryData> GetHistory(int numberOfLastOrders = 0)
        {
            var result = new List<OrderSummaryData>();
            // Zero, or a count larger than the history, returns a copy of all of it. Otherwise it
            // returns the tail: with 12 orders and 4 requested it skips 8 and returns the last 4
            // in their original order.
            if (numberOfLastOrders == 0 || history.Count < numberOfLastOrders)
            {
                history.ForEach(x => result.Add(x));
            }
            else
            {
                history.Skip(history.Count - numberOfLastOrders).ToList().ForEach(x => result.Add(x));
            }

            return result;
        }
        
        protected List<OrderSummaryData> history = new List<OrderSummaryData>();
    }
}
