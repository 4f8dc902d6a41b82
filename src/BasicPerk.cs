/*
 * A perk of the skill system: unlocked once bought (listeners are told), from the experience level MinimalLvL on. A perk
 * that is made not unlockable cannot be unlocked. In the pizza sandbox, EnabledInSandbox stands for
 * its purchase. Its save cell records whether it is unlocked. Its name and description are terms.
 */
using System;
using UnityEngine;

public class BasicPerk : MonoBehaviour
{
    [SerializeField]
    private int id;

    [SerializeField]
    private int minimalLvL;

    [SerializeField]
    private bool enabledInSandbox;

    private bool unlockable = true;

    public int ID => id;
    public int MinimalLvL => minimalLvL;
    public string LocalizationKey => localizationKey;

    [SerializeField]
    private string localizationKey;

    [SerializeField]
    private string descriptionKey;

    public virtual string GetDescription()
    {
        return Localization.Get(descriptionKey);
    }
    public bool IsUnlock { get; private set; }
    public bool EnabledInSandbox => enabledInSandbox;

    public void Unlock()
    {
        if (unlockable)
        {
            IsUnlock = true;
            OnPerkUnlock?.Invoke(IsUnlock);
        }
    }

    public event Action<bool> OnPerkUnlock;

    public event Action OnPerkUsed;

    public virtual void Use()
    {
        OnPerkUsed?.Invoke();
    }

    public void ForceSetUnlock(bool unlock)
    {
        IsUnlock = unlock;
    }

    /// <summary>
    /// Switches the perk off for good: it is locked and cannot be unlocked again.
    /// </summary>
    public void TryDisablePerk()
    {
        ChangeUnlockability(false);
        IsUnlock = false;
    }

    public void ChangeUnlockability(bool unlockable)
    {
        this.unlockable = unlockable;
    }

    public BasicPerkSaveCell GetSaveCell()
    {
        return new BasicPerkSaveCell { IsUnlock = IsUnlock };
    }

    [Serializable]
    public class BasicPerkSaveCell
    {
        public int ID;
        public bool IsUnlock;

        public void OnSave()
        {
        }

        public void AfterLoad()
        {
            if (SkillSystem.TryGetPerkStatic(ID, out BasicPerk perk))
            {
                perk.ForceSetUnlock(IsUnlock);
            }
        }
    }
}
