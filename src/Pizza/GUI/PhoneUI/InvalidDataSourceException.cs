/*
 * Thrown when a UI element is given data it cannot show.
 */
using System;

namespace Pizza.GUI.PhoneUI
{
    public class InvalidDataSourceException : Exception
    {
        public InvalidDataSourceException(string message) : base(message)
        {
        }
    }
}
