/*
 * A part of a tray that writes its own save and reads it back.
 */
using System;

namespace Pizza
{
    public interface IBemarComponent
    {
        Type SaveType { get; }

        BemarComponentSave SaveYourself();

        void LoadData(BemarComponentSave saveData);
    }
}
