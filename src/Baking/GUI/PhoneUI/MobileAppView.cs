/*
 * A view of a phone app. Showing it marks its pushed notification as read and calls OnShowView,
 * hiding it calls OnHideView; each only on an actual change. Back opens the view set as the one to
 * go back to, if any. A view flagged HideOnPhoneClose is left when the phone closes. The gamepad
 * hints show the prompts of the pin and back actions. Show and Hide open and put away the view within
 * its app; ViewOnBack and ViewToLeft are the views that a view's back and leave actions return to.
 */
using UnityEngine;

namespace Baking.GUI.PhoneUI
{
    public class MobileAppView : MonoBehaviour
    {
        [SerializeField]
        private MobileAppView backView;

        [SerializeField]
        private bool hideOnPhoneClose;

        public MobileApp App { get; private set; }

        public bool Active { get; private set; }

        [SerializeField]
        private MobileAppView viewToLeft;

        public bool HideOnPhoneClose => hideOnPhoneClose;

        public MobileAppView ViewOnBack { get => backView; set => backView = value; }

        public MobileAppView ViewToLeft { get => viewToLeft; set => viewToLeft = value; }

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void Show(bool fromRight)
        {
            App.ForceOpenView(this);
        }

        public virtual void Hide(bool toRight)
        {
            SetShown(false);
        }

        internal void Init(MobileApp app)
        {
            App = app;
            InitView();
        }

        protected virtual void InitView()
        {
        }

        protected virtual void OnShowView()
        {
        }

        protected virtual void OnHideView()
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void TogglePinRecipe()
        {
        }

        internal void SetShown(bool shown)
        {
            if (Active == shown)
            {
                return;
            }

            Active = shown;
            gameObject.SetActive(shown);

            if (shown)
            {
                (this as IPushNotification)?.MarkAsRead();
                OnShowView();
            }
            else
            {
                OnHideView();
            }
        }

        public void ForceShow()
        {
            App.ForceOpenView(this);
        }

        public bool Back()
        {
            if (backView == null)
            {
                return false;
            }

            App.ForceOpenView(backView);
            return true;
        }

        public void ShowHintsForGamepad(bool showPin = true, bool showBack = true)
        {
            if (showPin)
            {
                Game.Input.SpecialAction.ShowUIHint("phone_pin");
            }

            if (showBack)
            {
                Game.Input.UICancel.ShowUIHint("phone_back");
            }
        }
    }
}
