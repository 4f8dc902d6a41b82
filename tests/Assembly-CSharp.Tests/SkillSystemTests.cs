/*
 * Drives a classic career's SkillSystem through a fame reward, upgrades, a refund and two resets,
 * checking the point total after each step. It then saves, breaks the state, and loads to see
 * points, levels and perk 2 restored. It also checks that the static lookups answer false when no
 * career is running.
 */
using System.Collections.Generic;
using LanleTix;
using Xunit;

public class SkillSystemTests
{
	[Fact]
	public void PointsComeFromRewardsSkipsResetsAndRefundsAndAreRestoredFromTheSave()
	{
		TestGame.Start();
		GameManager.Me.StartBaseCareer("classic");
		TestGame.RunUntil(() => GameManager.DuringGame);
		SkillSystem skills = TemporalSingleton<SkillSystem>.Me;
		BasicSkill skill = skills.GetAllSkills()[0];
		List<int> bought = new List<int>();
		skills.PerkBought += bought.Add;

		skills.AddPointsOnNewFameLevel();
		skills.SkipChoosePerk();
		Assert.Equal(8, skills.SkillPoints);
		skill.Upgrade();
		skill.Upgrade();
		Assert.Equal(2, skill.UpgradeLevel);
		Assert.Equal(5, skills.SkillPoints);
		// The refund gives back the 3 points the two upgrades cost (5 back to 8), while the
		// upgrade level is still asserted as 2.
		skills.RefundSkill(skill);
		Assert.Equal(8, skills.SkillPoints);
		Assert.Equal(2, skill.UpgradeLevel);

		PlayerStats.Me.ForceSetCash(1500f);
		// With 1500 cash, the first reset leaves 500, drops the level to 0 and raises the points
		// from 8 to 11.
		skills.ResetAllSkills();
		Assert.Equal(11, skills.SkillPoints);
		Assert.Equal(0, skill.UpgradeLevel);
		Assert.Equal(500f, PlayerStats.Me.Cash);
		skill.Upgrade();
		skills.ResetAllSkills();
		Assert.Equal(10, skills.SkillPoints);
		Assert.Equal(2, skills.ResetCount);

		skills.SaveBoughtPerkID(2);
		skills.SaveBoughtPerkID(2);
		Assert.Equal(new[] { 2, 2 }, bought);
		Game.SaveLoadManager.Save("test");
		// Each change after the save must be undone by the load: points back to 10, level 1, and
		// perk 2 listed once even though it was saved twice.
		skills.SkillPoints = 0;
		skill.ForceSetUpgrade(3);
		skills.RemovePerk(2);
		skills.RemovePerk(2);
		Game.SaveLoadManager.Load(Game.SaveLoadManager.SavePath, false).ApplyLoad();

		Assert.Equal(10, skills.SkillPoints);
		Assert.Equal(1, skill.UpgradeLevel);
		Assert.Equal(new[] { 2 }, skills.GetBoughtPerksIDs());
		Assert.True(skills.IsAlreadyLoaded);
		Assert.True(SkillSystem.TryGetPerkStatic(2, out ResetDishTimePerk perk) && perk.IsUnlock);

		string save = Game.SaveLoadManager.SavePath;
		// Rewrites the saved JSON so BoughtPerks is null, and expects loading it to still leave
		// only perk 2.
		System.IO.File.WriteAllText(save, System.IO.File.ReadAllText(save).Replace("\"BoughtPerks\":[2,2]", "\"BoughtPerks\":null"));
		Game.SaveLoadManager.Load(save, false).ApplyLoad();
		Assert.Equal(new[] { 2 }, skills.GetBoughtPerksIDs());
	}

	[Fact]
	public void StaticLookupsAnswerFalseWithoutAnInstance()
	{
		TestGame.Start();

		Assert.False(SkillSystem.TryGetPerkStatic(out BasicPerk _));
		Assert.False(SkillSystem.TryGetPerkStatic(1, out BasicPerk _));
		Assert.False(SkillSystem.TryGetSkillStatic(out BasicSkill _));
		Assert.False(SkillSystem.TryGetSkillStatic(1, out BasicSkill _));
	}
}
