/*
 * Queues phone pop-ups and shows them one at a time: a counter-only entry per app, a new order, a
 * delivered order summary or a completed quest, each in its own panel with a matching phone
 * notification mode. QueueNotification either shows a pop-up at once, merges its count into an
 * entry already present, or appends it. UpdatePanel gets frame time from its caller and ages the
 * current pop-up. After hideNotificationAfterTime it either hides the panel or, after
 * renotifyDelay, swaps in the next queued pop-up. Opening a phone window drops the current pop-up
 * and the whole queue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Baking.GUI.PhoneUI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class OrdersNotificationPanel : MonoBehaviour, IPhoneNotificationPanel
    {
        [SerializeField] private float renotifyDelay = 0.25f;
        [SerializeField] private float fullViewNotifySpeed = 0.5f;
        [SerializeField] private float fullViewNotifyTime = 2.0f;
        [SerializeField] private RectTransform mainPanel;
        [SerializeField] private RectTransform newOrderPanel;
        [SerializeField] private RectTransform deliveredOrderPanel;
        [SerializeField] private RectTransform questPanel;
        [SerializeField] private RectTransform questPanelUpper;
        [SerializeField] private Image mainIcon;
        [SerializeField] private Text mainCounter;
        [SerializeField] private OrderElementBase newOrderElement;
        [SerializeField] private ArchivedOrderElement deliveredOrderElement;
        [SerializeField] private PizzaQuestNotificationElement questElement;
        [SerializeField] private PizzaQuestNotificationElement questElementUpper;
        [SerializeField] private float hideNotificationAfterTime;

        /// <summary>
        /// Pending pop-ups in arrival order; the head is shown next.
        /// </summary>
        private LinkedList<NotificationData> queuedNotifications = new LinkedList<NotificationData>();
        /// <summary>
        /// Seconds the current pop-up has been on screen; ClearCurrent sets it back to zero.
        /// </summary>
        private float notificationVisibleForTime;
        /// <summary>
        /// True while a swap is waiting out renotifyDelay, so UpdatePanel neither ages the pop-up
        /// nor starts another swap.
        /// </summary>
        private bool renotificating;
        private Coroutine renotificationRoutine;
        /// <summary>
        /// Null means nothing is on screen; Visible reads this.
        /// </summary>
        private NotificationData? CurrentNotification { get; set; }
        private Sequence notifySequence;

        public bool Visible => CurrentNotification.HasValue;

        protected void Start()
        {
            PhoneController.Me.WindowOpened += ClearQueue;
        }

        public void QueueNotification(NotificationData notification)
        {
            if (mainPanel != null)
            {
                mainPanel.gameObject.SetActive(true);
            }

            // With nothing showing, the pop-up goes straight up and never enters the queue.
            if (!CurrentNotification.HasValue)
            {
                ShowNotification(notification);
                return;
            }

            // A counter-only pop-up for an app that already has one waiting is merged: the new
            // count replaces the stored one and no entry is added. The walk stops at the first
            // queued counter node for that app. The value is copied, changed and written back
            // because NotificationData is a value type held inside the node.
            if (queuedNotifications.Any(x => x.mobileApp == notification.mobileApp && x.data == null) &&
                notification.data == null)
            {
                LinkedListNode<NotificationData> addedNode = queuedNotifications.First;
                while (addedNode.Value.mobileApp != notification.mobileApp || addedNode.Value.data != null)
                {
                    addedNode = addedNode.Next;
                }

                NotificationData addedNotification = addedNode.Value;
                addedNotification.count = notification.count;
                addedNode.Value = addedNotification;
                return;
            }

            // When the same app's counter is already on screen, it is re-shown with the new count,
            // which also restarts its visible time.
            if (CurrentNotification?.mobileApp == notification.mobileApp
                && CurrentNotification?.data == null && notification.data == null)
            {
                ShowNotification(notification);
                return;
            }

            // Anything else waits its turn, including any pop-up that carries order, summary or
            // quest data.
            queuedNotifications.AddLast(notification);
        }

        public void UpdatePanel(float deltaTime)
        {
            if (!CurrentNotification.HasValue || renotificating)
            {
                return;
            }

            // Example: with hideNotificationAfterTime at 3 and renotifyDelay at 0.25, the next
            // queued pop-up replaces the current one about 3.25 seconds after it appeared.
            notificationVisibleForTime += deltaTime;
            if (notificationVisibleForTime >= hideNotificationAfterTime)
            {
                // With nothing waiting, the current pop-up is cleared and the delayed hide in
                // ResetPanel closes the panels.
                if (queuedNotifications.Count == 0)
                {
                    ResetPanel();
                    return;
                }

                PhoneController.Me?.ReNotifyAnimation();
                if (renotificationRoutine != null)
                {
                    Game.Coroutines.StopCoroutine(renotificationRoutine);
                }

                renotificationRoutine = Game.Coroutines.StartCoroutine(ReNotifyRoutine());
            }
        }

        /// <summary>
        /// The flag is raised before the wait so UpdatePanel pauses during the delay. After the
        /// delay, the head of the queue is shown and then removed.
        /// </summary>
        private IEnumerator ReNotifyRoutine()
        {
            renotificating = true;

            yield return new WaitForSeconds(renotifyDelay);

            ClearCurrent();
            ShowNotification(queuedNotifications.First.Value);
            queuedNotifications.RemoveFirst();

            renotificating = false;
            renotificationRoutine = null;
        }

        public void ResetPanel()
        {
            // The panel is cleared at once, but the delayed check below hides it only if no other
            // pop-up became current within those 0.3 seconds.
            ClearCurrent();

            // To prevent potential eaten notification when restarting panel update
            // because it is not being updated when it's not visible
            Game.Coroutines.StartWaitForSecondsRealtime(delegate
                                                        {
                                                            if (!Visible)
                                                            {
                                                                ForceHide();
                                                            }
                                                        },
                                                        0.3f);
        }

        public void ClearCurrent()
        {
            CurrentNotification = null;
            notificationVisibleForTime = 0.0f;
        }

        public void ForceHide()
        {
            if (mainPanel != null)
            {
                mainPanel.gameObject.SetActive(false);
            }

            newOrderPanel.gameObject.SetActive(false);
            deliveredOrderPanel.gameObject.SetActive(false);
            questPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs on every phone window open. Stopping any pending swap keeps it from showing a stale
        /// queued entry later.
        /// </summary>
        private void ClearQueue()
        {
            ClearCurrent();

            queuedNotifications.Clear();

            renotificating = false;

            if (renotificationRoutine != null)
            {
                Game.Coroutines.StopCoroutine(renotificationRoutine);
            }

            renotificationRoutine = null;

            if (newOrderPanel.gameObject.activeSelf)
            {
                newOrderPanel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides all content panels and resets the timer. The current pop-up is set right after
        /// ResetPanel, so the delayed hide scheduled there finds Visible true and leaves the panel
        /// open. The data type then picks the panel and switches on exactly one phone notification
        /// mode, or none for a counter entry.
        /// </summary>
        private void ShowNotification(NotificationData notification)
        {
            newOrderPanel.gameObject.SetActive(false);
            deliveredOrderPanel.gameObject.SetActive(false);
            questPanel.gameObject.SetActive(false);
            ResetPanel();
            CurrentNotification = notification;
            if (notification.data == null)
            {
                ShowMainNotification(notification);

                PhoneController.Me.MediumNotificationMode(false);
                PhoneController.Me.BigNotificationMode(false);
                PhoneController.Me.QuestNotificationMode(false);
            }
            else if (notification.data is PizzaOrder order)
            {
                ShowNewOrderNotification(order);

                PhoneController.Me.MediumNotificationMode(true);
                PhoneController.Me.BigNotificationMode(false);
                PhoneController.Me.QuestNotificationMode(false);
            }
            else if (notification.data is OrderSummaryData orderData)
            {
                ShowDeliveredOrderNotification(orderData);

                PhoneController.Me.MediumNotificationMode(false);
                PhoneController.Me.BigNotificationMode(true);
                PhoneController.Me.QuestNotificationMode(false);
            }
            else if (notification.data is PizzaQuest quest)
            {
                ShowQuestNotification(quest);

                PhoneController.Me.MediumNotificationMode(false);
                PhoneController.Me.BigNotificationMode(false);
                PhoneController.Me.QuestNotificationMode(true);
            }
        }

        private void ShowMainNotification(NotificationData notification)
        {
            if (mainPanel != null)
            {
                mainPanel.gameObject.SetActive(true);
            }

            // A counter entry shows the app's icon and its latest merged count.
            mainIcon.sprite = notification.sprite;
            mainCounter.text = notification.count.ToString();
        }

        private void ShowNewOrderNotification(PizzaOrder order)
        {
            newOrderPanel.gameObject.SetActive(true);
            newOrderElement.SetData(order);
        }

        private void ShowDeliveredOrderNotification(OrderSummaryData orderData)
        {
            deliveredOrderPanel.gameObject.SetActive(true);
            deliveredOrderElement.SetData(orderData.PizzaOrder);
        }

        private void ShowQuestNotification(PizzaQuest quest)
        {
            questPanel.gameObject.SetActive(true);
            questElement.Refresh(Game.Services.GetService<PizzaService>().QuestsManager, quest);
        }

        /// <summary>
        /// Runs apart from the queue. It fills the upper quest element with the manager's last
        /// completed quest, slides it down by its own height, holds it there for
        /// fullViewNotifyTime, then slides it back.
        /// </summary>
        public void ShowQuestNotificationInFullView()
        {
            QuestsManager manager = Game.Services.GetService<PizzaService>().QuestsManager;
            questElementUpper.Refresh(manager, manager.LastCompletedQuest);

            // Completes any running slide first, so originalPosition is read at rest rather than
            // mid-tween.
            notifySequence.Kill(true);
            Vector3 originalPosition = questPanelUpper.transform.localPosition;
            Vector3 hidePosition = originalPosition + Vector3.down * questPanelUpper.sizeDelta.y;
            notifySequence = DOTween.Sequence();
            notifySequence.Append(questPanelUpper.transform.DOLocalMove(hidePosition, fullViewNotifySpeed));
            // Moving to the position it already holds works as a pause of fullViewNotifyTime
            // seconds.
            notifySequence.Append(questPanelUpper.transform.DOLocalMove(hidePosition, fullViewNotifyTime));
            notifySequence.Append(questPanelUpper.transform.DOLocalMove(originalPosition, fullViewNotifySpeed));
        }
    }
}
