/*
 * Runs decoration at the decoration stand: a pizza lies on its pizza spot, and entering
 * decoration from an input provider, such as a tray, makes that provider the current input until
 * decoration ends. It registers with the kitchen object container.
 */
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationFlowManager : MonoBehaviour
    {
        [SerializeField] private SpawnPoint pizzaSpot;

        public IPizzaDecorationInputProvider CurrentInputProvider { get; private set; }

        public PizzaDecorationViewController PizzaDecorationViewController => GetComponentInChildren<PizzaDecorationViewController>();

        public bool HasAnyPizza => pizzaSpot.spawn != null && pizzaSpot.spawn.gameObject.GetComponent<PizzaBase>() != null;

        /// <summary>
        /// A tray can start decoration while a pizza lies on the spot and no decoration runs.
        /// </summary>
        public bool CanEnterFromBemar => HasAnyPizza && CurrentInputProvider == null;

        private void Awake()
        {
            Game.KitchenServices?.ObjectContainer?.RegisterObject(this);
        }

        private void OnDestroy()
        {
            Game.KitchenServices?.ObjectContainer?.UnRegisterObject(this);
        }

        public void EnterDecorationFromInputProvider(IPizzaDecorationInputProvider inputProvider)
        {
            CurrentInputProvider = inputProvider;
        }

        public void ExitDecoration()
        {
            CurrentInputProvider = null;
        }
    }
}
