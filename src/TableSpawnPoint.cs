/*
 * Handles a surface where the player sets items down. It works out where a held item hovers
 * relative to the cursor, turns away items that may not go on floor spots, and plays a put-down
 * sound chosen by the item's type and id. A left click takes the item from the player's main spawn
 * point and asks the actions manager to predict a collision; only when none is predicted is the
 * item dropped and the base click run. Registration goes through the base spawn point, then plays
 * the sound from the SoundActions table and clears spawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;

public class TableSpawnPoint : SpawnPoint
{
	/// <summary>
	/// Only Cupboard plays put-down sounds (see PlaySound), and only Floor rejects items whose
	/// CanPutOnFloor is false; None does neither.
	/// </summary>
	public enum TableType
	{
		None,
		Cupboard,
		Floor
	}

	/// <summary>
	/// Base height MoveOffset lifts an item above the surface, for example 0.1, before the
	/// close-to-surface or bounds adjustment.
	/// </summary>
	[SerializeField]
	private float baseVerticalOffset = 0.1f;

	public TableSpawnPoint.TableType tableType;

	/// <summary>
	/// When set, MoveOffset halves the base height and skips renderer bounds for every item except
	/// ProductPart, which still gets its bounds added.
	/// </summary>
	[SerializeField]
	private bool shouldMoveOffsetBeCloseToTheSurface;

	/// <summary>
	/// Checked first in PlaySound; when true, no put-down sound plays for any item on this point.
	/// </summary>
	[Header("Sounds")]
	public bool SoundIsBlocked;

	private const int id_paellaPan = 16;

	private const int id_genericPan = 0;

	private const int id_grillPan = 3;

	private const int id_smallPot = 1;

	private const int id_bigPot = 18;

	private const int id_bakeTray = 11;

	private const int id_cuttingBoard = 21;

	private const int id_basket = 14;

	private const int id_kneadingContainer = 40;

	private const int id_pizzaPlateBig = 4001;

	private const int id_pizzaPlateMedium = 4002;

	private const int id_pizzaPlateSmall = 4003;

	private const int id_pizzaJug = 4000;

	private const int id_pizzaBasket = 4004;

	private const int id_pipette = 23;

	private const int id_gas = 10;

	private const int id_extingusiher = 9;

	private const int id_television = 916;

	private const int id_kneadingToolBeater = 2004;

	private const int id_kneadingToolHook = 2005;

	private const int id_kneadingToolWhisk = 2006;

	private const int id_pizzaGNContainer = 4010;

	private const int id_pizzaTable = 4160;

	private const int id_basketball = 5506;

	private const int id_shoeL = 5515;

	private const int id_shoeR = 5516;

	private const int id_rat_lure = 5351;

	private const int id_armadillo_lure = 5352;

	private const int id_vulture_lure = 5353;

	private const int id_endgame = 5506;

	private const int id_skewer = 5010;

	private const int id_handBlender = 13;

	private const int id_pizzaPeel = 4005;

	/// <summary>
	/// Maps an item type to its put-down sound handler. PlaySound runs the first key that is the
	/// item's exact type or a base class of it, so when an item matches several keys, the key
	/// reached first decides. The handlers are static fields, so they are already set when each
	/// instance builds this table.
	/// </summary>
	public Dictionary<Type, Action<IMovable>> SoundActions = new Dictionary<Type, Action<IMovable>>
	{
		{
			typeof(Container),
			ContainerSound
		},
		{
			typeof(BurnPart),
			BurnPartSound
		},
		{
			typeof(GrillSkewer),
			SkewerSound
		},
		{
			typeof(DummyMovable),
			DummyMovableSound
		},
		{
			typeof(Sponge),
			SpongeSound
		},
		{
			typeof(InfiniteFluidProduct),
			InfiniteFluidProductSound
		},
		{
			typeof(ProductPart),
			ProductPartSound
		},
		{
			typeof(CannedInfiniteSpawnProduct),
			CannedInfiniteSpawnProductSound
		},
		{
			typeof(InfiniteSpawnProduct),
			InfiniteSpawnProductSound
		},
		{
			typeof(Pizza.InfiniteLooseProductDispenser),
			InfiniteLooseProductDispenserSound
		},
		{
			typeof(InfiniteProduct),
			InfiniteProductSound
		},
		{
			typeof(MovableTool),
			MovableToolSound
		},
		{
			typeof(CannedProduct),
			CannedProductSound
		}
	};

	/// <summary>
	/// Tools play only their own configured sound, with their own delay; without one they stay
	/// silent.
	/// </summary>
	private static Action<IMovable> MovableToolSound = delegate(IMovable im)
	{
		MovableTool movableTool = im as MovableTool;
		if (!(movableTool == null))
		{
			if (!string.IsNullOrEmpty(movableTool.CustomPutDownSound))
			{
				MasterAudio.PlaySound3DAtTransform(movableTool.CustomPutDownSound, movableTool.transform, 1f, null, movableTool.CustomPutDownSoundDelay);
			}
		}
	};

	/// <summary>
	/// A custom sound with its own delay wins; otherwise the id picks the group. Unlisted ids go to
	/// the default branch, where breakability is tested before the id range, so a breakable
	/// container with id 2120 plays PlateOnTable. An unbreakable container with id 2120 plays
	/// Pot_Hit1 after 0.1 seconds, and any other unlisted id plays DefaultOnTable with no delay.
	/// The fifth argument is the delay in seconds.
	/// </summary>
	private static Action<IMovable> ContainerSound = delegate(IMovable im)
	{
		Container container = im as Container;
		if (!(container == null))
		{
			if (!string.IsNullOrEmpty(container.CustomPutDownSound))
			{
				MasterAudio.PlaySound3DAtTransform(container.CustomPutDownSound, container.transform, 1f, null, container.CustomPutDownSoundDelay);
			}
			else
			{
				switch (container.id)
				{
				default:
					if (container.PhysicsController.CanBreak)
					{
						MasterAudio.PlaySound3DAtTransform("PlateOnTable", container.transform, 1f, null, 0.07f);
					}
					else if (container.id >= 2100 && container.id <= 2147)
					{
						MasterAudio.PlaySound3DAtTransform("Pot_Hit1", container.transform, 1f, null, 0.1f);
					}
					else
					{
						MasterAudio.PlaySound3DAtTransform("DefaultOnTable", container.transform, 1f, null, 0f);
					}
					break;
				case id_bigPot:
				case id_smallPot:
				case id_bakeTray:
					MasterAudio.PlaySound3DAtTransform("PotOnTable", container.transform, 1f, null, 0.1f);
					break;
				case id_cuttingBoard:
					MasterAudio.PlaySound3DAtTransform("CuttingBoardPut", container.transform, 1f, null, 0.15f);
					break;
				case id_basket:
					MasterAudio.PlaySound3DAtTransform("FryerBasketPut", container.transform, 1f, null, 0.05f);
					break;
				case id_kneadingContainer:
					MasterAudio.PlaySound3DAtTransform("KneadingContainerPhysics", container.transform, 1f, null, 0.05f);
					break;
				// These three ids share the PanOnTable group; the sixth argument names a specific
				// variation within it, so each pan gets its own sound.
				case id_paellaPan:
					MasterAudio.PlaySound3DAtTransform("PanOnTable", container.transform, 1f, null, 0.1f, "SFX_Paella_Put");
					break;
				case id_genericPan:
					MasterAudio.PlaySound3DAtTransform("PanOnTable", container.transform, 1f, null, 0.1f, "SFX_Pan_Put");
					break;
				case id_grillPan:
					MasterAudio.PlaySound3DAtTransform("PanOnTable", container.transform, 1f, null, 0.1f, "SFX_Grillpan_Put");
					break;
				case id_pizzaPlateBig:
				case id_pizzaPlateMedium:
				case id_pizzaPlateSmall:
					MasterAudio.PlaySound3DAtTransform("PlateOnTable", container.transform, 1f, null, 0.07f);
					break;
				case id_pizzaJug:
					MasterAudio.PlaySound3DAtTransform("jug_putdown", container.transform, 1f, null, 0.12f);
					break;
				case id_pizzaBasket:
					MasterAudio.PlaySound3DAtTransform("basket_putdown", container.transform, 1f, null, 0.1f);
					break;
				case id_pipette:
					MasterAudio.PlaySound3DAtTransform("Pipette_Put_Down", container.transform, 1f, null, 0.1f);
					break;
				}
			}
		}
	};

	/// <summary>
	/// Every BurnPart plays GasPut, whatever its id.
	/// </summary>
	private static Action<IMovable> BurnPartSound = delegate(IMovable im)
	{
		BurnPart burnPart = im as BurnPart;
		MasterAudio.PlaySound3DAtTransform("GasPut", burnPart.transform, 1f, null, 0.1f);
	};

	private static Action<IMovable> SkewerSound = delegate(IMovable im)
	{
		GrillSkewer grillSkewer = im as GrillSkewer;
		MasterAudio.PlaySound3DAtTransform("Skewer_Put_Down", grillSkewer.transform, 1f, null, 0.1f);
	};

	private static Action<IMovable> CannedInfiniteSpawnProductSound = delegate(IMovable im)
	{
		CannedInfiniteSpawnProduct cannedInfiniteSpawnProduct = im as CannedInfiniteSpawnProduct;
		if (!(cannedInfiniteSpawnProduct == null))
		{
			MasterAudio.PlaySound3DAtTransform("DefaultOnTable", cannedInfiniteSpawnProduct.transform, 1f, null, 0.1f);
		}
	};

	/// <summary>
	/// A custom sound wins first. Ids 2100 to 2147 inclusive are caught before the switch and never
	/// reach it. Listed ids map to fixed groups (5351 to 5353 share Decoy_Put_Down), and unlisted
	/// ids play DefaultOnTable after 0.1 seconds.
	/// </summary>
	private static Action<IMovable> DummyMovableSound = delegate(IMovable im)
	{
		DummyMovable dummyMovable = im as DummyMovable;
		if (!(dummyMovable == null))
		{
			if (!string.IsNullOrEmpty(dummyMovable.CustomPutDownSound))
			{
				MasterAudio.PlaySound3DAtTransform(dummyMovable.CustomPutDownSound, dummyMovable.transform, 1f, null, dummyMovable.CustomPutDownSoundDelay);
			}
			else if (dummyMovable.id >= 2100 && dummyMovable.id <= 2147)
			{
				MasterAudio.PlaySound3DAtTransform("Pot_Hit1", dummyMovable.transform, 1f, null, 0.1f);
			}
			else
			{
				switch (dummyMovable.id)
				{
				default:
					MasterAudio.PlaySound3DAtTransform("DefaultOnTable", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_extingusiher:
					MasterAudio.PlaySound3DAtTransform("ExtinguisherPut", dummyMovable.transform, 1f, null, 0f);
					break;
				case id_television:
					MasterAudio.PlaySound3DAtTransform("TelevisionPut", dummyMovable.transform, 1f, null, 0f);
					break;
				case id_kneadingToolBeater:
					MasterAudio.PlaySound3DAtTransform("RegisterKneadingTool", dummyMovable.transform, 1f, null, 0f);
					break;
				case id_kneadingToolHook:
					MasterAudio.PlaySound3DAtTransform("RegisterKneadingTool", dummyMovable.transform, 1f, null, 0f);
					break;
				case id_kneadingToolWhisk:
					MasterAudio.PlaySound3DAtTransform("RegisterKneadingTool", dummyMovable.transform, 1f, null, 0f);
					break;
				case id_pizzaTable:
					MasterAudio.PlaySound3DAtTransform("woodentable_putdown", dummyMovable.transform, 1f, null, 0f);
					break;
				case id_pizzaGNContainer:
					MasterAudio.PlaySound3DAtTransform("container_putdown", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_basketball:
					MasterAudio.PlaySound3DAtTransform("Basketball_Put_Down", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_shoeL:
					MasterAudio.PlaySound3DAtTransform("Shoes_Put_Down", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_shoeR:
					MasterAudio.PlaySound3DAtTransform("Shoe_Put_Down", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_rat_lure:
					MasterAudio.PlaySound3DAtTransform("Decoy_Put_Down", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_armadillo_lure:
					MasterAudio.PlaySound3DAtTransform("Decoy_Put_Down", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_vulture_lure:
					MasterAudio.PlaySound3DAtTransform("Decoy_Put_Down", dummyMovable.transform, 1f, null, 0.1f);
					break;
				case id_skewer:
					MasterAudio.PlaySound3DAtTransform("Skewer_Put_Down", dummyMovable.transform, 1f, null, 0.1f);
					break;
				}
			}
		}
	};

	private static Action<IMovable> SpongeSound = delegate(IMovable im)
	{
		Sponge sponge = im as Sponge;
		MasterAudio.PlaySound3DAtTransform("SpongeSplat", sponge.transform);
	};

	/// <summary>
	/// Checked in order: custom sound, carton, flour bag, then bottle. The custom sound uses a
	/// fixed 0.15 second delay rather than a per-item delay.
	/// </summary>
	private static Action<IMovable> InfiniteFluidProductSound = delegate(IMovable im)
	{
		InfiniteFluidProduct infiniteFluidProduct = im as InfiniteFluidProduct;
		if (infiniteFluidProduct != null && !string.IsNullOrEmpty(infiniteFluidProduct.CustomPutDownSound))
		{
			MasterAudio.PlaySound3DAtTransform(infiniteFluidProduct.CustomPutDownSound, infiniteFluidProduct.transform, 1f, null, 0.15f);
		}
		else if (infiniteFluidProduct != null && infiniteFluidProduct.IsCarton)
		{
			MasterAudio.PlaySound3DAtTransform("CartonBottlePut", infiniteFluidProduct.transform, 1f, null, 0.15f);
		}
		else if (infiniteFluidProduct != null && infiniteFluidProduct.IsFlourBag)
		{
			MasterAudio.PlaySound3DAtTransform("flourbag_putdown", infiniteFluidProduct.transform, 1f, null, 0.15f);
		}
		else
		{
			MasterAudio.PlaySound3DAtTransform("BottlePut", infiniteFluidProduct.transform, 1f, null, 0.1f);
		}
	};

	private static Action<IMovable> InfiniteSpawnProductSound = delegate(IMovable im)
	{
		InfiniteSpawnProduct infiniteSpawnProduct = im as InfiniteSpawnProduct;
		if (!(infiniteSpawnProduct == null))
		{
			MasterAudio.PlaySound3DAtTransform("BottlePut", infiniteSpawnProduct.transform, 1f, null, 0.1f);
		}
	};

	private static Action<IMovable> InfiniteLooseProductDispenserSound = delegate(IMovable im)
	{
		Pizza.InfiniteLooseProductDispenser infiniteLooseProductDispenser = im as Pizza.InfiniteLooseProductDispenser;
		if (!(infiniteLooseProductDispenser == null))
		{
			MasterAudio.PlaySound3DAtTransform("flourbag_putdown", infiniteLooseProductDispenser.transform, 1f, null, 0.12f);
		}
	};

	private static Action<IMovable> CannedProductSound = delegate(IMovable im)
	{
		CannedProduct cannedProduct = im as CannedProduct;
		if (!(cannedProduct == null))
		{
			MasterAudio.PlaySound3DAtTransform("DefaultOnTable", cannedProduct.transform, 1f, null, 0.1f);
		}
	};

	private static Action<IMovable> ToolsSound = delegate(IMovable im)
	{
		Tool tool = im as Tool;
		if (!(tool == null))
		{
			if (string.IsNullOrEmpty(tool.CustomPutDownSound))
			{
				MasterAudio.PlaySound3DAtTransform(tool.CustomPutDownSound, tool.transform);
			}
			else
			{
				switch (tool.id)
				{
				default:
					MasterAudio.PlaySound3DAtTransform("DefaultOnTable", tool.transform, 1f, null, 0.1f);
					break;
				case id_handBlender:
					MasterAudio.PlaySound3DAtTransform("BlenderPut", tool.transform);
					break;
				case id_pizzaPeel:
					MasterAudio.PlaySound3DAtTransform("pizzapeel_putdown_throw", tool.transform);
					break;
				}
			}
		}
	};

	/// <summary>
	/// Every product part plays DefaultOnTable; its id does not change the sound.
	/// </summary>
	private static Action<IMovable> ProductPartSound = delegate(IMovable im)
	{
		ProductPart product = im as ProductPart;
		MasterAudio.PlaySound3DAtTransform("DefaultOnTable", product.transform, 1f, null, 0.1f);
	};

	private static Action<IMovable> InfiniteProductSound = delegate(IMovable im)
	{
		InfiniteProduct infiniteProduct = im as InfiniteProduct;
		if (!(infiniteProduct == null))
		{
			MasterAudio.PlaySound3DAtTransform("pack_putdown", infiniteProduct.transform, 1f, null, 0.12f);
		}
	};

	/// <summary>
	/// The sound plays only after the base registration and only when playSound is true. spawn is
	/// then cleared on every call, including loads with fromSave set.
	/// </summary>
	public override void RegisterMovable(IMovable toRegister, bool copy, bool pay, bool playSound = true, bool fromSave = false)
	{
		base.RegisterMovable(toRegister, copy, pay, playSound, fromSave);
		if (playSound)
		{
			PlaySound(toRegister);
		}
		spawn = null;
	}

	/// <summary>
	/// Returns the local-space offset from this point to where a moved item hovers over it.
	/// </summary>
	public override Vector3 MoveOffset(IMovable movable)
	{
		// Hit point minus this position gives the world-space distance from this point to the
		// cursor.
		Vector3 vector = -(base.transform.position - Game.KitchenServices.KitchenInput.hoveredHitPoint);
		Renderer currentRenderer = movable.PhysicsController.CurrentRenderer;
		// The hit height is dropped; the item always hovers at a fixed height above this point,
		// for example 0.1.
		vector.y = baseVerticalOffset;
		// Halves the height, for example from 0.1 to 0.05, and skips bounds; ProductPart items
		// always fall through to the bounds branch instead.
		if (shouldMoveOffsetBeCloseToTheSurface && !(movable is ProductPart))
		{
			vector.y /= 2f;
		}
		else if (currentRenderer != null)
		{
			// Adds half the rendered height, so the item's bottom rather than its centre sits at
			// the offset; for example, 0.1 plus extents of 0.2 gives 0.3. With no renderer, only
			// the base height remains.
			vector.y += currentRenderer.bounds.extents.y;
		}
		// InverseTransformDirection applies only this point's rotation, not its position or scale.
		return base.transform.InverseTransformDirection(vector);
	}

	/// <summary>
	/// On a floor spot, an item that can't go on the floor ends the click here; an empty hand
	/// (null) still passes through.
	/// </summary>
	public override void OnLeftClick()
	{
		IMovable what = Player.Me.MainSpawnPoint.spawn;
		if (tableType == TableType.Floor)
		{
			if (what != null && !what.CanPutOnFloor)
			{
				return;
			}
		}
		// Dropping and the base click happen only when the callback reports no collision; a
		// predicted collision leaves the item where it is.
		WIUtils.Singleton<ActionsManager>.Me.PredictCollision(what, this, delegate(bool value)
		{
			if (!value)
			{
				if (what != null)
				{
					what.OnDrop(this);
				}
				base.OnLeftClick();
			}
		});
	}

	/// <summary>
	/// Acts only while this point is hovered and the player holds an active item. It applies the
	/// same floor rule as OnLeftClick, but to ActiveMovable rather than the main spawn point's
	/// item. It then queries the left click with a time buffer and the tut_put argument, except for
	/// a Shelter.Rifle.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if (!IsHovered || Player.Me.ActiveMovable == null)
		{
			return;
		}
		if (tableType == TableType.Floor && !Player.Me.ActiveMovable.CanPutOnFloor)
		{
			return;
		}
		if (!(Player.Me.ActiveMovable is Shelter.Rifle))
		{
			Game.Input.LeftClick.GetButtonDown(true, "tut_put");
		}
	}

	/// <summary>
	/// Runs only on Cupboard tables and not while SoundIsBlocked. It walks a copy of the keys, runs
	/// the handler of the first key that is the item's runtime type or a base class of it, and
	/// stops, so at most one sound plays. An item of no listed type plays nothing.
	/// </summary>
	private void PlaySound(IMovable im)
	{
		if (SoundIsBlocked)
		{
			return;
		}
		if (tableType != TableType.Cupboard)
		{
			return;
		}
		foreach (Type item in SoundActions.Keys.ToArray())
		{
			if (im.GetType().IsSubclassOf(item) || im.GetType().Equals(item))
			{
				SoundActions[item](im);
				break;
			}
		}
	}
}
