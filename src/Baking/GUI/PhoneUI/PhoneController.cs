/*
 * Drives the in-game phone as a four-state machine (full view, top bar only, notification view,
 * hidden), where each state is mirrored by Animator bool parameters and guarded by a short input
 * lock. Update reads the toggle key every frame and passes it to a handler for the current state,
 * and in those handlers a tap and a long hold lead to different transitions. OpenWindow and
 * CloseWindow handle the window side: the active-window list, canvas sorting and raycasts, cursor
 * and selection. The Animate methods move the visual state, so callers usually pair one of each.
 * App buttons are built once in Awake and apps are initialised a frame later, and only one app may
 * be open at a time through OpenAppAction and CloseAppAction. Notification events queue entries on
 * the notification panel, and hiding the window reopens any pinned recipe or order once the lock
 * time has passed.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Pizza;
using Pizza.GUI.PhoneUI;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#endregion

namespace Baking.GUI.PhoneUI
{
    public class PhoneController : GUIGenericWindow
    {
        //LayoutRect - 1080x1920
        public const float Width = 1080f;
        public const float Height = 1920f;

        /// <summary>
        /// Animator parameter names. The Animate methods switch the view bools in pairs to match
        /// State, while the pinned and notification-size bools are set on their own by other
        /// methods.
        /// </summary>
        private const string BoolFullView = "FullViewB";
        private const string BoolHidden = "HiddenB";
        private const string BoolOnlyTopBar = "OnlyTopBarB";
        private const string BoolNotificationView = "NotificationViewB";
        private const string BoolPinnedRecipe = "PinnedRecipeB";
        private const string BoolNotificationMedium = "MediumNotifyB";
        private const string BoolNotificationBig = "BigNotifyB";
        private const string BoolNotificationQuest = "QuestNotifyB";
        /// <summary>
        /// A trigger rather than a bool, fired by ReNotifyAnimation without touching any state
        /// bool.
        /// </summary>
        private const string ReNotifyT = "ReNotifyT";
        
        /// <summary>
        /// Seconds that input stays locked after any SetPhoneState call. The same value is the
        /// delay before a pinned element is reopened and before the tutorials window is shown, so
        /// those start after the phone transition lock has run out.
        /// </summary>
        public const float AnimationLockTime = 0.3f;

        /// <summary>
        /// Static instance, set at the start of Init from Awake and cleared in OnDestroy; it is
        /// null before Awake and after destruction.
        /// </summary>
        public static PhoneController Me { get; private set; }

        [SerializeField]
        private MobileAppButton appButtonPrefab;

        [SerializeField]
        private RectTransform contentParent;

        [SerializeField]
        private List<MobileAppButton> allAppButtons;

        [SerializeField]
        private List<MobileApp> apps;

        [SerializeField]
        private GUIStylesheet phoneColors;

        [SerializeField]
        private Animator phoneAnimator;

        [SerializeField]
        private RectTransform phoneUIPivot;

        [SerializeField]
        private Image arrowFillMask;
        
        [SerializeField]
        private AppButtonTooltip appNameTooltip;

        /// <summary>
        /// Seconds the toggle key must be held to hide the phone entirely, rather than switching
        /// between full view and top bar.
        /// </summary>
        [SerializeField]
        private float toggleKeyHoldTimeToHideUI = 1.44f;

        /// <summary>
        /// Filled in Init from children, including inactive ones, which overrides whatever is
        /// serialized here.
        /// </summary>
        [SerializeField]
        private IPhoneNotificationPanel notificationPanel;

        private List<NotificationData> orderNotifications = new List<NotificationData>();

        /// <summary>
        /// The single open app. OpenAppAction refuses to open another while this is set, so it must
        /// first be cleared through CloseAppAction.
        /// </summary>
        private MobileApp visibleApp;

        /// <summary>
        /// Seconds the toggle key has been held during the current press; reset to zero when a tap
        /// or hold is resolved.
        /// </summary>
        private float holdKeyTime;
        /// <summary>
        /// Set by Update on the frame the toggle key goes down, even while locked or hidden, and
        /// cleared once a handler resolves the press. Holds are only timed while it is set.
        /// </summary>
        private bool checkHoldKey;

        private Canvas thisCanvas;
        private CanvasGroup thisCanvasGroup;

        [SerializeField]
        private WorldSpaceVirtualCursor virtualCursor;

        /// <summary>
        /// The launcher button whose app is a SettingsApp, found in OnEnable; OpenWindow shows it
        /// only after the custom menu has been introduced.
        /// </summary>
        private MobileAppButton settingsButton;

        public event Action<IPhonePinnable> ElementPinned;

        public event Action<IPhonePinnable> ElementUnpinned;

        /// <summary>
        /// True between OpenWindow and CloseWindow. CloseWindow restores the previous app only when
        /// this was true, so the first deferred HideWindow from Init skips that step.
        /// </summary>
        public bool Active { get; private set; }
        
        /// <summary>
        /// Set for AnimationLockTime of real time after every SetPhoneState call; while it is set,
        /// Update reads no phone input.
        /// </summary>
        public bool AnimationLocked { get; private set; }

        public float AppToggleTime => AnimationLockTime;

        public GUIStylesheet PhoneColors => phoneColors;

        public RectTransform PhoneUIPivot => phoneUIPivot;

        public MobileApp CurrentApp => visibleApp;

        /// <summary>
        /// Snapshot of CurrentApp taken by ForceOpenApp. CloseWindow reopens it when the current
        /// view asks to be hidden on close.
        /// </summary>
        public MobileApp PreviousApp { get; private set; }

        public List<MobileApp> Apps => apps;

        /// <summary>
        /// The state held before the last actual change. SetPhoneState leaves it as it is when the
        /// new state equals the current one, and the exits from Hidden and from the notification
        /// view use it to choose where to return.
        /// </summary>
        private PhoneState PreviousState { get; set; }
        public PhoneState State { get; private set; }

        /// <summary>
        /// Gate for the toggle key in the top-bar, hidden and notification states. It is false
        /// while another window is active, photo mode or context control is on, time is skipping,
        /// the next day is starting, or an in-game tutorial is showing. A missing BakingUI counts
        /// as no tutorial, because the comparison is against true.
        /// </summary>
        public bool CanOpenPhone =>
            !AnyWindowActive &&
            !WIUtils.Singleton<PhotoModeEffects>.Me.PhotoModeEnabled &&
            !WIUtils.Singleton<ContextStrategyController>.Me.IsUseContextControll &&
            !Game.KitchenServices.KitchenInput.TimeSkipping &&
            !Game.CurrentGameService.DayFlow.DuringNextDayCoroutine &&
            WIUtils.TemporalSingleton<BakingUI>.Me?.BakingTutorials.IsShowingInGameTutorial != true;

        public WorldSpaceVirtualCursor VirtualCursor => virtualCursor;

        [SerializeField]
        private Vector2 _resolution;
        /// <summary>
        /// OpenWindow hands this to the cursor through a lambda, so the cursor reads the current
        /// value each time instead of one taken at Init.
        /// </summary>
        public Vector2 Resolution => _resolution;

        /// <summary>
        /// Holds at most one element. It is set by PinElement, cleared by UnpinCurrentElement, and
        /// reopened by CheckPinnedRecipe every time the window is hidden.
        /// </summary>
        public IPhonePinnable PinnedElement { get; private set; }

        /// <summary>
        /// Mirrors the Animator view bools. Update dispatches on it, and it changes only through
        /// SetPhoneState, which the Animate methods call.
        /// </summary>
        public enum PhoneState
        {
            FullView,
            OnlyTopBar,
            NotificationView,
            Hidden
        }

        private void OnEnable()
        {
            Game.Input.OnControllerChanged += OnControllerChanged;
            // Runs after Awake, so the buttons made by CreateAppButtons are already in
            // allAppButtons. The result is null when no app is a SettingsApp, and then OpenWindow
            // leaves settings alone.
            settingsButton = allAppButtons.FirstOrDefault(x => x.ParentApp is SettingsApp);
        }

        private void OnDisable()
        {
            Game.Input.OnControllerChanged -= OnControllerChanged;
        }

        private void OnControllerChanged(ControllerType obj)
        {
            CheckController();
        }

        /// <summary>
        /// Called on every controller change and on each open and close, so cursor handling follows
        /// the current input device; with a joystick the cursor is always hidden.
        /// </summary>
        private void CheckController()
        {
            if (Game.Input.JoystickControl)
            {
                HideCursor();
            }
            else
            {
                CheckCursor(false);
            }
        }

        #region GUIGenericWindow

        public override void OpenWindow()
        {
            // Guarded so that repeated opens add the phone to activeWindows only once.
            if (!activeWindows.Contains(this))
            {
                activeWindows.Add(this);
            }

            // Moves the canvas to the front and lets it take input.
            ToggleCanvas(true);

            CheckController();

            Active = true;

            Game.Services.GetService<BakingService>()?.SmartphoneEvents?.NotifySmartphoneUsed();
            
            if (virtualCursor == null)
            {
                // Looked up lazily among children, including inactive ones, when nothing is
                // serialized.
                virtualCursor = GetComponentInChildren<WorldSpaceVirtualCursor>(true);
            }
            
            virtualCursor.Init(GetComponent<GraphicRaycaster>(), () => Resolution, () => false);

            // With a gamepad and no open app, the first launcher button gets focus so that
            // navigation has a starting point.
            if (Game.Input.JoystickControl && CurrentApp == null)
            {
                // set initial selected button
                EventSystem.current.SetSelectedGameObject(allAppButtons.FirstOrDefault()?.gameObject);
            }

            // An app left open stays open while the phone is put away; its view is shown again and
            // refreshed so that it displays any data changed in the meantime.
            if (visibleApp?.CurrentView != null)
            {
                visibleApp.CurrentView.ForceShow();
                visibleApp.CurrentView.Refresh(); 
            }

            if (settingsButton != null)
            {
                // The settings button is toggled only when its active flag differs from whether
                // the custom menu was introduced, which avoids needless SetActive calls.
                bool menuPass = Game.CurrentPizzaGameService.CustomMenuService.WasAlreadyIntroduced;
                if (settingsButton.gameObject.activeSelf != menuPass)
                {
                    settingsButton.gameObject.SetActive(menuPass);
                }
            }

            OnWindowOpened();
        }

        public override void CloseWindow()
        {
            if (activeWindows.Contains(this))
            {
                activeWindows.Remove(this);
            }

            ToggleCanvas(false);

            CheckController();

            Game.Services.GetService<BakingService>()?.SmartphoneEvents?.NotifyCloseWindow();
            // Restoration runs only on the change from open to closed, so a second CloseWindow
            // call does no more than the window bookkeeping.
            if (Active)
            {
                Active = false;

                // Views flagged HideOnPhoneClose are not kept. The app falls back to its previous
                // view, and if ForceOpenApp switched apps, the current app is force-closed and the
                // one in PreviousApp is force-opened. When PreviousApp is null, the current app is
                // only closed.
                if (CurrentApp != null && CurrentApp.CurrentView.HideOnPhoneClose)
                {
                    if (CurrentApp.PreviousView != null)
                    {
                        CurrentApp.PreviousView.ForceShow();
                    }

                    if (PreviousApp != CurrentApp)
                    {
                        CloseAppAction(force: true);
                        if (PreviousApp != null)
                        {
                            OpenAppAction(PreviousApp, force: true);
                        }
                    }
                }
            }

            if (Game.Input.JoystickControl)
            {
                // Remove current selected object, this hides the selection border outlines
                EventSystem.current.SetSelectedGameObject(null);
            }

            OnWindowClosed();
        }

        /// <summary>
        /// This is the put-away path: the window closes and the phone moves from full view to the
        /// top bar. CheckPinnedRecipe runs last, so its delayed reopen is scheduled after the state
        /// change.
        /// </summary>
        public override void HideWindow()
        {
            CloseWindow();
            AnimateFullViewToOnlyTopBar();
            CheckPinnedRecipe();

            Game.Services.GetService<BakingService>()?.SmartphoneEvents?.NotifyHideWindow();
        }
        #endregion

        #region Outside Functions

        /// <summary>
        /// Opens the window and runs the transition that matches the current state, with none
        /// needed from FullView. Unlike the key handlers, it does not check CanOpenPhone.
        /// </summary>
        public void ForceShowPhone()
        {
            OpenWindow();

            switch (State)
            {
                case PhoneState.FullView:
                    break;
                case PhoneState.OnlyTopBar:
                    AnimateOnlyTopBarToFullView();
                    break;
                case PhoneState.NotificationView:
                    AnimateNotificationViewToFullView();
                    break;
                case PhoneState.Hidden:
                    AnimateHiddenToFullView();
                    break;
            }
        }

        /// <summary>
        /// Changes only the alpha; interactivity and raycast blocking stay as ToggleCanvas left
        /// them.
        /// </summary>
        public void ToggleVisible(bool visible)
        {
            thisCanvasGroup.alpha = visible ? 1f : 0f;
        }

        public void CloseAppActionTrigger()
        {
            CloseAppAction();
        }

        public bool CloseAppAction()
        {
            return CloseAppAction(false);
        }

        /// <summary>
        /// Returns true only when an app was actually closed. The buttons are re-enabled first,
        /// even for apps flagged ClosePhoneOnClose. Those apps return false and stay open, so
        /// BackAction and the cancel input hide the whole phone instead. With a gamepad, focus goes
        /// back to the closed app's launcher button.
        /// </summary>
        public bool CloseAppAction(bool force)
        {
            if (visibleApp == null)
            {
                return false;
            }

            allAppButtons.ForEach(x => x.button.enabled = true);

            if (visibleApp.ClosePhoneOnClose)
            {
                return false;
            }

            if (force)
            {
                visibleApp.ForceHide();
            }
            else
            {
                visibleApp.Hide();
            }

            if (Game.Input.JoystickControl)
            {
                EventSystem.current.SetSelectedGameObject(visibleApp.AppButton?.gameObject);
            }
            virtualCursor.Hide();
            // Cleared last, so the focus step above can still read the app's button.
            visibleApp = null;

            return true;
        }

        /// <summary>
        /// Records the current app as PreviousApp and closes it unless it is already a T. It then
        /// opens the T app through ForceShow and switches straight to view V. If a T app is already
        /// open, it is kept and only its view changes.
        /// </summary>
        public void ForceOpenApp<T, V>(bool savePrevious = false) where T : MobileApp where V : MobileAppView
        {
            PreviousApp = CurrentApp;

            if (!(visibleApp is T))
            {
                if (visibleApp != null)
                {
                    CloseAppAction();
                }

                foreach (MobileApp a in apps)
                {
                    if (a is T app)
                    {
                        OpenAppAction(app, force: true);
                    }
                }
            }

            visibleApp.ForceOpenView<V>();
        }

        /// <summary>
        /// Returns the first app in list order that is a T, subclasses included. It logs an error
        /// and returns null when none matches, so callers that use the result directly need the app
        /// to be in apps.
        /// </summary>
        public T GetApp<T>() where T : MobileApp
        {
            foreach (MobileApp a in apps)
            {
                if (a is T app)
                {
                    return app;
                }
            }

            Debug.LogError("App not found:\n- doesn't exist in current scene\n- not referenced in apps list");
            return null;
        }

        public V GetView<T,V>() where T : MobileApp where V : MobileAppView
        {
            return GetApp<T>().GetView<V>();
        }

        /// <summary>
        /// Searches the views of every app in apps order, and the first match wins.
        /// </summary>
        public T GetView<T>() where T : MobileAppView
        {
            foreach (MobileAppView v in apps.SelectMany(x => x.AllViews))
            {
                if (v is T view)
                {
                    return view;
                }
            }

            Debug.LogError("View not found:\n- doesn't exist in current scene\n- not referenced in any app's allAppViews");
            return null;
        }
     
        public void ShowAppName(string appName)
        {
            appNameTooltip?.SetVisible(true);
            appNameTooltip?.SetText(appName);
        }

        public void HideAppName()
        {
            appNameTooltip?.SetVisible(false);
        }

        #endregion

        #region Pinned

        /// <summary>
        /// Replaces any current pin without raising ElementUnpinned for the replaced element, then
        /// sets the pinned animator bool and raises ElementPinned.
        /// </summary>
        public void PinElement(IPhonePinnable pinableElement)
        {
            PinnedElement = pinableElement;
            phoneAnimator.SetBool(BoolPinnedRecipe, true);

            ElementPinned?.Invoke(PinnedElement);
        }

        /// <summary>
        /// Raises ElementUnpinned with the element that was pinned, which is null if nothing was
        /// pinned.
        /// </summary>
        public void UnpinCurrentElement()
        {
            IPhonePinnable oldRecipe = PinnedElement;
            PinnedElement = null;
            phoneAnimator.SetBool(BoolPinnedRecipe, false);

            ElementUnpinned?.Invoke(oldRecipe);
        }

        #endregion

        /// <summary>
        /// Puts the phone away, then after the lock time opens the tutorials window. The callback
        /// given to that window brings the phone back to full view.
        /// </summary>
        public void OpenTutorialAction()
        {
            HideWindow();

            Game.Coroutines.StartWaitForSeconds(
                () => Game.UIFacade.ShowBakingTutorialsWindow(
                    () =>
                    {
                        ForceShowPhone();
                    }), AnimationLockTime);
        }

        public void ReNotifyAnimation()
        {
            phoneAnimator.SetTrigger(ReNotifyT);
        }

        public void MediumNotificationMode(bool active)
        {
            phoneAnimator.SetBool(BoolNotificationMedium, active);
        }
        public void BigNotificationMode(bool active)
        {
            phoneAnimator.SetBool(BoolNotificationBig, active);
        }

        public void QuestNotificationMode(bool active)
        {
            phoneAnimator.SetBool(BoolNotificationQuest, active);
        }

        /// <summary>
        /// Goes back one level at a time: first the view's own Back, then closing the app, and,
        /// only when no app is closed, hiding the phone. A null app and a false result from Back
        /// both count as not handled.
        /// </summary>
        public void BackAction()
        {
            if (visibleApp?.CurrentView.Back() != true)
            {
                if (!CloseAppAction())
                {
                    HideWindow();
                }
            }
        }

        #region MonoBehaviours

        public class ToggleArrow
        {
            [SerializeField]
            private Image targetImage;

            [SerializeField]
            private Image fillMask;

            internal void RotateArrow(bool up, float animationDuration)
            {
                targetImage.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), animationDuration);
            }
        }

        private void Awake()
        {
            Init();
        }

        private void OnDestroy()
        {
            // Both handlers are removed so that the static event stops calling into a destroyed
            // controller.
            MobileNotifications.OnNotify -= UpdateNotificationPanel;
            MobileNotifications.OnNotify -= HandleQuestNotificationInFullView;
            if (visibleApp != null)
            {
                visibleApp.ForceHide();
            }
            Me = null;
        }

        protected void Update()
        {
            arrowFillMask.fillAmount = Mathf.InverseLerp(0f, toggleKeyHoldTimeToHideUI, holdKeyTime);

            // Registered before the lock and hidden checks, so a press made during a transition is
            // still marked and can be timed once the handlers run again.
            if (Game.Input.Toggle.GetButtonDown())
            {
                checkHoldKey = true;
            }

            if (AnimationLocked)
            {
                return; //fix bugs with fast hide/show between state change
            }

            // No input is read while hidden. The shown ways out of Hidden are AnimateHiddenToAny,
            // ForceShowPhone and an incoming notification.
            if (State == PhoneState.Hidden)
            {
                return;
            }

            switch (State)
            {
                case PhoneState.FullView:
                    HandleInputForFullView();
                    break;

                case PhoneState.OnlyTopBar:
                    HandleInputForOnlyTopBar();
                    break;

                case PhoneState.NotificationView:
                    HandleInputForNotificationView();
                    // The panel advances its own timing with the frame time. Once it reports that
                    // nothing is visible, the phone leaves the notification view for the state it
                    // came from.
                    notificationPanel.UpdatePanel(Time.deltaTime);
                    if (!notificationPanel.Visible)
                    {
                        AnimateNotificationPanelToAny();
                    }
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region Functions

        protected void Init()
        {
            // Me is set first, so the static instance exists before any app code runs.
            Me = this;

            thisCanvas = GetComponent<Canvas>();
            thisCanvasGroup = GetComponent<CanvasGroup>();
            notificationPanel = GetComponentInChildren<IPhoneNotificationPanel>(true);

            Active = false;

            // Starting from FullView lets the deferred HideWindow run the normal
            // FullView-to-top-bar transition, so the phone begins as a top bar with the window
            // closed.
            State = PreviousState = PhoneState.FullView;

            CreateAppButtons();

            // Apps are initialised a frame after this Awake, and the phone is then put away.
            Game.Coroutines.StartWaitForNextFrame(() =>
            {
                InitApps();
                HideWindow();
            });
            
            // UpdateNotificationPanel is added first, so it runs first and may move the state to
            // NotificationView before HandleQuestNotificationInFullView checks it. On any one
            // event, the two therefore never both act.
            MobileNotifications.OnNotify += UpdateNotificationPanel;
            MobileNotifications.OnNotify += HandleQuestNotificationInFullView;
        }

        /// <summary>
        /// Does nothing in full view, or when a pinned element is on the top bar, or for apps with
        /// no notification icon. Otherwise it moves the phone to the notification view from the top
        /// bar or from hidden (an already shown notification view stays as it is) and queues one
        /// entry.
        /// </summary>
        private void UpdateNotificationPanel(MobileApp mobileApp, MobileAppView mobileAppView)
        {
            if (State == PhoneState.FullView || (State == PhoneState.OnlyTopBar && PinnedElement != null))
            {
                return;
            }

            if (mobileApp.AppData.notificationIcon == null)
            {
                return;
            }

            switch (State)
            {
                case PhoneState.OnlyTopBar:
                    AnimateOnlyTopBarToNotificationView();
                    break;

                case PhoneState.Hidden:
                    AnimateHiddenToNotificationView();
                    break;
            }

            // Order, archived-summary and quest views attach their latest item as data and are
            // queued with visible set to false. For example, a notification from OrdersView
            // carries the last entry of CurrentOrders.
            bool isOrderDetails = mobileAppView is OrdersView;
            bool isOrderSummaryDetails = mobileAppView is ArchivedOrderSummaryView;
            bool isQuestView = mobileAppView is QuestsView;
            bool shouldSkipOrder = isOrderDetails || isOrderSummaryDetails || isQuestView;

            object notificationData = null;

            if (isOrderDetails)
            {
                notificationData = Game.Services.GetService<PizzaService>().OrdersManager.CurrentOrders.LastOrDefault();
            }
            else if (isOrderSummaryDetails)
            {
                notificationData = Game.Services.GetService<PizzaService>().OrdersSummaryManager.GetHistory(numberOfLastOrders: 1).LastOrDefault();
            }
            else if (isQuestView)
            {
                notificationData = Game.Services.GetService<PizzaService>().QuestsManager.LastCompletedQuest;
            } 

            notificationPanel.QueueNotification(
                new NotificationData
                {
                    mobileApp = mobileApp,
                    sprite = mobileApp?.AppData.notificationIcon,
                    count = mobileApp?.GetNotificationsInApp() ?? 1,
                    visible = !shouldSkipOrder,
                    data = notificationData
                }
            );
        }

        /// <summary>
        /// Acts in exactly the states that UpdateNotificationPanel skips, so quest notifications
        /// still reach the panel while the phone is fully open or pinned.
        /// </summary>
        private void HandleQuestNotificationInFullView(MobileApp mobileApp, MobileAppView mobileAppView)
        {
            if (State == PhoneState.FullView || (State == PhoneState.OnlyTopBar && PinnedElement != null))
            {
                if (mobileAppView is QuestsView)
                {
                    (notificationPanel as OrdersNotificationPanel).ShowQuestNotificationInFullView();
                }
            }
        }

        private void CreateAppButtons()
        {
            // In either sandbox mode, apps not flagged for the sandbox are put away and removed from
            // apps itself, so later lookups such as GetApp no longer find them.
            if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.BakingSandbox) ||
                WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.PizzaSandbox))
            {
                apps.FindAll(value => !value.AppData.shouldBeAvaiableInSandbox).ForEach(value => value.gameObject.SetActive(false));
                apps.RemoveAll(value => !value.AppData.shouldBeAvaiableInSandbox);
            }

            int enabledAppIndex = 0;

            foreach (MobileApp app in apps)
            {
                MobileAppButton appButton = Instantiate(appButtonPrefab, contentParent);
                // Each new button is placed at its app's index, so the buttons keep the order of
                // apps and come before any children already under contentParent.
                appButton.transform.SetSiblingIndex(enabledAppIndex);
                // The click callback goes through OpenAppAction, which refuses while another app
                // is open.
                appButton.SetData(app.AppData, app, () => OpenAppAction(app));
                allAppButtons.Add(appButton);
                app.ConnectAppLaunchButton(appButton);

                enabledAppIndex++;
            }
        }

        private void OnApplicationClosed()
        {

        }

        private void InitApps()
        {
            foreach (MobileApp app in apps)
            {
                app.Init();
            }
        }

        /// <summary>
        /// Keeps to the single-app rule: opening while an app is visible logs an exception and does
        /// nothing. All launcher buttons are disabled until CloseAppAction re-enables them, and
        /// force uses ForceShow instead of Show.
        /// </summary>
        private void OpenAppAction(MobileApp app, bool force = false)
        {
            if (visibleApp != null)
            {
                Debug.LogException(new Exception($"Something went wrong, app {visibleApp.name} is already opened. Trying open {app.name}"));
                return;
            }

            allAppButtons.ForEach(x => x.button.enabled = false);

            visibleApp = app;
            if (force)
            {
                visibleApp.ForceShow();
            }
            else
            {
                visibleApp.Show();
            }
        }

        /// <summary>
        /// Reopens the pinned element in its app after the lock time. In baking this is a Bakedex
        /// recipe by ID; in pizza it is a pizza recipe or a pizza order in its details view, with
        /// the pinned layout turned on. The views are fetched now, but PinnedElement is read when
        /// the delay ends. Other pinned types and game states are ignored.
        /// </summary>
        private void CheckPinnedRecipe()
        {
            if (PinnedElement != null)
            {
                // for the baking gamestate
                if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Baking))
                {
                    Bakedex.RecipeDetailsView recipeView = GetView<Bakedex.Bakedex, Bakedex.RecipeDetailsView>();
                    
                    Game.Coroutines.StartWaitForSeconds(() =>
                    {
                        ForceOpenApp<Bakedex.Bakedex, Bakedex.RecipeDetailsView>();
                        virtualCursor.Hide();
                        recipeView.SetData(PinnedElement.ID);
                    },
                    AnimationLockTime);
                }
                    // for the pizza gamestate
                else if (WIUtils.Singleton<GameManager>.Me.GameState.HasFlag(GameState.Pizza))
                {
                    if (PinnedElement is PizzaRecipeBase)
                    {
                        PizzaRecipesApp recipeApp = GetApp<PizzaRecipesApp>();
                        Pizza.GUI.PhoneUI.RecipeDetailsView recipeView = recipeApp.GetView<Pizza.GUI.PhoneUI.RecipeDetailsView>();

                        Game.Coroutines.StartWaitForSeconds(() =>
                            {
                                ForceOpenApp<PizzaRecipesApp, Pizza.GUI.PhoneUI.RecipeDetailsView>();
                                recipeApp.ToggleDetailsPinnedView(true);
                                recipeView.PrepareRecipeDetails(PinnedElement as PizzaRecipeBase);
                            },
                            AnimationLockTime);
                    }

                    else if (PinnedElement is PizzaOrder)
                    {
                        OrdersApp app = GetApp<OrdersApp>();
                        ArchivedOrderDetailsView view = GetView<ArchivedOrderDetailsView>();

                        Game.Coroutines.StartWaitForSeconds(() =>
                            {
                                ForceOpenApp<OrdersApp, ArchivedOrderDetailsView>();
                                app.ToggleDetailsPinnedView(true);
                                view.SetData(PinnedElement as PizzaOrder);
                            },
                            AnimationLockTime);
                    }
                }
            }
        }

        private void ToggleCanvas(bool active)
        {
            // Sorting order 1 draws the canvas above canvases at 0, and -1 draws it below them.
            // While closed, the group is not interactable and does not block raycasts.
            thisCanvas.sortingOrder = active ? 1 : -1;
            thisCanvasGroup.interactable = active;
            thisCanvasGroup.blocksRaycasts = active;
        }

        private void HandleInputForFullView()
        {
            // SpecialAction toggles the pin on the current view, and only while an app is open.
            if (Game.Input.SpecialAction.GetButtonDown() && CurrentApp != null)
            {
                CurrentApp.CurrentView.TogglePinRecipe();
            }

            // Right click acts like BackAction. UICancel skips the view's Back and goes straight
            // to closing the app or hiding the phone.
            if (Game.Input.RightClick.GetButtonDown())
            {
                if (visibleApp?.CurrentView.Back() != true)
                {
                    if (!CloseAppAction())
                    {
                        HideWindow();
                    }
                }
            }
            else if (Game.Input.UICancel.GetButtonDown())
            {
                if (!CloseAppAction())
                {
                    HideWindow();
                }
            }

            if (!checkHoldKey)
            {
                return;
            }

            // Time builds up only on frames where the key is down.
            if (Game.Input.Toggle.GetButton())
            {
                holdKeyTime += Time.deltaTime;
            }

            // Resolves on release, or as soon as the threshold is reached while the key is still
            // down. Example with the default 1.44: at 60 fps, about 87 held frames reach the
            // threshold and the phone goes hidden, while releasing after 0.5 s hides the window to
            // the top bar.
            if (Game.Input.Toggle.GetButtonUp() || holdKeyTime >= toggleKeyHoldTimeToHideUI)
            {
                if (holdKeyTime < toggleKeyHoldTimeToHideUI)
                {
                    HideWindow();
                }
                else
                {
                    AnimateAnyToHidden();
                    CloseWindow();
                }

                holdKeyTime = 0;
                checkHoldKey = false;
            }
        }

        private void HandleInputForOnlyTopBar()
        {
            // While the phone can't open, the press stays marked but untimed, so it resolves only
            // after CanOpenPhone turns true.
            if (!checkHoldKey || !CanOpenPhone)
            {
                return;
            }

            if (Game.Input.Toggle.GetButton())
            {
                holdKeyTime += Time.deltaTime;
            }

            if (Game.Input.Toggle.GetButtonUp() || holdKeyTime >= toggleKeyHoldTimeToHideUI)
            {
                // A tap opens the full phone, and a hold reaching the threshold hides it.
                if (holdKeyTime < toggleKeyHoldTimeToHideUI)
                {
                    AnimateOnlyTopBarToFullView();
                    OpenWindow();
                }
                else
                {
                    AnimateAnyToHidden();
                }

                holdKeyTime = 0;
                checkHoldKey = false;
            }
        }

        private void HandleInputForHidden()
        {
            if (!checkHoldKey || !CanOpenPhone)
            {
                return;
            }

            if (Game.Input.Toggle.GetButtonDown())
            {
                AnimateHiddenToAny();
                checkHoldKey = false;
            }
        }

        private void HandleInputForNotificationView()
        {
            // Toggle in the notification view hides the panel at once and jumps straight to the
            // full, open phone.
            if (Game.Input.Toggle.GetButtonDown() && CanOpenPhone)
            {
                notificationPanel.ForceHide();
                OpenWindow();
                AnimateNotificationViewToFullView();
                checkHoldKey = false;
            }
        }

        #endregion

        #region PhoneState

        /// <summary>
        /// Always locks input for AnimationLockTime, even when the state does not change. Because
        /// the wait uses real time, changes to Time.timeScale do not stretch the lock.
        /// </summary>
        private void SetPhoneState(PhoneState newState)
        {
            if (State != newState)
            {
                PreviousState = State;
                State = newState;
            }

            AnimationLocked = true;
            Game.Coroutines.StartWaitForSecondsRealtime(() => AnimationLocked = false, AnimationLockTime);
        }

        private void AnimateOnlyTopBarToFullView()
        {
            SetPhoneState(PhoneState.FullView);

            phoneAnimator.SetBool(BoolOnlyTopBar, false);
            phoneAnimator.SetBool(BoolFullView, true);
        }

        private void AnimateFullViewToOnlyTopBar()
        {
            SetPhoneState(PhoneState.OnlyTopBar);

            phoneAnimator.SetBool(BoolOnlyTopBar, true);
            phoneAnimator.SetBool(BoolFullView, false);
        }

        public void AnimateAnyToHidden()
        {
            SetPhoneState(PhoneState.Hidden);

            phoneAnimator.SetBool(BoolFullView, false);
            phoneAnimator.SetBool(BoolOnlyTopBar, false);
            phoneAnimator.SetBool(BoolNotificationView, false);

            phoneAnimator.SetBool(BoolHidden, true);

            // Scrolling is switched off while hidden and switched back on in AnimateHiddenToAny.
            Game.Input.PhoneScrollable = false;
        }

        /// <summary>
        /// Returns to the state held before Hidden. FullView, or Hidden when nothing earlier was
        /// recorded, reopens the window in full view. The top bar or notification view comes back
        /// as top bar only, with the window still closed.
        /// </summary>
        public void AnimateHiddenToAny()
        {
            Game.Input.PhoneScrollable = true;

            switch (PreviousState)
            {
                case PhoneState.FullView:
                case PhoneState.Hidden:
                    OpenWindow();
                    AnimateHiddenToFullView();
                    break;
                case PhoneState.OnlyTopBar:
                case PhoneState.NotificationView:
                    AnimateHiddenToOnlyTopBar();
                    break;
            }
        }

        private void AnimateHiddenToFullView()
        {
            phoneAnimator.SetBool(BoolHidden, false);
            phoneAnimator.SetBool(BoolFullView, true);
            phoneAnimator.SetBool(BoolOnlyTopBar, false);

            SetPhoneState(PhoneState.FullView);
        }

        private void AnimateHiddenToOnlyTopBar()
        {
            phoneAnimator.SetBool(BoolHidden, false);
            phoneAnimator.SetBool(BoolFullView, false);
            phoneAnimator.SetBool(BoolOnlyTopBar, true);

            SetPhoneState(PhoneState.OnlyTopBar);
        }
        #endregion

        #region Notification
        private void AnimateOnlyTopBarToNotificationView()
        {
            SetPhoneState(PhoneState.NotificationView);

            phoneAnimator.SetBool(BoolOnlyTopBar, false);
            phoneAnimator.SetBool(BoolNotificationView, true);
        }

        /// <summary>
        /// Clears both notification size bools. PreviousState is then the state before
        /// NotificationView, since entering it recorded that state: the top bar and hidden states
        /// are restored, and anything else goes to full view.
        /// </summary>
        private void AnimateNotificationPanelToAny()
        {
            phoneAnimator.SetBool(BoolNotificationMedium, false);
            phoneAnimator.SetBool(BoolNotificationBig, false);

            switch (PreviousState)
            {
                case PhoneState.OnlyTopBar:
                    AnimateNotificationViewToOnlyTopBar();
                    break;

                case PhoneState.Hidden:
                    AnimateNotificationViewToHidden();
                    break;
                default:
                    AnimateNotificationViewToFullView();
                    break;
            }
        }

        private void AnimateNotificationViewToOnlyTopBar()
        {
            SetPhoneState(PhoneState.OnlyTopBar);

            phoneAnimator.SetBool(BoolNotificationView, false);
            phoneAnimator.SetBool(BoolOnlyTopBar, true);
        }

        private void AnimateNotificationViewToHidden()
        {
            SetPhoneState(PhoneState.Hidden);

            phoneAnimator.SetBool(BoolNotificationView, false);
            phoneAnimator.SetBool(BoolHidden, true);
        }

        private void AnimateNotificationViewToFullView()
        {
            SetPhoneState(PhoneState.FullView);

            phoneAnimator.SetBool(BoolNotificationView, false);
            phoneAnimator.SetBool(BoolFullView, true);
        }

        private void AnimateHiddenToNotificationView()
        {
            SetPhoneState(PhoneState.NotificationView);

            phoneAnimator.SetBool(BoolHidden, false);
            phoneAnimator.SetBool(BoolNotificationView, true);
        }
        #endregion

        public void PlaySound(string soundName)
        {
            // Null or empty names are skipped; anything else is played by name through Master
            // Audio.
            if (!string.IsNullOrEmpty(soundName))
            {
                MasterAudio.PlaySound(soundName);
            }
        }
    }
}
