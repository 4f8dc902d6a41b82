/*
 * Starts a pizza kitchen, in career or sandbox, and checks which perks the skill system offers and
 * how their purchase state behaves in each. It also checks how perks switch on and off and get
 * their daily uses back.
 */
using System.Linq;
using LanleTix;
using Pizza;
using Xunit;

public class PerksTests
{
	private static PizzaSkillSystem StartPizzaKitchen(bool sandbox)
	{
		TestGame.Pizza(sandbox);
		return PizzaSkillSystem.Me;
	}

	[Fact]
	public void PizzaSkillSystemOffersPerksWithDataAndReadsTheirIconAndSuperFlag()
	{
		PizzaSkillSystem skills = StartPizzaKitchen(sandbox: false);

		// Career offers all eight perks from 101 to 108, and none is bought yet.
		Assert.Equal(new[] { 101, 102, 103, 104, 105, 106, 107, 108 }, skills.GetAvailablePerks().Select(p => p.ID));
		Assert.True(skills.TryGetPerk(106, out BasicPerk eye));
		Assert.IsType<PizzaioloEyePizzaPerk>(eye);
		Assert.True(skills.TryGetPerk(105, out _));
		Assert.Equal("PerkIconPizzaioloEyePizzaPerk", skills.GetPerkSprite(eye).name);
		Assert.True(skills.IsSuperPerk(eye));
		Assert.False(skills.IsSuperPerk(skills.GetAllPerks().Single(p => p.ID == 102)));
		Assert.False(skills.IsPerkBought(101));
		skills.SaveBoughtPerkID(101);
		Assert.True(skills.IsPerkBought(101));
	}

	[Fact]
	public void SandboxFlagReplacesThePurchaseStateAndFiltersTheOffer()
	{
		PizzaSkillSystem skills = StartPizzaKitchen(sandbox: true);

		// The sandbox offers only part of the career list, counts 102 as bought without a purchase
		// and ignores a saved purchase, as for 103 below.
		Assert.Equal(new[] { 101, 102, 104, 106, 108 }, skills.GetAvailablePerks().Select(p => p.ID));
		Assert.True(skills.IsPerkBought(102));
		Assert.False(skills.IsPerkBought(103));
		skills.SaveBoughtPerkID(103);
		Assert.False(skills.IsPerkBought(103));
		Assert.True(SkillSystem.TryGetPerkStatic(out RerollOrderPizzaPerk reroll));
		Assert.False(reroll.IsUnlock);
		Assert.True(reroll.CanBeUse);
	}

	[Fact]
	public void PerksSwitchOnAndOffAndDailyPerksComeBackWithANewDay()
	{
		StartPizzaKitchen(sandbox: false);

		Assert.True(SkillSystem.TryGetPerkStatic(out AmericasThrowPizzaPerk throwPerk));
		throwPerk.Unlock();
		Assert.Contains(101, TemporalSingleton<SkillSystem>.Me.GetUnlockedPerksIDs());
		throwPerk.TryDisablePerk();
		Assert.DoesNotContain(101, TemporalSingleton<SkillSystem>.Me.GetUnlockedPerksIDs());
		// Once disabled, unlocking again leaves perk 101 off.
		throwPerk.Unlock();
		Assert.False(throwPerk.IsUnlock);

		Assert.True(SkillSystem.TryGetPerkStatic(108, out RerollQuestPizzaPerk reroll));
		Assert.False(reroll.CanBeUse);
		reroll.Unlock();
		// Perk 108 starts the day with two uses: two calls take it to 0 and it can't be used any
		// more.
		reroll.Use();
		reroll.Use();
		Assert.Equal(0, reroll.UsageLeft);
		Assert.False(reroll.CanBeUse);
		Assert.True(SkillSystem.TryGetPerkStatic(out RerollOrderPizzaPerk orderReroll));
		Assert.False(orderReroll.CanBeUse);

		// Preparing and starting a new day gives the two uses back.
		Game.CurrentGameService.DayFlow.PrepareDay();
		Game.CurrentGameService.DayFlow.StartDay();
		Assert.Equal(2, reroll.UsageLeft);
		Assert.True(reroll.CanBeUse);
	}
}
