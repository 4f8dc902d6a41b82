/*
 * The stars of a score in the result UI: as many stars are lit as the average of the scores given.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Pizza.GUI.PhoneUI
{
    public class PizzaScoreUI : MonoBehaviour
    {
        [SerializeField] private Image[] stars;

        public int Stars { get; private set; }

        public void SetData(int[] scores)
        {
            Stars = Mathf.RoundToInt((float)scores.Average());
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].enabled = i < Stars;
            }
        }
    }
}
