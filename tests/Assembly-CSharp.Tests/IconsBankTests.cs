/*
 * Checks icon lookups. Temperatures map to icons by minimum temperature: 50 to 50, 45 to 0, 100 to
 * 40 and 300 to none. A product type returns the same instance on repeated calls, and null when it
 * has no icon.
 */
using Xunit;

public class IconsBankTests
{
	[Fact]
	public void IconsAreFoundByRangeAndTypeAndMissesGiveTheDefault()
	{
		TestGame.Start();
		IconsBank bank = IconsBank.Me;

		Assert.Equal(50f, bank.GetTemperatureIcon(50f).minTemperature);
		Assert.Equal(0f, bank.GetTemperatureIcon(45f).minTemperature);
		Assert.Equal(40f, bank.GetTemperatureIcon(100f).minTemperature);
		Assert.Null(bank.GetTemperatureIcon(300f));
		Assert.Same(bank.GetProductTypeIcon(DishProductType.Fish), bank.GetProductTypeIcon(DishProductType.Fish));
		Assert.Equal(DishProductType.Fish, bank.GetProductTypeIcon(DishProductType.Fish).ProductType);
		Assert.Null(bank.GetProductTypeIcon(DishProductType.Sauce));
		Assert.NotNull(SocialMediaManager.Me.TwitterData);
	}
}
