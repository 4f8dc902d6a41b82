/*
 * Exercises kitchen objects in a career game: stacks that hand out items and take them back,
 * tables and floors that accept the held item, tongs, spawners and temporary spawn points, bounds
 * areas, tool registration, and a door-linked outline with a timed object thrower. Most objects
 * are built in code while inactive, and their fields are set before activation so their Unity
 * start-up callbacks see those values. Clicks go through a shared helper that aims the
 * first-person camera straight down at a point. EngineLoop steps advance physics, timers and
 * input.
 */
using System.Collections.Generic;
using System.Linq;
using CS.GUI;
using DarkTonic.MasterAudio;
using LanleTix;
using ProductsTransformation;
using Spawnpoints;
using UnityEngine;
using Xunit;

public class KitchenObjectsTests
{
	/// <summary>
	/// Aims the camera one unit above the point and looks straight down. It steps one frame so
	/// hover detection can settle, then presses and releases the left mouse button on the next two
	/// frames. KitchenWindowsTests also uses this helper.
	/// </summary>
	internal static void Click(Vector3 at)
	{
		FpsCamera.Me.transform.position = at + Vector3.up;
		FpsCamera.Me.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		EngineLoop.Step(0.02f);
		InputState.SetMouseButton(0, true);
		EngineLoop.Step(0.02f);
		InputState.SetMouseButton(0, false);
		EngineLoop.Step(0.02f);
	}

	[Fact]
	public void StackGivesContainersTakesEmptyOnesBackAndCountsThem()
	{
		TestGame.Career();
		Stack stack = TestGame.Place<Stack>("PlateStack", new Vector3(0f, 0f, 1.5f));
		// JsonUtility overwrites serialized fields in place, so this sets what the stack hands
		// out.
		JsonUtility.FromJsonOverwrite("{\"type\": \"Container\", \"idToCreate\": 1}", stack);
		List<Clickable> bought = new List<Clickable>();
		Stack.OnBuy += bought.Add;

		// Hovering alone for two frames is expected to show the buy hint and the hover window for
		// this stack.
		FpsCamera.Me.transform.position = stack.transform.position + Vector3.up;
		FpsCamera.Me.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		EngineLoop.Step(0.02f);
		EngineLoop.Step(0.02f);
		Assert.Equal("tut_buycon", GUIKitchen.Me.tutorial.GetComponentInChildren<GUIInputTutorial>().TextKey);
		Assert.Same(stack, GUIKitchen.Me.hoverWindow.Shown);
		Click(stack.transform.position);
		Container plate = Player.Me.ActiveContainer;
		Assert.Equal(1, plate.id);
		Assert.True(plate.SaveInGame);
		Assert.True(MasterAudio.IsSoundGroupPlaying("PlateOnTable"));

		// Clicking the stack with the plate in hand takes the plate back. The plate object is
		// destroyed and countOfPutoff rises to 1.
		Click(stack.transform.position);
		Assert.Null(Player.Me.ActiveMovable);
		Assert.True(plate == null);
		Assert.Equal(1, stack.countOfPutoff);

		// The next click hands out that put-back plate. The count returns to 0 and the new plate
		// is not saved in game. OnBuy has now fired for the first click and this one.
		Click(stack.transform.position);
		Assert.False(Player.Me.ActiveContainer.SaveInGame);
		Assert.Equal(0, stack.countOfPutoff);
		Assert.Equal(2, bought.Count);

		ActionsManager.Me.Remove(Player.Me.ActiveMovable);
		Stack crate = TestGame.Place<Stack>("TomatoCrate", new Vector3(1f, 0f, 1.5f));
		JsonUtility.FromJsonOverwrite("{\"type\": \"Product\", \"idToCreate\": 906}", crate);
		Click(crate.transform.position);
		Assert.Equal(906, Player.Me.ActivePart.ID);
		Assert.IsType<Product>(bought.Last());
		Stack.OnBuy -= bought.Add;

		// The save pack captures countOfPutoff at save time and writes the 4 back on AfterLoad.
		stack.countOfPutoff = 4;
		ISavePack save = stack.SaveYourself();
		stack.countOfPutoff = 0;
		save.AfterLoad();
		Assert.Equal(4, stack.countOfPutoff);
	}

	[Fact]
	public void TablesTakeTheHeldItemWhereTheCursorPointsUnlessItWouldCollide()
	{
		TestGame.Career();
		TableSpawnPoint counter = TestGame.Place<TableSpawnPoint>("Counter", new Vector3(0f, 0f, 1.5f));
		counter.tableType = TableSpawnPoint.TableType.Cupboard;
		BoxCollider counterTop = counter.GetComponent<BoxCollider>();
		// A centre of -0.5 with a height of 1 puts the collider's top face at the counter's own
		// height, y 0.
		counterTop.size = new Vector3(2f, 1f, 1f);
		counterTop.center = new Vector3(0f, -0.5f, 0f);
		TemporalSingleton<ProductsManager>.Me.CreateProduct(906, Player.Me.MainSpawnPoint, false);
		ProductPart tomato = Player.Me.ActivePart;

		// The jar spans x -0.28 to -0.20, just beside the click at -0.3. That is close enough for
		// placement there to be refused, so the item stays in hand.
		GameObject jar = new GameObject("Jar");
		jar.transform.position = new Vector3(-0.24f, 0.1f, 1.5f);
		jar.AddComponent<BoxCollider>().size = new Vector3(0.08f, 0.2f, 0.1f);
		Click(new Vector3(-0.3f, 0f, 1.5f));
		Assert.Same(tomato, Player.Me.ActivePart);

		// DestroyImmediate removes the jar at once, so the retry has nothing to collide with.
		Object.DestroyImmediate(jar);
		Click(new Vector3(-0.3f, 0f, 1.5f));
		Assert.Null(Player.Me.ActiveMovable);
		Assert.Same(counter, tomato.OwnerSpawnPoint);
		// The item lands at the clicked x, resting above the top face at y 0.
		Assert.Equal(-0.3f, tomato.transform.position.x, 3);
		Assert.Equal(0.13f, tomato.transform.position.y, 3);
		Assert.True(MasterAudio.IsSoundGroupPlaying("DefaultOnTable"));

		TableSpawnPoint floor = TestGame.Place<TableSpawnPoint>("Floor", new Vector3(0f, -1f, 4f));
		floor.tableType = TableSpawnPoint.TableType.Floor;
		// Clicking the item where it lies picks it back up.
		Click(tomato.transform.position);
		Assert.Same(tomato, Player.Me.ActivePart);
		// With canPutOnFloor false the floor refuses the item; setting it back to true lets it
		// land.
		JsonUtility.FromJsonOverwrite("{\"canPutOnFloor\": false}", tomato);
		Click(floor.transform.position);
		Assert.Same(tomato, Player.Me.ActivePart);
		JsonUtility.FromJsonOverwrite("{\"canPutOnFloor\": true}", tomato);
		Click(floor.transform.position);
		Assert.Same(floor, tomato.OwnerSpawnPoint);
	}

	[Fact]
	public void TongsTakeOnlyLowPiecesAndCloseTheirJaws()
	{
		TestGame.Career();
		GameObject tongs = new GameObject("Tongs");
		// Built inactive so the fork has its height limit and the jaws are parented before either
		// component starts.
		tongs.SetActive(false);
		Fork fork = tongs.AddComponent<Fork>();
		fork.maxSpawnYBounds = 0.1f;
		GameObject jaws = new GameObject("Jaws");
		jaws.transform.SetParent(tongs.transform);
		TongsSpawnPoint grip = jaws.AddComponent<TongsSpawnPoint>();
		tongs.SetActive(true);

		Product tall = TemporalSingleton<ProductsManager>.Me.CreateProduct(907, Player.Me.MainSpawnPoint, false);
		// At 0.3 tall the product exceeds the 0.1 limit, so the grip refuses it.
		tall.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.3f, 0.1f);
		Assert.False(grip.CanTake(tall.GetComponent<ProductPart>()));
		ActionsManager.Me.Remove(tall.GetComponent<ProductPart>());
		Product slice = TemporalSingleton<ProductsManager>.Me.CreateProduct(906, Player.Me.MainSpawnPoint, false);
		ActionsManager.Me.Drop(grip);
		Assert.Same(grip, slice.GetComponent<ProductPart>().OwnerSpawnPoint);
		Assert.True(fork.JawsClosed);
		Assert.True(fork.HoldsItem());
		Assert.False(fork.CheckHeight(fork.maxSpawnYBounds));

		// Clicking the slice moves it from the tongs to the player's hand and leaves the tongs
		// empty.
		Click(slice.transform.position);
		Assert.Same(slice.GetComponent<ProductPart>(), Player.Me.ActivePart);
		Assert.False(fork.HoldsItem());
	}

	[Fact]
	public void SpawnersCreateTheirObjectsOnceAndTemporaryPointsForwardOrExpire()
	{
		TestGame.Career();
		int spawned = 0, partsSpawned = 0;
		// RequestSpawn creates a one-off spawner whose callback counts products. The part counter
		// is hooked through ProductSpawned before the first step, so it also sees the first part.
		SpawnPointThatSpawnsProductPart spawner = SpawnPointThatSpawnsProductPart.RequestSpawn(906, new Vector3(1f, 0f, 0f), (Product product) => spawned++);
		spawner.ProductSpawned += product => product.ProductPartSpawned += part => partsSpawned++;
		// Two steps are expected to spawn exactly one product and one part. After 60 more frames
		// the spawner has removed itself.
		EngineLoop.Step(0.02f);
		EngineLoop.Step(0.02f);
		Assert.Equal(1, spawned);
		Assert.Equal(1, partsSpawned);
		Assert.Equal(906, ((ProductPart)spawner.spawn).ID);
		EngineLoop.RunFrames(60, 0.02f);
		// Unity's overloaded == reports destroyed objects as null.
		Assert.True(spawner == null);

		SpawnPointThatSpawnsContainer containerSpawner = new GameObject("Shelf").AddComponent<SpawnPointThatSpawnsContainer>();
		containerSpawner.idToCreate = 2;
		EngineLoop.Step(0.02f);
		Assert.Equal(2, ((Container)containerSpawner.spawn).id);

		SpawnPoint shelf = new GameObject("Rack").AddComponent<SpawnPoint>();
		TemporarySpawnpoint temporary = new GameObject("Drop").AddComponent<TemporarySpawnpoint>();
		temporary.parentSpawnPoint = shelf;
		// Anything dropped on the temporary point is expected to pass on to its parent shelf. The
		// point then raises MovableRegistered, leaves the shelf's list and is destroyed.
		shelf.spawnPoints = new List<SpawnPoint> { temporary };
		IMovable arrived = null;
		temporary.MovableRegistered += movable => arrived = movable;
		Product onion = TemporalSingleton<ProductsManager>.Me.CreateProduct(907, Player.Me.MainSpawnPoint, false);
		ActionsManager.Me.Drop(temporary);
		EngineLoop.Step(0.02f);
		Assert.Same(onion.GetComponent<ProductPart>(), shelf.spawn);
		Assert.Same(shelf.spawn, arrived);
		Assert.Empty(shelf.spawnPoints);
		Assert.True(temporary == null);

		TemporarySpawnpoint expiring = new GameObject("Drop").AddComponent<TemporarySpawnpoint>();
		expiring.parentSpawnPoint = shelf;
		shelf.spawnPoints.Add(expiring);
		// With a 0.5 s lifetime, 20 frames of 0.02 s make 0.4 s and the point still exists. Ten
		// more frames reach 0.6 s, by which time it has expired and left the list.
		expiring.InitLifetime(0.5f);
		EngineLoop.RunFrames(20, 0.02f);
		Assert.False(expiring == null);
		EngineLoop.RunFrames(10, 0.02f);
		Assert.True(expiring == null);
		Assert.Empty(shelf.spawnPoints);

		SpawnpointWithMovablesList loose = new GameObject("Loose").AddComponent<SpawnpointWithMovablesList>();
		// A list spawn point with no children reports no movables.
		Assert.Empty(loose.Movables);
		Container bowl = Game.KitchenServices.ObjectsFactory.CreateContainer(1, shelf, false, true, true);
		SpawnpointWithMovablesList inBowl = new GameObject("InBowl").AddComponent<SpawnpointWithMovablesList>();
		inBowl.transform.SetParent(bowl.transform);
		// The copy made by Instantiate, not inBowl itself, is expected to list the pepper created
		// at the bowl's first child spawn point.
		SpawnpointWithMovablesList listed = Object.Instantiate(inBowl, bowl.transform);
		Product pepper = TemporalSingleton<ProductsManager>.Me.CreateProduct(906, bowl.GetComponentInChildren<SpawnPoint>(), false);
		Assert.Contains(pepper.GetComponent<ProductPart>(), listed.Movables);
	}

	[Fact]
	public void AnAreaWithoutAMarkerPutsTheClickedItemInPlaceAndStaysWhereItIs()
	{
		TestGame.Career();
		GameObject shelf = new GameObject("Shelf");
		// Kept inactive until the corners exist and spawnpointEdges is set, so BoundsSpawnpoint
		// starts with its outline in place.
		shelf.SetActive(false);
		shelf.transform.position = new Vector3(0f, 0f, 1.5f);
		shelf.AddComponent<BoxCollider>().size = new Vector3(1f, 0.02f, 0.6f);
		// The four corners at plus or minus 0.5 by 0.3 outline the 1 by 0.6 collider.
		Transform[] corners = new[] { new Vector3(0.5f, 0f, 0.3f), new Vector3(0.5f, 0f, -0.3f), new Vector3(-0.5f, 0f, -0.3f), new Vector3(-0.5f, 0f, 0.3f) }
			.Select(corner => { Transform t = new GameObject("Corner").transform; t.SetParent(shelf.transform, false); t.localPosition = corner; return t; }).ToArray();
		BoundsSpawnpoint area = shelf.AddComponent<BoundsSpawnpoint>();
		TestGame.Set(area, "spawnpointEdges", corners);
		shelf.SetActive(true);
		Movable spoon = TestGame.Place<Movable>("Spoon", new Vector3(2f, 0f, 1.5f));
		spoon.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.02f, 0.1f);
		// The first click picks up the spoon, and the click on the shelf puts it into the area.
		Click(spoon.transform.position);
		Click(shelf.transform.position);
		Assert.Same(area, spoon.OwnerSpawnPoint);
		ProductPart tomato = TemporalSingleton<ProductsManager>.Me.CreateProduct(906, Player.Me.MainSpawnPoint, false).GetComponent<ProductPart>();

		// A second item is placed in the same area at a spot other than the shelf's centre, and
		// the shelf itself does not move.
		Click(shelf.transform.position);
		EngineLoop.Step(0.02f);
		Assert.Same(area, tomato.OwnerSpawnPoint);
		Assert.Equal(new Vector3(0f, 0f, 1.5f), shelf.transform.position);
		Assert.NotEqual(shelf.transform.position, tomato.transform.position);
	}

	[Fact]
	public void ToolsRegisterWithTheirPriceAndAreForgottenWhenTheKitchenIsLeft()
	{
		TestGame.Career();
		GameObject knifeObject = new GameObject("Knife");
		// Inactive so id, GlobalId and spawnPoints are set before the tool starts and registers
		// itself.
		knifeObject.SetActive(false);
		MovableTool knife = knifeObject.AddComponent<MovableTool>();
		knife.id = 7;
		knife.GlobalId = 70;
		knife.spawnPoints = new List<SpawnPoint>();
		knifeObject.SetActive(true);

		Assert.Equal(60f, knife.Cost);
		Assert.Null(knife.MainSpawnPoint);
		// The tool is found by id 7 and by global id 70, but not when looked up as another tool
		// type.
		Assert.Same(knife, Game.KitchenServices.Tools.GetNonZeroTool(7));
		Assert.Same(knife, Game.KitchenServices.Tools.FindTool<MovableTool>(7));
		Assert.Null(Game.KitchenServices.Tools.FindTool<Fork>(7));
		Assert.Same(knife, Game.KitchenServices.Tools.GetMovableTool(70));
		Assert.Equal(new[] { knife }, Game.KitchenServices.Tools.FindTools<MovableTool>());

		// Leaving for the main menu is expected to clear the tool registry.
		GameManager.Me.OpenMainMenu();
		TestGame.RunUntil(() => GameManager.Me.IsMenu && !Game.UIFacade.LoadingScreenShown);
		Assert.Null(Game.KitchenServices.Tools.GetNonZeroTool(7));
	}

	[Fact]
	public void OutlineFollowsItsDoorAndTheSpawnerThrowsConfiguredObjects()
	{
		TestGame.Career();
		GameObject cupboard = new GameObject("Cupboard");
		// Inactive until the outline has been linked to the door.
		cupboard.SetActive(false);
		cupboard.transform.position = new Vector3(0f, 0f, 1.5f);
		cupboard.AddComponent<BoxCollider>();
		Door door = cupboard.AddComponent<Door>();
		GameObject outlineObject = new GameObject("Outline");
		outlineObject.transform.SetParent(cupboard.transform);
		SpawnPointCustomOutline outline = outlineObject.AddComponent<SpawnPointCustomOutline>();
		TestGame.Set(outline, "door", door);
		cupboard.SetActive(true);
		Assert.False(outline.gameObject.activeSelf);
		// Opening the door shows the outline, and closing it hides the outline again.
		Click(cupboard.transform.position);
		Assert.True(door.IsOpen);
		Assert.True(outline.gameObject.activeSelf);
		Click(cupboard.transform.position);
		Assert.False(outline.gameObject.activeSelf);

		GameObject magic = new GameObject("Magic");
		magic.SetActive(false);
		MagicalObjectsSpawner spawner = magic.AddComponent<MagicalObjectsSpawner>();
		DummySpawnPoint template = new GameObject("Template").AddComponent<DummySpawnPoint>();
		TestGame.Set(spawner, "beginSpawnPointTemplate", template);
		TestGame.Set(spawner, "secondsIntervalBetweenSpawns", 0.5f);
		TestGame.Set(spawner, "throwForce", 3f);
		magic.SetActive(true);
		spawner.Initialize();
		ObjectsIDCollection collection = new ObjectsIDCollection { productIDs = new List<int> { 906, 907 }, containerIDs = new List<int> { 1 } };

		// GetIDCount is expected to stay at 2 through the first 0.4 s and reach 0 by 2 s. By then
		// three objects have been thrown.
		spawner.SpawnElements(collection);
		Assert.Equal(2, collection.GetIDCount());
		EngineLoop.RunFrames(20, 0.02f);
		Assert.Equal(2, collection.GetIDCount());
		EngineLoop.RunFrames(80, 0.02f);
		Assert.Equal(0, collection.GetIDCount());
		Assert.False(spawner.IsSpawning);
		// Thrown objects are those moving with no owner spawn point. Each should move at the throw
		// force, 3.
		List<Rigidbody> thrown = Object.FindObjectsOfType<Rigidbody>().Where(body => body.GetComponent<IMovable>()?.OwnerSpawnPoint == null && body.velocity != Vector3.zero).ToList();
		Assert.Equal(3, thrown.Count);
		Assert.All(thrown, body => Assert.Equal(3f, body.velocity.magnitude, 3));
		// No template copies remain under the spawner once spawning has ended.
		Assert.Empty(spawner.GetComponentsInChildren<DummySpawnPoint>());
	}
}
