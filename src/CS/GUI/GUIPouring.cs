/*
 * The kitchen interface's pouring report: which product was last poured into which container.
 */
using UnityEngine;

namespace CS.GUI
{
    public class GUIPouring : MonoBehaviour
    {
        public Container Container { get; private set; }

        public int ProductID { get; private set; }

        public void ReportPouring(Container container, int productID)
        {
            Container = container;
            ProductID = productID;
        }
    }
}
