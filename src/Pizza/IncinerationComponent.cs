/*
 * Burns what is put into the pizza oven; listeners are told each time it has burnt something.
 */
using System;
using UnityEngine;

namespace Pizza
{
    public class IncinerationComponent : MonoBehaviour
    {
        public event Action Incinerated;
    }
}
