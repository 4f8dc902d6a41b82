/*
 * Runs the window for choosing how an ingredient is cut: slices, stripes or cubes. It also has a
 * go action that closes the window and sets goSemaphore to 2. OpenWindow resets goSemaphore to 0
 * and activates the GameObject. CloseWindow deactivates it, which also stops Update from running.
 * ChooseButton keeps the three choice animators and the event-system selection pointing at a
 * single interactable button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


using UnityEngine.EventSystems;

namespace CS.GUI
{
    public class GUISlicingWindow : GUIGenericWindow
    {
        [SerializeField] private List<Button> buttons = new List<Button>();

        public GameObject slicingControlls;
        public GameObject slicingButtons;
        public GameObject choiceButtons;
        public GameObject goButton;

        [SerializeField] private Button sliceButton;
        [SerializeField] private Button stripeButton;
        [SerializeField] private Button cubeButton;
        public Text weaponName;
        public Text weaponDurabilty;

        [HideInInspector]
        public GameObject gui;

        [SerializeField] private List<Animator> choiceButtonsAnimators = null;

        private KnifeBetter knifeBetter;

        public bool limitSlicingPossibilities = true;

        /// <summary>
        /// Set to 0 each time the window opens and to 2 by TryGo.
        /// </summary>
        public int goSemaphore;

        /// <summary>
        /// Maps the button command strings to choice indexes 0 to 2; "GO" runs TryGo. Any other
        /// string does nothing.
        /// </summary>
        public void ChooseSlicing(string choice)
        {
            switch (choice)
            {
                case "SLIC":
                    ChooseButton(0);
                    break;

                case "STRI":
                    ChooseButton(1);
                    break;

                case "CUBE":
                    ChooseButton(2);
                    break;

                case "GO":
                    TryGo();
                    break;
            }
        }

        public void TryGo()
        {
            CloseWindow();

            Game.KitchenServices.KitchenInput.SetCursor(true, false);
            goSemaphore = 2;
        }

        /// <summary>
        /// Returns the index that was actually chosen, or -1. If the requested button is not
        /// interactable, it steps forward with wrap-around over three buttons: with 1 disabled and
        /// 2 enabled, a request for 1 gives 2, and a request for 2 with 2 disabled wraps to 0. The
        /// while loop ends only because at least one button was found interactable just before.
        /// </summary>
        private int ChooseButton(int nr, bool select = true)
        {
            if (nr < 0 || nr > 2)
            {
                return -1;
            }

            if(buttons.Any(b => b.interactable))
            {
                while(!buttons[nr].interactable)
                {
                    nr = (nr + 1) % 3;
                }
            }
            else
            {
                nr = -1;
            }

            // Both triggers are reset first so that a trigger left pending from an earlier choice
            // cannot fire. With -1, every animator plays Unchosen.
            for(int i = 0; i < choiceButtonsAnimators.Count; i++)
            {
                choiceButtonsAnimators[i].ResetTrigger("Chosen");
                choiceButtonsAnimators[i].ResetTrigger("Unchosen");

                if(i == nr)
                {
                    choiceButtonsAnimators[i].SetTrigger("Chosen");
                }
                else
                {
                    choiceButtonsAnimators[i].SetTrigger("Unchosen");
                }
            }

            if(nr == -1)
            {
                return nr;
            }

            // The event system is changed only when the selection differs, so an already selected
            // button is not reselected.
            if(select && EventSystem.current.currentSelectedGameObject != choiceButtonsAnimators[nr].gameObject)
            {
                EventSystem.current.SetSelectedGameObject(choiceButtonsAnimators[nr].gameObject);
            }

            return nr;
        }

        public override void CloseWindow()
        {
            base.CloseWindow();
            gameObject.SetActive(false);
        }

        void Start()
        {
            ChooseButton(0);
        }

        /// <summary>
        /// While the game is not paused, SpecialAction confirms the cut and RightClick closes the
        /// window without confirming.
        /// </summary>
        void Update()
        {
            if(GameManager.Paused)
            {
                return;
            }

            if(Game.Input.SpecialAction.GetButtonDown())
            {
                TryGo();
            }

            if(Game.Input.RightClick.GetButtonDown())
            {
                CloseWindow();
            }
        }

        public override void OpenWindow()
        {
            base.OpenWindow();

            Game.KitchenServices.KitchenInput.SetCursor(false, true);
            goSemaphore = 0;
            gameObject.SetActive(true);
            slicingControlls.SetActive(true);
        }
    }
}
