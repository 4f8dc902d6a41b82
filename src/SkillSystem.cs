/*
 * Tracks skill and perk points, the upgrade level of each skill component and which perk IDs were
 * bought, and saves and restores all of it. Skills and perks are components listed on the
 * instance. Lookups go through the singleton instance, so the static helpers return false when
 * there is none. Points are added by fame-level rewards, skips, paid resets and refunds. Init
 * registers the instance with the save manager and for the player's new fame levels, and on load SkillSystemSave.AfterLoad writes the
 * saved values back into the live instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanleTix;

public abstract class SkillSystem : TemporalSingleton<SkillSystem>, ISaveable {
  /// <summary>
  /// Upgrade levels run from 0 to this cap. A skill's SkillPointsCost is indexed by level minus
  /// one, so it needs at least as many entries as the skill's UpgradeLevel.
  /// </summary>
  public const int MAX_UPGRADE_LVL = 3;
  public const int SKILL_POINTS_PERK_ID = 7777;
  /// <summary>
  /// The cost is multiplied by resetCounts. With the starting count of 1, the first reset costs
  /// 1000 cash, the second 2000 and the third 3000.
  /// </summary>
  public const int SKILL_RESET_BASE_COST = 1000;

  [Header("Main Values")]
  public int SkillPoints = 0;
  public int PerkPoints = 0;

  [Header("Main References")]
  [SerializeField]
  protected List<BasicPerk> perks = null;
  [SerializeField]
  protected List<BasicSkill> skills = null;

  public GameObject PerksHolder = null;
  public GameObject SkillsHolder = null;
  public int SkillPointsRewardOnSkip = 3;
  /// <summary>
  /// Starts at 1 so that the first reset costs the base price. It is raised by one for each paid
  /// reset and is restored from the save.
  /// </summary>
  private int resetCounts = 1;
  public int ResetCount => resetCounts;
  /// <summary>
  /// Holds IDs in the order they were bought. It may hold duplicates until loading collapses them
  /// with Distinct.
  /// </summary>
  protected List<int> boughtPerks = new List<int>();
  /// <summary>
  /// Holds IDs that occurred more than once in a loaded bought-perks list. They are carried over
  /// from save to save.
  /// </summary>
  protected List<int> duplicatedPerksIDs = new List<int>();
  public event Action<int> PerkBought;

  public int SavePriority => 101;

  public bool SaveInDefaultSave => true;

  public bool IsAlreadyLoaded { get; protected set; }



  #region Initialization

  /// <summary>
  /// Registers this instance with the save manager as a unique saveable. OnSingletonDestroy removes
  /// the registration, so the two calls must stay paired.
  /// </summary>
  protected override void Init() {
    base.Init();

    Game.SaveLoadManager.RegisterToSaveAsUnique(this);
    PlayerStats.Me.FameLevelChanged += OnFameLevelChanged;
  }

  protected override void OnSingletonDestroy() {
    base.OnSingletonDestroy();

    Game.SaveLoadManager.UnregisterFromSave(this);
    PlayerStats.Me.FameLevelChanged -= OnFameLevelChanged;
  }

  private void OnFameLevelChanged(int fameLevel) {
    AddPointsOnNewFameLevel();
  }
  #endregion

  public void AddPointsOnNewFameLevel() {
    SkillPoints += SkillPointsRewardOnSkip;
  }

  #region Resets

  public void ResetAllSkills() {
    // The price grows with every reset. When cash is short nothing changes, not even the counter.
    if (PlayerStats.Me.Cash >= SKILL_RESET_BASE_COST * ResetCount) {
      PlayerStats.Me.ChangeCash(-(SKILL_RESET_BASE_COST * ResetCount), PlayerStats.CashType.CREDIT);

      // Sums what each skill cost for the levels it holds. For example, a skill at level 2 with
      // costs 1, 2, 3 gives back 1 + 2 = 3 points before it is set to level 0.
      int skillPoints = 0;

      foreach (BasicSkill skill in skills) {
        for (int i = 0; i < skill.UpgradeLevel; i++) {
          skillPoints += (int)skill.SkillPointsCost[i];
        }
        skill.ForceSetUpgrade(0);
      }

      // Raised after paying, so the next reset is priced at the new count.
      resetCounts++;

      SkillPoints += skillPoints;
    }
  }

  /// <summary>
  /// Computes the same sum as the reset refund, but changes nothing.
  /// </summary>
  public int GetSpentSkillPoints() {
    int skillPoints = 0;
    foreach (BasicSkill skill in skills) {
      for (int i = 0; i < skill.UpgradeLevel; i++) {
        skillPoints += (int)skill.SkillPointsCost[i];
      }
    }
    return skillPoints;
  }

  #endregion

  #region SkillTree

  public void SkipChoosePerk() {
    SkillPoints += SkillPointsRewardOnSkip;
  }



  /// <summary>
  /// Adds back the cost of each level the skill holds, stopping at its UpgradeLevel or at
  /// MAX_UPGRADE_LVL. The skill's own level is left unchanged here.
  /// </summary>
  public void RefundSkill(BasicSkill skill) {
    for (int i = 1; i <= MAX_UPGRADE_LVL; i++) {
      if (i > skill.UpgradeLevel)
        break;//Is not upgraded

      SkillPoints += (int)skill.SkillPointsCost[i - 1];
    }
  }




  public void ClearAllUpgradeEventsInSkills() {
    foreach (BasicSkill item in skills) {
      item.ClearUpgradeEvent();
    }
  }
  #endregion

  #region References

  private void ImportPerksAndSkills() {
    perks = PerksHolder.GetComponents<BasicPerk>().ToList();
    skills = SkillsHolder.GetComponents<BasicSkill>().ToList();
  }

  /// <summary>
  /// Records the ID and notifies PerkBought listeners. Buying the same ID twice stores it twice.
  /// </summary>
  public void SaveBoughtPerkID(int id) {
    boughtPerks.Add(id);
    PerkBought?.Invoke(id);
  }

  /// <summary>
  /// List.Remove drops only the first occurrence, so a duplicated ID stays bought.
  /// </summary>
  public void RemovePerk(int id) {
    boughtPerks.Remove(id);
  }

  /// <summary>
  /// Returns false when there is no live instance. Otherwise it returns true only when some perk is
  /// of type T.
  /// </summary>
  public static bool TryGetPerkStatic<T>(out T perk) where T : BasicPerk {
    perk = default;

    if (TemporalSingleton<SkillSystem>.Me.IsNull()) {
      return false;
    }

    TemporalSingleton<SkillSystem>.Me.TryGetPerk(out perk);

    return perk != null;
  }

  /// <summary>
  /// Reads the singleton's list rather than this instance's. When several perks are of type T, the
  /// last one in the list is returned.
  /// </summary>
  public bool TryGetPerk<T>(out T perk) where T : BasicPerk {
    perk = default;

    if (TemporalSingleton<SkillSystem>.Me.IsNull()) {
      return false;
    }

    foreach (BasicPerk perkData in TemporalSingleton<SkillSystem>.Me.perks) {
      if (perkData is T t) {
        perk = t;
      }
    }

    return perk != null;
  }

  public static bool TryGetPerkStatic<T>(int id, out T perk) where T : BasicPerk {
    perk = default;

    if (TemporalSingleton<SkillSystem>.Me.IsNull()) {
      return false;
    }

    TemporalSingleton<SkillSystem>.Me.TryGetPerk(id, out perk);

    return perk != null;
  }

  /// <summary>
  /// Matches by ID first, then by type, so a perk with the ID but a different type gives false.
  /// There is no instance check here.
  /// </summary>
  public bool TryGetPerk<T>(int id, out T perk) where T : BasicPerk {
    perk = default;

    if (perks.Find(x => x.ID == id) is T t) {
      perk = t;
    }

    return perk != null;
  }

  public static bool TryGetSkillStatic<T>(out T skill) where T : BasicSkill {
    skill = default;

    if (TemporalSingleton<SkillSystem>.Me.IsNull()) {
      return false;
    }

    TemporalSingleton<SkillSystem>.Me.TryGetSkill(out skill);

    return skill != null;
  }

  /// <summary>
  /// Like the perk lookup, the last matching skill in the list wins.
  /// </summary>
  public bool TryGetSkill<T>(out T skill) where T : BasicSkill {
    skill = default;

    if (TemporalSingleton<SkillSystem>.Me.IsNull()) {
      return false;
    }

    foreach (BasicSkill skillData in TemporalSingleton<SkillSystem>.Me.skills) {
      if (skillData is T t) {
        skill = t;
      }
    }

    return skill != null;
  }

  /// <summary>
  /// Unlike the perk version, this searches the list directly instead of calling an instance
  /// method.
  /// </summary>
  public static bool TryGetSkillStatic<T>(int id, out T skill) where T : BasicSkill {
    skill = default;

    if (TemporalSingleton<SkillSystem>.Me.IsNull()) {
      return false;
    }

    if (TemporalSingleton<SkillSystem>.Me.skills.Find(x => x.ID == id) is T t) {
      skill = t;
    }

    return skill != null;
  }

  public List<BasicPerk> GetAllPerks() {
    return perks.FindAll(x => x != null).ToList();
  }
  /// <summary>
  /// Walks the perk components rather than boughtPerks. IDs with no non-null perk are left out, and
  /// each perk appears once, in list order.
  /// </summary>
  public List<int> GetBoughtPerksIDs() {
    return GetAllPerks()?.Where(perk => IsPerkBought(perk.ID))?.Select(perk => perk.ID)?.ToList() ?? new List<int>();
  }

  public virtual bool IsPerkBought(int perkID) {
    return boughtPerks.Contains(perkID);
  }

  public List<int> GetUnlockedPerksIDs() {
    List<int> result = new List<int>();

    foreach (BasicPerk item in perks) {
      if (item.IsUnlock) {
        result.Add(item.ID);
      }
    }
    return result;
  }

  public List<BasicSkill> GetAllSkills() {
    return skills.FindAll(x => x != null).ToList();
  }

  public List<BasicSkill> GetAllSkillsOnLevel(int level) {
    return skills.FindAll(x => x != null).Where(x => x.UpgradeLevel == level).ToList();
  }

  /// <summary>
  /// Perks are gated by experience level. The skill queries below use fame level, and accessible
  /// skills need both.
  /// </summary>
  public List<BasicPerk> GetAllAvailbleToUnlockPerks() {
    return perks.FindAll(x => x.MinimalLvL <= PlayerStats.Me.expLevel && !x.IsUnlock);
  }

  public List<BasicSkill> GetAllAvailbleToUpgradeSkills() {
    return skills.FindAll(x => x.MinimalFameLevel <= PlayerStats.Me.fameLevel && x.UpgradeLevel < MAX_UPGRADE_LVL);
  }

  public List<BasicPerk> GetAllAccessiblePerks() {
    return perks.FindAll(x => x.MinimalLvL <= PlayerStats.Me.expLevel);
  }

  public List<BasicSkill> GetAllAccessibleSkills() {
    return skills.FindAll(x => x.MinimalFameLevel <= PlayerStats.Me.fameLevel && x.MinimalLvL <= PlayerStats.Me.expLevel);
  }

  public List<BasicPerk> GetAllUnlockedPerks() {
    return perks.FindAll(x => x.IsUnlock);
  }

  public List<BasicSkill> GetAllUnlockedSkills() {
    return skills.FindAll(x => x.IsUnlock);
  }
  #endregion

  #region Administrative

  /// <summary>
  /// Forces every skill to the top level without spending points.
  /// </summary>
  public void UpgradeAllSkills() {
    foreach (BasicSkill skill in skills) {
      skill.ForceSetUpgrade(SkillSystem.MAX_UPGRADE_LVL);
    }
  }

  public void UnlockAllPerks() {
    foreach (BasicPerk perk in perks) {
      perk.Unlock();
    }
  }

  public void ResetAllPerks() {
    foreach (BasicPerk perk in perks) {
      perk.ForceSetUnlock(false);
    }
  }

  /// <summary>
  /// Used by loading; it sets the multiplier for the next reset price.
  /// </summary>
  public void SetResetCounts(int value) {
    resetCounts = value;
  }
  #endregion

  /// <summary>
  /// Builds a snapshot of the points, the reset count, (skill ID, level) pairs and one save cell
  /// per perk. The bought-perks list object itself is stored, while the duplicated IDs are copied
  /// into a new list.
  /// </summary>
  public ISavePack SaveYourself() {
    SkillSystemSave save = new SkillSystemSave();

    save.SkillsPoint = SkillPoints;
    save.ResetCounts = resetCounts;

    save.Skills = new List<KeyValuePair<int, int>>();
    save.Perks = new List<BasicPerk.BasicPerkSaveCell>();

    save.BoughtPerks = boughtPerks;
    save.DuplicatedPerks = new List<int>(duplicatedPerksIDs);

    foreach (BasicSkill item in skills) {
      save.Skills.Add(new KeyValuePair<int, int>(item.ID, item.UpgradeLevel));
    }
    foreach (BasicPerk perk in perks) {
      BasicPerk.BasicPerkSaveCell savePerk = perk.GetSaveCell();

      // The ID is written onto the cell before OnSave is called on it.
      savePerk.ID = perk.ID;
      savePerk.OnSave();

      save.Perks.Add(savePerk);
    }


    return save;
  }

  /// <summary>
  /// Plain data pack filled by SaveYourself. Its AfterLoad writes the data back into the current
  /// SkillSystem instance.
  /// </summary>
  public class SkillSystemSave : ISavePack {
    [SerializeField]
    public int[] PerksUpgradeLevel;

    public int ResetCounts = 1;
    public int SkillsPoint;
    public List<KeyValuePair<int, int>> Skills;
    public List<BasicPerk.BasicPerkSaveCell> Perks;
    public List<int> BoughtPerks;
    public List<int> DuplicatedPerks = new List<int>();

    /// <summary>
    /// Skill levels and perk cells are restored before the bought perks. IsAlreadyLoaded is set
    /// last, once everything else has been written.
    /// </summary>
    public void AfterLoad() {
      TemporalSingleton<SkillSystem>.Me.SkillPoints = SkillsPoint;

      TemporalSingleton<SkillSystem>.Me.SetResetCounts(ResetCounts);

      LoadSkillsAndPerksLists();

      if (BoughtPerks != null) {
        // The saved duplicate list becomes the instance's list and gains the duplicates found now.
        // For example, bought [5, 7, 5, 5] adds [5, 5] and leaves bought as [5, 7].
        TemporalSingleton<SkillSystem>.Me.duplicatedPerksIDs = DuplicatedPerks;
        TemporalSingleton<SkillSystem>.Me.duplicatedPerksIDs.AddRange(
          GetDuplicatedPerks(perksToCheck: BoughtPerks));

        TemporalSingleton<SkillSystem>.Me.boughtPerks =
          BoughtPerks.Distinct().ToList();
      }

      // Perks are unlocked from the save only in career mode. A perk needs both a saved cell and a
      // bought entry.
      if (Singleton<GameManager>.Me.GameState.HasFlag(GameState.Career) && Perks != null && BoughtPerks != null) {
        foreach (var perk in Perks) {
          if (BoughtPerks.Contains(perk.ID) && TryGetPerkStatic<BasicPerk>(
            perk.ID,
            out BasicPerk perkData)) {
            perkData.ForceSetUnlock(true);
          }
        }
      }

      TemporalSingleton<SkillSystem>.Me.IsAlreadyLoaded = true;
    }

    /// <summary>
    /// Each entry is tried on its own, so an exception for one ID is logged and the rest still
    /// load. Skill IDs with no match are skipped without a log, because TryGetSkillStatic returns
    /// false.
    /// </summary>
    private void LoadSkillsAndPerksLists() {
      if (Skills != null) {
        foreach (KeyValuePair<int, int> item in Skills) {
          try {
            if (TryGetSkillStatic(item.Key, out BasicSkill skillData)) {
              skillData.ForceSetUpgrade(item.Value);
            }
          } catch {
            Debug.LogError("Skill with ID: " + item.Key + " does't exist");
          }
        }
      }
      if (Perks != null) {
        foreach (BasicPerk.BasicPerkSaveCell perk in Perks) {
          try {
            perk.AfterLoad();
          } catch {
            Debug.LogError("Perk with ID: " + perk.ID + " does't exist");
          }
        }
      }
    }

    public void BeforeSave() { }

    /// <summary>
    /// There is no binary payload, so this returns false with int.MinValue as the ID.
    /// </summary>
    public bool BinaryData(
      out int id,
      out byte[] data) {
      data = null;
      id = int.MinValue;
      return false;
    }

    public void DeserializeBinary(
      Dictionary<int, byte[]> data) {
    }

    /// <summary>
    /// The first occurrence of each ID is kept as seen and every later one is reported, so an ID
    /// saved three times is reported twice.
    /// </summary>
    private List<int> GetDuplicatedPerks(List<int> perksToCheck) {
      List<int> savedPerks = new List<int>();
      List<int> duplicatedPerks = new List<int>();
      foreach (var perkID in perksToCheck) {
        if (savedPerks.Contains(perkID)) {
          duplicatedPerks.Add(perkID);
        } else {
          savedPerks.Add(perkID);
        }
      }
      return duplicatedPerks;
    }
  }
}

public class StandardSkillSystem : SkillSystem { }
