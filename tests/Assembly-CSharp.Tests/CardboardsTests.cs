/*
 * Plays classic Gallarix mode with the first recipe and follows its cardboard figures. A figure
 * fades in and throws product parts at the player's hand at set times. Each hit adds its penalty
 * to the game timer, and throwing pauses during checkout. A figure hit by an item thrown from a
 * crate dissolves. The test ends by serving a plate at the checkout stand and checking the order
 * ID.
 */
using System.Linq;
using CS.GUI;
using CS.Gallarix;
using LanleTix;
using Recipes;
using UnityEngine;
using Xunit;

public class CardboardsTests
{
	private static int Thrown() => Object.FindObjectsOfType<GallarixCardboardThrownMovable>().Length;

	[Fact]
	public void CardboardsThrowAtTheHandAHitCostsTimeAndABumpDissolvesTheOneBumped()
	{
		TestGame.Start();
		GameManager.Me.StartGallarixMode("classic", Game.Configurations.Common.Recipes.AllRecipes[0]);
		TestGame.RunUntil(() => Object.FindObjectOfType<CardboardBehaviour>() != null, 1200);
		CardboardBehaviour cardboard = Object.FindObjectOfType<CardboardBehaviour>();
		Material material = cardboard.GetComponent<Renderer>().material;
		float spawned = Time.time;
		// The material's _Disolve value goes from 1 at spawn to 0 by the first throw, 5 s later.
		// The second throw follows 12 s after spawn.
		Assert.Equal(1f, material.GetFloat("_Disolve"));
		TestGame.RunUntil(() => Thrown() == 1, 400);
		Assert.Equal(0f, material.GetFloat("_Disolve"));
		Assert.Equal(5f, Time.time - spawned, 1);
		GallarixCardboardThrownMovable part = Object.FindObjectOfType<GallarixCardboardThrownMovable>();
		Assert.Equal(10f, part.Penalty);
		Assert.Contains(part.GetComponent<ProductPart>().ID, new[] { 901, 902, 905, 906, 907, 908 });
		Vector3 toHand = Player.Me.HandSpawnPoint.transform.position - part.transform.position;
		// The thrown part starts moving at 0.3 units per second straight toward the hand.
		Assert.Equal(0f, Vector3.Distance(toHand.normalized * 0.3f, part.GetComponent<Rigidbody>().velocity), 3);
		// ahead is how far game time runs ahead of real time. The hit raises it by the part's 10 s
		// penalty.
		float ahead = LeaderboardsManager.GameTime - Time.time;
		TestGame.RunUntil(() => Thrown() == 2, 500);
		Assert.Equal(12f, Time.time - spawned, 1);
		TestGame.RunUntil(() => LeaderboardsManager.GameTime - Time.time > ahead + 1f, 600);
		Assert.Equal(ahead + 10f, LeaderboardsManager.GameTime - Time.time, 2);
		Assert.True(Vector3.Distance(part.transform.position, Player.Me.HandSpawnPoint.transform.position) < 0.2f);

		CheckoutStand stand = TestGame.Place<CheckoutStand>("Checkout", new Vector3(5f, 0f, 0f));
		Game.KitchenServices.ObjectsFactory.CreateContainer(1, Player.Me.MainSpawnPoint, false, true, true);
		ActionsManager.Me.Drop(stand);
		Assert.True(CheckoutStand.Me.DuringCheckout);
		// During checkout, 480 frames pass without a third throw.
		EngineLoop.RunFrames(480);
		Assert.Equal(2, Thrown());

		CardboardBehaviour newest = Object.FindObjectsOfType<CardboardBehaviour>().Single(standing => standing != cardboard);
		// Clicking a crate placed 2 units behind and to the left of the player takes an item, and
		// the camera is turned toward the newest figure. Holding G for 30 frames charges the bar
		// to 29/6/14, about 0.345.
		KitchenObjectsTests.Click(CareerTests.Crate(906, Player.Me.transform.position - new Vector3(2f, 0f, 2f)).transform.position);
		Vector3 toCardboard = newest.transform.position - Player.Me.transform.position;
		FpsCamera.Me.transform.rotation = Quaternion.Euler(-10f, Mathf.Atan2(toCardboard.x, toCardboard.z) * Mathf.Rad2Deg, 0f);
		InputState.SetKey(KeyCode.G, true);
		EngineLoop.RunFrames(30);
		Assert.Equal(29f / 6f / 14f, GUIKitchen.Me.throwProgressBar.Progress, 3);
		InputState.SetKey(KeyCode.G, false);
		// The throw dissolves only the figure it hits. The first figure stays, with its material
		// still at 0.
		TestGame.RunUntil(() => newest == null, 180);
		Assert.Equal(0f, GUIKitchen.Me.throwProgressBar.Progress);
		Assert.Equal(0f, material.GetFloat("_Disolve"));
		Assert.True(newest == null && cardboard != null);

		Container plate = (Container)stand.spawn;
		RecipeScoreData served = null;
		System.Action<RecipeScoreData> onServed = score => served = score;
		CheckoutStand.OnBringOutOrder += onServed;
		ProductPart tomato = TemporalSingleton<ProductsManager>.Me.CreateProduct(906, Player.Me.MainSpawnPoint, false).GetComponent<ProductPart>();
		// The part is thrown with zero velocity and then set 5 cm above the plate, so it lands on
		// the plate within one step.
		ActionsManager.Me.Throw(tomato, Vector3.zero, true, 0f, false);
		tomato.transform.position = plate.transform.position + new Vector3(0f, 0.05f, 0f);
		EngineLoop.Step(1f / 60f);
		ActionsManager.Me.Pick(plate);
		ActionsManager.Me.Drop(stand);
		CheckoutStand.OnBringOutOrder -= onServed;
		Assert.Equal(1, served.ID);
	}
}
