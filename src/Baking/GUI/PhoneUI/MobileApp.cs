/*
 * An app of the phone: its launcher data and button, and its views, of which one is current at a
 * time. Init runs the app's and its views' InitView and puts them away; showing the app calls
 * OnOpenApp, which by default opens the first view. Hiding puts away the app and its current view.
 * The notifications in the app are the pushed notifications of its views that are not read yet.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public class MobileApp : MonoBehaviour
    {
        [SerializeField]
        private MobileAppData appData = new MobileAppData();

        [SerializeField]
        private List<MobileAppView> allViews = new List<MobileAppView>();

        [SerializeField]
        private bool closePhoneOnClose;

        public MobileAppData AppData => appData;

        public List<MobileAppView> AllViews => allViews;

        public bool ClosePhoneOnClose => closePhoneOnClose;

        public MobileAppButton AppButton { get; private set; }

        public MobileAppView CurrentView { get; private set; }

        public MobileAppView PreviousView { get; private set; }

        public void Init()
        {
            InitView();
            allViews.ForEach(view => view.gameObject.SetActive(false));
            gameObject.SetActive(false);
        }

        protected virtual void InitView()
        {
            allViews.ForEach(view => view.Init(this));
        }

        protected virtual void OnOpenApp()
        {
            ForceOpenView(allViews[0]);
        }

        protected virtual void Update()
        {
        }

        public void ConnectAppLaunchButton(MobileAppButton appButton)
        {
            AppButton = appButton;
        }

        /// <summary>
        /// The phone draws no transitions, so showing and hiding take effect at once either way.
        /// </summary>
        public void Show() => ForceShow();

        public void Hide() => ForceHide();

        public void ForceShow()
        {
            gameObject.SetActive(true);
            OnOpenApp();
        }

        public void ForceHide()
        {
            CurrentView?.SetShown(false);
            gameObject.SetActive(false);
        }

        public T GetView<T>() where T : MobileAppView
        {
            return allViews.OfType<T>().FirstOrDefault();
        }

        public void ForceOpenView<T>() where T : MobileAppView
        {
            ForceOpenView(GetView<T>());
        }

        public void ForceOpenView(MobileAppView view)
        {
            if (CurrentView != view)
            {
                CurrentView?.SetShown(false);
                PreviousView = CurrentView;
                CurrentView = view;
            }

            view.SetShown(true);
        }

        public int GetNotificationsInApp()
        {
            return allViews.OfType<IPushNotification>().Count(view => view.PushedNotification);
        }
    }
}
