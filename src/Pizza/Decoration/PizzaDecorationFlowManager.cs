/*
 * Runs decoration at the decoration stand: a pizza lies on its pizza spot, and entering
 * decoration from an input provider, such as a tray, makes that provider the current input until
 * decoration ends; meanwhile each placement puts one piece of the provider's product on the pizza
 * and the provider gives it up. It registers with the kitchen object container.
 */
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationFlowManager : MonoBehaviour
    {
        [SerializeField] private SpawnPoint pizzaSpot;
        [SerializeField] private SpawnPoint productSpawnPoint;

        public SpawnPoint PizzaSpot => pizzaSpot;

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

        public void PlaceProduct(PizzaBase pizza, Vector3 position)
        {
            Product product = ProductsManager.Me.CreateProduct(CurrentInputProvider.DecorationProductId, productSpawnPoint, false);

            if (product == null)
            {
                return;
            }

            ProductPart part = product.GetComponent<ProductPart>();
            productSpawnPoint.UnregisterMovable(part);
            product.transform.SetParent(pizza.transform);
            product.transform.position = position;
            pizza.PizzaIngredientsComponent.AttachedProducts.Add(part);
            CurrentInputProvider.AfterOnPizzaPlace();

            if (CurrentInputProvider is BemarBase bemar && bemar.IsEmpty)
            {
                ExitDecoration();
            }
        }
    }
}
