/*
 * A game subsystem that is set up in order at start: Initialize calls back once the subsystem is
 * ready, and Initialized tells whether it is.
 */
using System;

namespace Initialization
{
    public interface IInitializable
    {
        bool Initialized { get; }

        void Initialize(Action initialized);

        void Deinitialize();
    }
}
