/*
 * Each frame, picks one contextual mouse cursor for the pair of hovered clickable and held
 * movable. Update gathers every cursor that fits into a list, in a fixed order, and PickCursor
 * shows only the first entry, so the order of the checks in Update is the priority order.
 * GetShelterCursor, HandlePuttingDown and the cake covering helpers add their own candidates into
 * that same flow. SetCursor then turns on only the child CustomCursorDisplay objects whose type
 * matches. While a forced cursor's countdown is zero or more, the whole search is skipped, and
 * ResetCursorToDefault ends that countdown. The displays list is rebuilt in Start, so SetCursor
 * and SetCursorAnimationTime act on nothing before then.
 */
using Baking;
using CS.ChaosTool;
using CS.GUI;
using CS.GUI.ScreenUI;
using Shelter;
using Shelter.Farm;
using System.Collections.Generic;
using System.Linq;
using Pizza;
using Pizza.Decoration;
using UnityEngine;
using WIUtils;

/// <summary>
/// Class manages cursors.
/// </summary>
public class CustomCursorsController : MonoBehaviour
{
    // Fields.

    // Instances.
    /// <summary>
    /// List of cursors displays.
    /// </summary>
    public List<CustomCursorDisplay> displays = new List<CustomCursorDisplay>();
    /// <summary>
    /// Current cursor.
    /// </summary>
    public CustomCursor CurrentCursor { get; private set; }
    /// <summary>
    /// Cursor being shown regardless of what player hovers now.
    /// </summary>
    private CustomCursor forcedCursor = CustomCursor.None;
    /// <summary>
    /// For how long <see cref="forcedCursor"/> will actually be used.
    /// </summary>
    private float forcedCursorTime = -1f;

    // Methods.

    /// <summary>
    /// Start method.
    /// </summary>
    private void Start() => displays = GetComponentsInChildren<CustomCursorDisplay>(true).ToList();

    /// <summary>
    /// Update method.
    /// </summary>
    private void Update()
    {
        // Apply forced cursor if time is ok.
        if (forcedCursorTime >= 0f)
        {
            // While the countdown is zero or more, the forced cursor wins every frame and none of
            // the hover logic below runs, so moving the mouse changes nothing until the countdown
            // drops below zero.
            SetCursor(forcedCursor);
            // Counts down in scaled frame time. A forced time of 0.5 at 60 frames per second
            // therefore lasts about 30 frames, and a paused time scale holds the forced cursor
            // indefinitely.
            forcedCursorTime -= Time.deltaTime;
            return;
        }

        // Candidate cursors in priority order. Only the first element reaches the screen through
        // PickCursor, so any Add placed earlier in this method outranks every Add placed after it.
        var cursors = new List<CustomCursor>();

        // When the hovered object rides on the movable in hand, Update returns before PickCursor,
        // so the cursor shown last frame simply stays visible.
        var hovered = Game.KitchenServices.KitchenInput.CurrentHovered;
        if (hovered != null && hovered.IsAttachedToMovableInHand)
            return;

        // held is the same object as Player.Me.ActiveMovable. Both spellings are used below and
        // must stay interchangeable.
        IMovable held = Player.Me.ActiveMovable;
        // Stays null when the held object has no ContextObjectData component. Later checks rely on
        // Unity's implicit bool or on null comparisons to skip those branches.
        ContextObjectData heldObjectData = null;
        ContextObjectData hoveredObjectData = null;

        // Context data of held and hovered objects.
        if (Player.Me.ActiveMovable != null)
            heldObjectData = held.gameObject.GetComponent<ContextObjectData>();
        // hovered and CurrentHovered refer to the same clickable read once above, so this test
        // guards the GetComponent call on hovered.
        if (Game.KitchenServices.KitchenInput.CurrentHovered != null)
            hoveredObjectData = hovered.gameObject.GetComponent<ContextObjectData>();

        // Check whether player is throwing something.
        if (GUIKitchen.Me.throwProgressBar.Progress > 0.05f)
            cursors.Add(CustomCursor.ThrowingObject);

        // Repair mode.
        if (!(held is Phone && hovered is PhoneBase))
        {
            // The repair icon is considered only when a Phone is not held over a PhoneBase, which
            // leaves that pair to the OrderingFood cursor from HandlePuttingDown. Anything added
            // here ranks above nearly every later cursor, and only the throwing cursor, added just
            // before when throw progress passes 0.05, can precede it.
            if (RepairMode.Me.iconMode == RepairMode.IconMode.Repair)
                cursors.Add(CustomCursor.Repair);
            else if (RepairMode.Me.iconMode == RepairMode.IconMode.CantAfford)
                cursors.Add(CustomCursor.RepairCantAfford);
            else if (RepairMode.Me.iconMode == RepairMode.IconMode.Fixed) cursors.Add(CustomCursor.RepairFixed);
        }

        // Bell.
        if (hovered is Pizza.Bell hv)
        {
            // From the bell down to the booster spot, the checks form one else-if ladder. At most
            // one of these hover-specific cursors is added per frame, chosen by the first type the
            // hovered object matches.
            cursors.Add(hv.OrderingEnabled ? CustomCursor.PizzaBellOrderingEnabled : CustomCursor.PizzaBellOrderingDisabled);
        }
        // Rolling pin.
        else if (hovered is Pizza.RollingPinClickableComponent rp)
        {
            // The rolling pin's own CanEnterDecoration flag alone decides between the roll and
            // no-roll cursors, whatever the player holds.
            cursors.Add(rp.CanEnterDecoration ? CustomCursor.PizzaCanRollDough : CustomCursor.PizzaCantRollDough);
        }
        // Combustor.
        else if (hovered is PizzaOvenCombustor co)
        {
            // CanAddFuel on the combustor alone picks the enabled or disabled add-fuel cursor.
            cursors.Add(co.CanAddFuel ? CustomCursor.PizzaOvenCombustorAddFuelEnabled : CustomCursor.PizzaOvenCombustorAddFuelDisabled);
        }
        // Pizza peel to container.
        else if (hovered is Container && held is Pizza.PizzaPeel peel && peel.AttachedPizza != null)
        {
            // The attached pizza, not the peel, is tested against the container's main spawn
            // point, so the cursor shows whether the pizza itself may be set down there.
            var hoveredContainer = hovered as Container;
            // BlockButtingDown is the refusal cursor used throughout for placement that is not
            // allowed.
            cursors.Add(SpawnPoint.CheckDestination(peel.AttachedPizza, hoveredContainer.MainSpawnPoint) ? CustomCursor.PuttingDown : CustomCursor.BlockButtingDown);
        }
        // Dough to container.
        else if (hovered is Container && held is Pizza.PizzaDough dough)
        {
            // A held dough goes through the same destination test as a peeled pizza and yields the
            // same put-down or blocked pair.
            var hoveredContainer = hovered as Container;
            cursors.Add(SpawnPoint.CheckDestination(dough, hoveredContainer.MainSpawnPoint) ? CustomCursor.PuttingDown : CustomCursor.BlockButtingDown);
        }
        else if (hovered is Pizza.BemarBase bmr)
        {
            // Bemar cursors apply only while some stand is locked and that stand is not the pizza
            // decoration stand. With no locked stand, this branch adds nothing, and because it is
            // part of the else-if ladder, no other ladder cursor is tried either.
            if (Stand.LockedStand != null &&
                Stand.LockedStand is not Pizza.Decoration.PizzaDecorationStand)
            {
                // For a bemar ready to enter decoration: one with sauce stats gets the take-out
                // cursor, other contents get the can't cursor, and an empty bemar gets the
                // entering-decoration can't cursor.
                if (bmr.IsInDecorationStandReadyToEnterDecoration)
                {
                    if (!bmr.IsEmpty)
                    {
                        if (bmr.BemarContains.PizzaSauceStats != null)
                            cursors.Add(CustomCursor.ObjectToTakeOutOfBemarEnabled);
                        else
                            cursors.Add(CustomCursor.ObjectCantTakeOutOfBemarEnabled);
                    }
                    else
                        cursors.Add(CustomCursor.ObjectCantTakeOutOfBemarEnteringDecoration);
                }
                else if (bmr.IsInDecorationStandReady)
                {
                    // The same three-way choice with the Disabled variants, for a bemar that is
                    // ready in the stand but not ready to enter decoration. A bemar in neither
                    // state adds nothing.
                    if (!bmr.IsEmpty)
                    {
                        if (bmr.BemarContains.PizzaSauceStats != null)
                            cursors.Add(CustomCursor.ObjectToTakeOutOfBemarDisabled);
                        else
                            cursors.Add(CustomCursor.ObjectCantTakeOutOfBemarDisabled);
                    }
                    else
                        cursors.Add(CustomCursor.ObjectCantTakeOutOfBemarEnteringDecoration);
                }
            }
        }
        else if (hovered is Pizza.Decoration.PizzaDecorationSpot spot)
        {
            // A decoration spot shows OrderingFood only when a pizza sits on the held peel and the
            // spot's spawn is empty. Otherwise nothing is added here, and later checks decide.
            if (held is Pizza.PizzaPeel spotPeel && spotPeel.AttachedPizza != null &&
                spot.spawn == null)
            {
                cursors.Add(CustomCursor.OrderingFood);
            }
        }
        else if (hovered is Pizza.PizzaDough dg)
        {
            // Dough counts for rolling only when it rests on a PizzaDecorationSpot while a
            // non-decoration stand is locked.
            if (Stand.LockedStand != null &&
                Stand.LockedStand is not Pizza.Decoration.PizzaDecorationStand &&
                dg.OwnerSpawnPoint != null &&
                dg.OwnerSpawnPoint is PizzaDecorationSpot)
            {
                // Rolling needs empty hands, so holding anything shows the can't-roll cursor on
                // such dough.
                cursors.Add(Player.Me.ActiveMovable == null
                    ? CustomCursor.PizzaCanRollDough
                    : CustomCursor.PizzaCantRollDough);
            }
        }
        else if (hovered is Pizza.PizzaBase pb)
        {
            // A pizza base is only considered while a non-decoration stand is locked. In that case
            // a held peel takes precedence over the decoration-spot check.
            if (Stand.LockedStand != null &&
                Stand.LockedStand is not Pizza.Decoration.PizzaDecorationStand)
            {
                if (held != null && held is Pizza.PizzaPeel pp)
                {
                    // An empty peel may pick the pizza up, and a peel that already carries a pizza
                    // may not.
                    cursors.Add(pp.AttachedPizza == null
                        ? CustomCursor.PizzaPeelPickup
                        : CustomCursor.PizzaPeelNoPickup);
                }
                else if (pb.OwnerSpawnPoint != null &&
                    pb.OwnerSpawnPoint is PizzaDecorationSpot)
                {
                    // Without a peel, a pizza lying on a decoration spot can be entered for
                    // decoration, but only with empty hands.
                    cursors.Add(Player.Me.ActiveMovable == null
                        ? CustomCursor.PizzaDecorationEnter
                        : CustomCursor.PizzaDecorationNoEnter);
                }
            }
        }
        else if (hovered is Pizza.PizzaOvenStand ovenStand)
        {
            // Only a held peel gives an oven stand cursor. Any other held item adds nothing here.
            if (held != null && held is Pizza.PizzaPeel ppl)
            {
                // A trash-blocked oven overrides everything else. Otherwise the peel is usable in
                // two cases: empty with a pizza in the oven, or loaded with a free spot. For
                // example, a loaded peel with no free spot yields PizzaPeelNoPickup.
                if (ovenStand.PizzaOvenFlowManager.InteractionBlockedDueToTrash)
                    cursors.Add(CustomCursor.CantInteractWithPizzaOvenTrashFull);
                else
                    cursors.Add((ovenStand.PizzaOvenFlowManager.AnyPizzaInOven && ppl.AttachedPizza == null) ||
                                (ovenStand.PizzaOvenFlowManager.AnyFreeSpot && ppl.AttachedPizza != null)
                        ? CustomCursor.PizzaPeelPickup
                        : CustomCursor.PizzaPeelNoPickup);
            }
        }
        else if (hovered is PizzaPlate plate)
        {
            // A plate is only considered when it already holds a pizza and a peel is in hand. The
            // plate then offers pickup only to an empty peel.
            if (held != null && held is Pizza.PizzaPeel ppl && plate.HasPizza)
            {
                cursors.Add(ppl.AttachedPizza == null
                    ? CustomCursor.PizzaPeelPickup
                    : CustomCursor.PizzaPeelNoPickup);
            }
        }
        else if (hovered is BoosterSpawnSpot)
        {
            // Booster spots allow pickup with empty hands and refuse it when anything is held.
            cursors.Add(held == null ? CustomCursor.PickUp : CustomCursor.BlockPicking);
        }

        // Custom hover behaviour.
        var customCursor = GetShelterCursor(hovered, held);
        // GetShelterCursor returns at most one cursor, with None meaning no match. Adding it here
        // ranks it above every context, pickup and placement cursor that follows.
        if (customCursor != CustomCursor.None)
            cursors.Add(customCursor);

        #region Context object cursor

        // Set when the spatula and knife branches of the context switch ran. The fallback checks
        // near the end of the context region use them so that they do not handle the same tool a
        // second time.
        var spatulaProcessed = false;
        var knifeProcessed = false;

        #region Handle context objects

        // Each of these casts is null when the object is of another type or absent. The later
        // checks use them as type tests.
        var heldAsRawDough = held as Baking.IRawDough;

        var heldAsCake = held as Baking.Cake;
        var hoveredCake = hovered as Baking.Cake;
        var hoveredLooseProductsDispenser = hovered as Baking.LooseProductsDispenser;
        // True when the held object implements IDecorationItem. It is used by the cake decoration
        // check further down.
        var heldIsDecorationItem = held as IDecorationItem != null;
        var heldAsChaosTool = held as ChaosTool;
        // Null whenever no chaos tool is held. The tool's own cursor is added only if its visuals
        // exist and have the cursor enabled.
        var heldChaosToolVisuals = heldAsChaosTool?.Visuals;
        var hoveredAsMovable = hovered as IMovable;

        // Check if held item has cursor visuals assigned to it.
        if (heldAsChaosTool != null && heldChaosToolVisuals != null && heldChaosToolVisuals.CursorEnabled)
            cursors.Add(heldChaosToolVisuals.Cursor);

        // The first context block runs only when IsAvailableContext(null, null, null) is true.
        // CanExecuteAvailableContext then divides it into the branch for allowed actions and the
        // branch for refused ones.
        if (ContextStrategyController.Me.IsAvailableContext(null, null, null))
        {
            // Stratgey controller checks - if player can do what can be possibly done.
            if (ContextStrategyController.Me.CanExecuteAvailableContext())
            {
                // Context objects of what player is holding.
                if (Player.Me.ActiveMovable != null)
                {
                    // Unity's implicit bool on the component, so a held object without
                    // ContextObjectData skips the whole held-type switch.
                    if (heldObjectData)
                    {
                        var contextTypeHeld = heldObjectData.Type;

                        // Dispatches on the context type of the held object. Each case adds at
                        // most one cursor, except Spawn, which can add several.
                        switch (contextTypeHeld)
                        {
                            // Pour contents into something.
                            case ContextObjectsTypes.Fluids:
                            // Fluids and plastic cups offer AddObject over any hovered object, and
                            // also over nothing, since a null hovered falls to default.
                            // LimitedProduct is the one exception.
                            case ContextObjectsTypes.PlasticCup:
                                switch (hovered)
                                {
                                    // No pouring into limited products.
                                    case LimitedProduct _:
                                        // Hovering a limited product adds nothing, leaving the buy
                                        // and pickup logic for limited products later in Update to
                                        // decide.
                                        break;
                                    default:
                                        cursors.Add(CustomCursor.AddObject);
                                        break;
                                }

                                break;

                            // Spices give the AddSpices cursor only over a product part or a
                            // container. Other targets add nothing.
                            case ContextObjectsTypes.Spices:
                                switch (hovered)
                                {
                                    case ProductPart _:
                                    case Container _:
                                        cursors.Add(CustomCursor.AddSpices);
                                        break;
                                }

                                break;

                            // A held blender adds its cursor whatever is hovered, including
                            // nothing.
                            case ContextObjectsTypes.Blender:
                                cursors.Add(CustomCursor.DoBlenderMagic);
                                break;

                            case ContextObjectsTypes.Knife:
                                // The knife only cuts over a product part. knifeProcessed stops
                                // the container slicing fallback later in Update from adding a
                                // second cut cursor.
                                if (hovered is ProductPart)
                                {
                                    if (ContextStrategyController.Me.CanExecuteAvailableContext())
                                    {
                                        cursors.Add(CustomCursor.CutIngredients);
                                        knifeProcessed = true;
                                    }
                                    else
                                        cursors.Add(CustomCursor.NoDirectionalCut);
                                }

                                break;

                            case ContextObjectsTypes.Fork:
                                // The fork may add a part only from a movable that is not already
                                // attached to the fork itself.
                                if (hoveredAsMovable != null &&
                                    hoveredAsMovable.AttachedMovable != Player.Me.ActiveMovable)
                                {
                                    cursors.Add(CustomCursor.AddPartWithFork);
                                }

                                break;

                            case ContextObjectsTypes.Spatula:
                                // The spatula offers to add a part from any hovered clickable that
                                // is not a movable, or from a movable not attached to the spatula.
                                if (hoveredAsMovable != null &&
                                    hoveredAsMovable.AttachedMovable != Player.Me.ActiveMovable)
                                {
                                    cursors.Add(CustomCursor.AddPartWithSpatula);
                                }
                                else if (hoveredAsMovable == null)
                                {
                                    cursors.Add(CustomCursor.AddPartWithSpatula);
                                }

                                // Set whether or not a cursor was added, so the put-back fallback
                                // near the end of the context region is skipped whenever this case
                                // ran.
                                spatulaProcessed = true;

                                break;

                            case ContextObjectsTypes.MeasuringCup:
                                // The context type alone does not guarantee a MeasuringCup
                                // component, so a failed cast leaves this case without a cursor.
                                var mc = held as Baking.MeasuringCup;
                                if (mc == null)
                                    break;
                                // Over a dispenser, an empty cup may always scoop. A cup that
                                // already carries something may scoop only the same loose product
                                // ID; for example, carrying ID 3 over a dispenser of ID 5 shows
                                // the can't cursor.
                                var lpd = hovered as Baking.LooseProductsDispenser;
                                if (lpd != null)
                                {
                                    if (!mc.TransferSomething)
                                    {
                                        cursors.Add(CustomCursor.AddPartWithMeasuringCup);
                                        break;
                                    }

                                    if (mc.LooseProductID == lpd.LooseProductID)
                                        cursors.Add(CustomCursor.AddPartWithMeasuringCup);
                                    else
                                        cursors.Add(CustomCursor.CantAddPartWithMeasuringCup);

                                    break;
                                }

                                // Apart from a dispenser, only containers matter. Any other
                                // hovered object leaves this case without a cursor.
                                var c = hovered as Container;
                                if (c == null)
                                    break;
                                // A cup that carries something offers to put it back into any
                                // container, without checking the container's contents.
                                if (mc.TransferSomething)
                                {
                                    cursors.Add(CustomCursor.PutBackPartWithMeasuringCup);
                                    break;
                                }

                                // An empty cup can scoop from a container holding any loose
                                // product part or any fluid. Otherwise the cursor shows it cannot.
                                if (c.parts.Any(p => p.stats.type == ProductType.LooseProduct) || c.IsAnyFluid)
                                    cursors.Add(CustomCursor.AddPartWithMeasuringCup);
                                else
                                    cursors.Add(CustomCursor.CantAddPartWithMeasuringCup);

                                break;

                            case ContextObjectsTypes.DoughDispenserTool:
                                // doughDispener is the held dispenser and fryerBasket the
                                // hovered fryer basket.
                                var doughDispener = held as Baking.BakingDoughDispenser;
                                var fryerBasket = hovered as Baking.BakingDeepFryerBasket;
                                var doughDispenserAttachment = hovered as Baking.BakingDoughDispenserAttachment;
                                if (doughDispener != null && fryerBasket != null)
                                {
                                    // Production needs all three: a dispenser able to produce a
                                    // cake, an empty fillable slot in the basket, and an open
                                    // cover. When any is missing, nothing is added here, and the
                                    // cant-produce check later in Update may add its cursor.
                                    if (doughDispener.CanProduceCake() &&
                                        fryerBasket.GetEmptyFillAvailableDoughSlot() != null &&
                                        fryerBasket.IsCoverOpened)
                                        cursors.Add(CustomCursor.BakingDoughDispenser_ProduceDough_CanProduce);
                                }
                                else if (doughDispener != null && doughDispenserAttachment != null)
                                {
                                    cursors.Add(CustomCursor.BakingDoughDispenser_Attachment);
                                }

                                break;

                            // Pots and baskets share one rule. Over a sauce machine, the cursor is
                            // positive if at least one part in the held container can be
                            // transferred.
                            case ContextObjectsTypes.SmallPot:
                            case ContextObjectsTypes.BigPot:
                            case ContextObjectsTypes.Basket:
                                PizzaSauceMachine sauceMachine;
                                if ((sauceMachine = hovered as PizzaSauceMachine) != null &&
                                    held is Container heldContainer)
                                {
                                    cursors.Add(heldContainer.Parts.Any(p => sauceMachine.CanTransferProductPart(p))
                                        ? CustomCursor.PizzaAddProduct
                                        : CustomCursor.PizzaCantAddProduct);
                                }

                                break;

                            case ContextObjectsTypes.Spawn:
                                // An infinite spawn product over the dough mixer container adds a
                                // product. The following checks still run, so more cursors may
                                // follow behind it.
                                if (hovered is Pizza.PizzaDoughMachineMixerContainer && held is InfiniteSpawnProduct)
                                {
                                    cursors.Add(CustomCursor.PizzaAddProduct);
                                }

                                // Over a bemar, a bemar blocked for every context except picking
                                // shows as broken. Any other bemar shows the missing-ingredients
                                // cursor.
                                if (hoveredObjectData.Type == ContextObjectsTypes.Bemar)
                                {
                                    if (hovered is Pizza.BemarBase t)
                                    {
                                        if (t.BlockContextsExceptPick) cursors.Add(CustomCursor.BrokenBemar);
                                        else cursors.Add(CustomCursor.PizzaPeelMissingIngredients);
                                    }
                                }

                                // Compares the Groups value for equality, so only objects whose
                                // group is exactly Containers get the transfer cursor.
                                if (hoveredObjectData.Groups == ContextObjectsGroups.Containers)
                                    cursors.Add(CustomCursor.TransferContainers);
                                break;

                            case ContextObjectsTypes.ParticleProduct:
                                // Particle products use the same bemar rule as the Spawn case:
                                // broken when contexts are blocked except picking, missing
                                // ingredients otherwise.
                                if (hoveredObjectData.Type == ContextObjectsTypes.Bemar)
                                {
                                    if (hovered is Pizza.BemarBase t)
                                    {
                                        if (t.BlockContextsExceptPick) cursors.Add(CustomCursor.BrokenBemar);
                                        else cursors.Add(CustomCursor.PizzaPeelMissingIngredients);
                                    }
                                }

                                break;

                            case ContextObjectsTypes.PizzaDoughBag:
                                // A dough bag shows the refill transfer cursor over either the
                                // dough machine or the sauce machine.
                                if (hoveredObjectData.Type == ContextObjectsTypes.PizzaDoughMachine ||
                                    hoveredObjectData.Type == ContextObjectsTypes.PizzaSauceMachine)
                                {
                                    cursors.Add(CustomCursor.TransferingRefills);
                                }

                                break;
                        }
                    }

                    // Sinks show WaterFill whatever the held item is. Reaching this point already
                    // requires something in hand and an allowed context.
                    if (hoveredObjectData)
                    {
                        var contextTypeH = hoveredObjectData.Type;

                        switch (contextTypeH)
                        {
                            // Sinks.
                            case ContextObjectsTypes.Sink:
                            case ContextObjectsTypes.ModernSink:
                            case ContextObjectsTypes.ShelterSink:
                                cursors.Add(CustomCursor.WaterFill);
                                break;
                        }
                    }

                    if (heldObjectData && hoveredObjectData)
                    {
                        // The first matching pair in this chain decides. Two plain containers and
                        // two movable-only containers both lead to TransferContainers.
                        if (heldObjectData.Groups == ContextObjectsGroups.Containers &&
                            hoveredObjectData.Groups == ContextObjectsGroups.Containers)
                        {
                            // All context containers.
                            cursors.Add(CustomCursor.TransferContainers);
                        }
                        else if (heldObjectData.Groups == ContextObjectsGroups.MovableOnlyContainers &&
                                 hoveredObjectData.Groups == ContextObjectsGroups.MovableOnlyContainers)
                        {
                            // Movable only context containers.
                            cursors.Add(CustomCursor.TransferContainers);
                        }
                        else if (heldObjectData.Type == ContextObjectsTypes.PizzaJug &&
                                 hoveredObjectData.Type == ContextObjectsTypes.PizzaDoughMachine)
                        {
                            // A pizza jug over the dough machine or the sauce machine gives
                            // AddObject.
                            cursors.Add(CustomCursor.AddObject);
                        }
                        else if (heldObjectData.Type == ContextObjectsTypes.PizzaJug &&
                                 hoveredObjectData.Type == ContextObjectsTypes.PizzaSauceMachine)
                        {
                            cursors.Add(CustomCursor.AddObject);
                        }
                        else if (heldObjectData.Groups == ContextObjectsGroups.MovableOnlyContainers &&
                                 hoveredObjectData.Type == ContextObjectsTypes.PizzaDoughMachine)
                        {
                            // A movable-only container over the dough machine is treated as a
                            // container transfer.
                            cursors.Add(CustomCursor.TransferContainers);
                        }
                        else if (hovered is ObjectsLauncherController)
                        {
                            // Reached only when no earlier pair in the chain matched. A launcher
                            // under any held object that has context data shows OrderingFood.
                            cursors.Add(CustomCursor.OrderingFood);
                        }
                    }
                }
            }
            // If player can't execute context, then cancel transfering.
            else if (Player.Me.ActiveMovable != null && heldObjectData)
            {
                // Refused-context branch. The cursors here name why the action cannot run, and the
                // first matching held type decides.
                if (heldObjectData.Type == ContextObjectsTypes.MeasuringCup)
                {
                    if (held is Baking.MeasuringCup)
                        cursors.Add(CustomCursor.CantAddPartWithMeasuringCup);
                }
                else if (heldObjectData.Type == ContextObjectsTypes.Fluids)
                {
                    // Fluids get an explicit can't-add cursor only over the sauce machine or the
                    // dough mixer container. Over other targets this branch adds nothing.
                    if (hovered is Pizza.PizzaSauceMachine || hovered is Pizza.PizzaDoughMachineMixerContainer)
                    {
                        cursors.Add(CustomCursor.PizzaCantAddProduct);
                    }
                }
                else if (heldObjectData.Type == ContextObjectsTypes.Spawn)
                {
                    // Spawn and particle products over a bemar show the broken bemar cursor
                    // whenever the context is refused.
                    if (hovered is Pizza.BemarBase) cursors.Add(CustomCursor.BrokenBemar);
                }
                else if (heldObjectData.Type == ContextObjectsTypes.ParticleProduct)
                {
                    if (hovered is Pizza.BemarBase) cursors.Add(CustomCursor.BrokenBemar);
                }
                else if (heldObjectData.Type == ContextObjectsTypes.PizzaDoughBag)
                {
                    // A dough bag refused by either machine is shown as a full machine.
                    if (hoveredObjectData.Type == ContextObjectsTypes.PizzaDoughMachine ||
                        hoveredObjectData.Type == ContextObjectsTypes.PizzaSauceMachine)
                    {
                        cursors.Add(CustomCursor.PizzaDoughFullMachine);
                    }
                }
                else if (hovered is ObjectsLauncherController)
                {
                    // Reached only when the held type matched none of the cases above. A refused
                    // launcher shows the cancel cursor.
                    cursors.Add(CustomCursor.OrderingFoodCancel);
                }
            }
        }

        // Context objects of what player holds and what's below.
        if (ContextStrategyController.Me.IsAvailableContext(null, null, null) && Player.Me.ActiveMovable != null)
        {
            // Second pass over the held context type. It needs an available context and something
            // in hand, but not an executable one, so it can add both positive and negative
            // cursors.
            if (heldObjectData)
            {
                var contextTypeHeld = heldObjectData.Type;

                switch (contextTypeHeld)
                {
                    // Knife.
                    case ContextObjectsTypes.Knife:
                        // Repeats the knife rule of the first block. When both blocks add
                        // CutIngredients, the duplicate entry changes nothing, since only the
                        // first entry is used.
                        if (hovered is ProductPart)
                        {
                            if (ContextStrategyController.Me.CanExecuteAvailableContext())
                            {
                                cursors.Add(CustomCursor.CutIngredients);
                                knifeProcessed = true;
                            }
                            else
                                cursors.Add(CustomCursor.NoDirectionalCut);
                        }

                        break;

                    case ContextObjectsTypes.ParticleProduct:
                        // A particle product over either pizza machine gets the add or can't-add
                        // cursor, depending on whether the context can run.
                        if (hoveredObjectData.Type == ContextObjectsTypes.PizzaSauceMachine ||
                            hoveredObjectData.Type == ContextObjectsTypes.PizzaDoughMachine)
                        {
                            if (ContextStrategyController.Me.CanExecuteAvailableContext())
                                cursors.Add(CustomCursor.PizzaAddProduct);
                            else
                                cursors.Add(CustomCursor.PizzaCantAddProduct);
                        }

                        break;

                    case ContextObjectsTypes.ProductPart:
                        // The first matching target type decides. Hot plates and grills take the
                        // part directly, while any hovered type not listed falls to the general
                        // transfer cursor.
                        if (hoveredObjectData.Type == ContextObjectsTypes.HotPlate ||
                            hoveredObjectData.Type == ContextObjectsTypes.Grill)
                        {
                            cursors.Add(CustomCursor.OrderingFood);
                        }
                        else if (hoveredObjectData.Type == ContextObjectsTypes.Skewer)
                        {
                            // Skewering follows the executable state of the context.
                            cursors.Add(ContextStrategyController.Me.CanExecuteAvailableContext()
                                ? CustomCursor.Skewer
                                : CustomCursor.SkewerCant);
                        }
                        else if (hoveredObjectData.Type == ContextObjectsTypes.PizzaSauceMachine)
                        {
                            PizzaSauceMachine sauceMachine;
                            ProductPart pp;
                            // Both casts must succeed. The machine then judges the single held
                            // part, and a refusal is shown as a mass problem.
                            if ((sauceMachine = hovered as PizzaSauceMachine) != null && (pp = held as ProductPart) != null)
                            {
                                cursors.Add(sauceMachine.CanTransferProductPart(pp)
                                    ? CustomCursor.PizzaAddProduct
                                    : CustomCursor.PizzaCantAddProductMass);
                            }
                        }
                        else if (hoveredObjectData.Type == ContextObjectsTypes.PizzaDoughMachine)
                        {
                            cursors.Add(CustomCursor.PizzaAddProduct);
                        }
                        else
                        {
                            cursors.Add(CustomCursor.TransferingGeneral);
                        }

                        break;
                    // General transfers.
                    case ContextObjectsTypes.Cake:
                        // A held cake gets the general transfer cursor over any hovered object
                        // that passes the earlier gates.
                        cursors.Add(CustomCursor.TransferingGeneral);
                        break;
                    case ContextObjectsTypes.FillingDecorationTool:
                        // Whenever player holds pastry pistol and hovers over a proper dispenser.
                        if (held as FillingDecorationTool != null)
                        {
                            // Only a cake or an infinite fluid source that carries a
                            // FillingContainerComponent gives the pastry pistol a cursor.
                            var cake = hovered as Cake;
                            var infiniteFluid = hovered as InfiniteFluidProductWithFill;

                            if (cake != null)
                            {
                                // Filling a cake needs an executable context and a decoration
                                // phase of exactly 0, so any phase already set shows the
                                // can't-apply cursor.
                                cursors.Add(ContextStrategyController.Me.CanExecuteAvailableContext() &&
                                            cake.DecorationPhase == 0
                                    ? CustomCursor.PastryPistolApply
                                    : CustomCursor.CantPastryPistolApply);
                            }
                            else if (infiniteFluid != null && infiniteFluid.gameObject.GetComponent<FillingContainerComponent>() != null)
                            {
                                // Taking filling from a source depends only on whether the context
                                // can execute.
                                cursors.Add(ContextStrategyController.Me.CanExecuteAvailableContext()
                                    ? CustomCursor.PastryPistolTake
                                    : CustomCursor.CantPastryPistolTake);
                            }
                        }

                        break;
                    case ContextObjectsTypes.PastrySyringeTool:
                        // The syringe applies only while the cake's highest decoration flag is at
                        // most OneLayer. A higher flag, or a refused context, shows the can't
                        // cursor.
                        if (held is ISyringeTool && hovered is Cake syringeCake)
                        {
                            var cursor = ContextStrategyController.Me.CanExecuteAvailableContext() &&
                                           !(syringeCake.DecorationPhase.GetMaxFlag() > DecorationPhase.OneLayer)
                                ? CustomCursor.PastrySyringeApply
                                : CustomCursor.CantPastrySyringeApply;
                            cursors.Add(cursor);
                        }

                        break;
                    case ContextObjectsTypes.ToppingDecorationTool:
                        // toppingDecorationTool is used without a null test in the branches below.
                        var toppingDecorationTool = held as ToppingDecorationTool;
                        if (hoveredCake != null)
                        {
                            // Judged on the top cake of the hovered stack. Any of these blocks
                            // filling: a top phase flag above Topping, an empty tool, or disabled
                            // cake interaction.
                            if (hoveredCake.StackingComponent.StackTopCake.DecorationPhase.GetMaxFlag() > DecorationPhase.Topping || toppingDecorationTool.IsEmpty ||
                                !hoveredCake.InteractionEnabled)
                            {
                                cursors.Add(CustomCursor.ToppingDecorationToolApplyCantFill);
                            }
                            else
                            {
                                cursors.Add(CustomCursor.ToppingDecorationToolApplyFill);
                            }
                        }
                        else if (hoveredLooseProductsDispenser != null)
                        {
                            // A maximum buyable quantity of exactly 0 means the player cannot pay,
                            // and that is shown before any compatibility check.
                            if (hoveredLooseProductsDispenser.GetMaximumQuantityPlayerCanBuy() == 0f)
                            {
                                cursors.Add(CustomCursor.CantAfford);
                            }
                            else
                            {
                                // The tool decides whether it accepts this loose product ID, for
                                // example when it already holds a different product.
                                if (toppingDecorationTool.CanAddProduct(hoveredLooseProductsDispenser.LooseProductID))
                                    cursors.Add(CustomCursor.ToppingDecorationToolFill);
                                else
                                    cursors.Add(CustomCursor.ToppingDecorationToolCantFill);
                            }
                        }

                        break;
                    case ContextObjectsTypes.Skewer:
                        // A held skewer over a product part follows the executable state of the
                        // context.
                        if (hoveredObjectData.Type == ContextObjectsTypes.ProductPart)
                        {
                            cursors.Add(ContextStrategyController.Me.CanExecuteAvailableContext()
                                ? CustomCursor.Skewer
                                : CustomCursor.SkewerCant);
                        }

                        break;
                }
            }

            // Sinks again show WaterFill in this second pass, even when the first block skipped
            // them because the context could not execute.
            if (hoveredObjectData)
            {
                var contextTypeH = hoveredObjectData.Type;

                switch (contextTypeH)
                {
                    // Sinks.
                    case ContextObjectsTypes.Sink:
                    case ContextObjectsTypes.ModernSink:
                    case ContextObjectsTypes.ShelterSink:
                        cursors.Add(CustomCursor.WaterFill);
                        break;
                }
            }
        }

        #endregion

        #region Custom bakery context

        // Universal custom bakery context.
        switch (hovered)
        {
            // The pizza clock's own CanEndDay flag picks the end-day or can't-end-day cursor. No
            // other hovered type is handled in this switch.
            case Pizza.PizzaClock clock:
                cursors.Add(clock.CanEndDay ? CustomCursor.PizzaClockEndDay : CustomCursor.PizzaClockCantEndDay);
                break;
        }

        // Objects launcher.
        if (held != null && hovered is ObjectsLauncherController)
        {
            // Tries the held-then-hovered pairing and then the reverse. Only when neither ordering
            // is available does the cancel cursor appear.
            if (ContextStrategyController.Me.IsAvailableContext(heldObjectData, hoveredObjectData))
                cursors.Add(CustomCursor.OrderingFood);
            else if (ContextStrategyController.Me.IsAvailableContext(hoveredObjectData, heldObjectData))
                cursors.Add(CustomCursor.OrderingFood);
            else
                cursors.Add(CustomCursor.OrderingFoodCancel);
        }

        // Add parts dispenser.
        if (hoveredLooseProductsDispenser != null && held is Container && !(held is Baking.BakingCakeTray))
        {
            // Any positive affordable quantity allows buying, and exactly 0 or less shows
            // CantAfford. A held cake tray is excluded, even though it is a container.
            if (hoveredLooseProductsDispenser.GetMaximumQuantityPlayerCanBuy() > 0f)
                cursors.Add(CustomCursor.Buy);
            else
                cursors.Add(CustomCursor.CantAfford);
        }

        // Cake covering tool.
        if (held is Baking.ICakeCoveringTool &&
            !(held is Baking.ICakeCoveringProvider) ||
            !(hovered is Baking.ICakeCoveringTool) &&
            hovered is Baking.ICakeCoveringProvider)
        {
            // && binds tighter than ||, so this runs for a held covering tool that is not itself a
            // provider, or for a hovered provider that is not itself a tool. Both helpers return
            // early when the tool or their target is null, so a hovered provider with no held tool
            // adds nothing.
            ProcessCakeCoveringTool(held as Baking.ICakeCoveringTool, hovered, cursors);
        }

        // Cake decoration.
        if (heldIsDecorationItem && hoveredCake != null)
        {
            // Judged on the top cake of the stack. Decorating is allowed while its highest phase
            // flag is at or below Decoration.
            if (hoveredCake.StackingComponent.StackTopCake.DecorationPhase.GetMaxFlag() <= DecorationPhase.Decoration)
                cursors.Add(CustomCursor.DecorateCake);
            else
                cursors.Add(CustomCursor.DecorateCakeCant);
        }

        // Parcel delivery door.
        var hoveredAsInteractableDoor = hovered as CS.InteractableDoor.InteractableDoorController;
        // Only a door that has a current interaction matters, and only a parcel interaction gives
        // a cursor, which needs empty hands.
        if (hoveredAsInteractableDoor != null && hoveredAsInteractableDoor.IsAnyInteraction)
        {
            if (hoveredAsInteractableDoor.CurrentAvailableInteraction is CS.InteractableDoor.DoorParcelInteraction)
                cursors.Add(held == null ? CustomCursor.ParcelReceive : CustomCursor.ParcelCantReceive);
        }

        if (held is ISyringeTool && hovered is ISyringeAttachement)
        {
            // The held syringe's CanChangeAttachment flag alone decides. The hovered attachment is
            // not examined further.
            var cursor = (held as ISyringeTool).CanChangeAttachment
                ? CustomCursor.PastrySyringeChangeAttachments
                : CustomCursor.CantPastrySyringeChangeAttachments;
            cursors.Add(cursor);
        }

        // Context customization for special spawn point.
        var hoveredAsSpawn = hovered as SpawnPoint;
        // Both sides must list the kneading-tool destination. The hovered spot's destinations are
        // checked first, then the held dummy's possible destinations.
        if (hoveredAsSpawn != null && hoveredAsSpawn.movableDestinations.Contains(MovableDestination.KneadingMachineTools))
        {
            var heldAsDummy = held as DummyMovable;
            if (heldAsDummy != null && heldAsDummy.PossibleDestinations.Contains(MovableDestination.KneadingMachineTools))
            {
                // Each tool component type selects its own cursor pair. The CantSet variant
                // appears when the spot's spawn is already occupied.
                var machineTool = heldAsDummy.GetComponent<KneadingMachineTool>();
                if (machineTool is Whisk)
                    cursors.Add(hoveredAsSpawn.spawn != null
                        ? CustomCursor.KneadingMachineWhiskCantSet
                        : CustomCursor.KneadingMachineWhiskSet);
                else if (machineTool is Beater)
                    cursors.Add(hoveredAsSpawn.spawn != null
                        ? CustomCursor.KneadingMachinePaddleCantSet
                        : CustomCursor.KneadingMachinePaddleSet);
                else if (machineTool is Hook)
                    cursors.Add(hoveredAsSpawn.spawn != null
                        ? CustomCursor.KneadingMachineHookCantSet
                        : CustomCursor.KneadingMachineHookSet);
            }
        }

        // Unity's implicit bool, so a destroyed hovered object skips the bemar frame check.
        if (hovered)
        {
            if (hovered is Pizza.BemarsFrame bf)
            {
                // Pushing needs both CanBeMoved and Pushable. If either is false, the disabled
                // cursor shows.
                if (bf.CanBeMoved && bf.Pushable)
                    cursors.Add(CustomCursor.BemarFramePushableEnabled);
                else
                    cursors.Add(CustomCursor.BemarFramePushableDisabled);
            }
        }

        // Spatula fallback for frames where the spatula case of the context switch did not run,
        // for example when no context was available. It offers putting a part back into a
        // container.
        if (!spatulaProcessed && heldObjectData != null && heldObjectData.Type == ContextObjectsTypes.Spatula && hovered is Container && hoveredAsMovable.AttachedMovable != Player.Me.ActiveMovable)
            cursors.Add(CustomCursor.PutBackPartWithSpatula);

        // Knife fallback used when the knife cases did not set knifeProcessed. It shows the cut
        // cursor over containers whose category is Slicing.
        if (!knifeProcessed && heldObjectData != null && heldObjectData.Type == ContextObjectsTypes.Knife && hovered is Container &&
            (hovered as Container).category == UtensilCategory.Slicing)
            cursors.Add(CustomCursor.CutIngredients);

        #endregion

        #endregion

        #region Handle putting down

        // Handle putting down.
        cursors.AddRange(HandlePuttingDown(hovered, held));

        // The placement cursors from HandlePuttingDown were appended just above, after all context
        // cursors, so any context cursor found earlier outranks a put-down indicator.
        var fork = held as Fork;
        var spatula = held as SpatulaController;

        // A purchase within the last 0.25 seconds of unscaled time shows MoneySpent even while the
        // game is paused. Because the pickup block below is an else-if branch, it is skipped for
        // that quarter second.
        if (Time.unscaledTime - PlayerStats.Me.LastExpenseTime < 0.25f)
        {
            cursors.Add(CustomCursor.MoneySpent);
        }
        // Handle pickup.
        else if (hovered)
        {
            var hoveredStack = hovered as Stack;

            // Buying from a stack needs the BuyContainers ability and empty hands. Cash equal to
            // the cost is enough, for example 10 cash against a cost of 10 shows Buy.
            if (hoveredStack != null && Player.Me.HasAbilityForSchool(PlayerActionAbility.BuyContainers) && held == null)
            {
                cursors.Add(PlayerStats.Me.Cash >= hoveredStack.Cost ? CustomCursor.Buy : CustomCursor.CantAfford);
            }

            var customSpawner = hovered as CustomSpawner;
            if (customSpawner != null)
            {
                // Without the BuyContainers ability, a custom spawner adds nothing. With it,
                // WillPay selects between the buy pair and the pickup pair, and CanSpawnItem
                // selects within that pair.
                if (Player.Me.HasAbilityForSchool(PlayerActionAbility.BuyContainers))
                {
                    if (customSpawner.WillPay)
                        cursors.Add(customSpawner.CanSpawnItem() ? CustomCursor.Buy : CustomCursor.CantAfford);
                    else
                        cursors.Add(customSpawner.CanSpawnItem() ? CustomCursor.PickUp : CustomCursor.BlockPicking);
                }
            }

            var hoveredAsProduct = hovered as Product;
            var hoveredAsProductPlate = hovered as Baking.ProductSpawner.ProductPlate;

            // A product plate with at least one part left to spawn always offers pickup. Such a
            // plate never enters the buying branch.
            if (hoveredAsProductPlate != null && hoveredAsProductPlate.partToSpawnCount > 0)
            {
                cursors.Add(CustomCursor.PickUp);
            }
            else if (hoveredAsProductPlate == null && hoveredAsProduct && hoveredAsProduct.Template &&
                     Player.Me.HasAbilityForSchool(PlayerActionAbility.BuyProducts) &&
                     !(Game.KitchenServices.KitchenInput.CurrentHovered is Skewer))
            {
                // Price of the product's group, compared with the player's cash in every buy
                // decision below.
                var cost = hoveredAsProduct.group.Cost;

                var hoveredAsLimited = hoveredAsProduct as LimitedProduct;
                // Limited products held against a Skewer are excluded here and fall through to the
                // held branch.
                if (hoveredAsLimited != null && !(held is Skewer))
                {
                    var heldAsGrillSkewer = held as GrillSkewer;
                    if (heldAsGrillSkewer != null)
                    {
                        // A grill skewer judges the limited product by its group type, passing
                        // null as the other argument.
                        var canBeAttached = heldAsGrillSkewer.CanBeAttach(null, ProductsManager.Me.GetProductGroup(hoveredAsLimited.ID).type);
                        cursors.Add(canBeAttached ? CustomCursor.Skewer : CustomCursor.SkewerCant);
                    }
                    else
                    {
                        // Picking a limited product needs it to be able to spawn, and either empty
                        // hands or a held container that is not a pipette.
                        if (hoveredAsLimited.CanSpawnProduct() &&
                            ((held as Container != null && !(held as Pipette)) || held == null))
                            cursors.Add(CustomCursor.PickUp);
                        else
                            cursors.Add(CustomCursor.BlockPicking);
                    }
                }
                else if (held != null)
                {
                    // Only a product whose containerId is -1 can be bought while something is
                    // held. Any other value shows the blocked cursor.
                    if (hoveredAsProduct.containerId == -1)
                    {
                        // A free fork must be empty and pass the height check for this product.
                        // Only then does cash decide between Buy and CantAfford.
                        if (fork != null && fork.MainSpawnPoint != null && fork.AttachedMovable == null)
                        {
                            // Otherwise the fork cannot take the product at all, and
                            // CantPickUpWithFork is shown instead of a price cursor.
                            if (!fork.HoldsItem() && fork.CheckHeight(hoveredAsProduct.ProductHeight))
                                cursors.Add(PlayerStats.Me.Cash >= cost ? CustomCursor.Buy : CustomCursor.CantAfford);
                            else
                                cursors.Add(CustomCursor.CantPickUpWithFork);
                        }
                        else if ((held as Container != null && !(held as Pipette) &&
                                     (held as Container).CanContainMovables) ||
                                 held is SpatulaController)
                            cursors.Add(PlayerStats.Me.Cash >= cost ? CustomCursor.Buy : CustomCursor.CantAfford);
                    }
                    else
                        cursors.Add(CustomCursor.BlockPicking);
                }
                else if (!(hoveredAsProduct is InfiniteFluidProduct))
                    cursors.Add(PlayerStats.Me.Cash >= cost ? CustomCursor.Buy : CustomCursor.CantAfford);
            }

            // Reads hoveredAsProduct, so only canned products reach the skewer check. Without a
            // held grill skewer, nothing is added.
            var hoveredAsCanned = hoveredAsProduct as CannedProduct;
            if (hoveredAsCanned != null)
            {
                var heldAsGrillSkewer = held as GrillSkewer;
                if (heldAsGrillSkewer != null)
                {
                    // All four conditions must hold for Skewer: the can accepts this skewer, it is
                    // not turned down, it is not empty, and the skewer carries nothing yet.
                    cursors.Add(hoveredAsCanned.CanBeSpearOnSkewer(heldAsGrillSkewer) &&
                                !hoveredAsCanned.IsTurnedDown() && !hoveredAsCanned.IsEmpty &&
                                heldAsGrillSkewer.AttachedProducts.Count == 0
                        ? CustomCursor.Skewer
                        : CustomCursor.SkewerCant);
                }
            }

            var hoveredAsPart = hovered as ProductPart;
            // Hot parts warn with IsHot unless a container, fork or spatula is held, or the
            // heat-proof gloves perk exists and is unlocked.
            if (hoveredAsPart && hoveredAsPart.TemperatureRange == TemperatureRange.Hot)
            {
                var hasGloves = SkillSystem.TryGetPerkStatic<HeatProofGloves>(out HeatProofGloves gloves) &&
                                gloves.IsUnlock;
                if (!(held is Container) && !(held is Fork) && !(held is SpatulaController) && !hasGloves)
                    cursors.Add(CustomCursor.IsHot);
            }

            var hovereAsDummyFractured = hovered as FracturedDummyMovable;
            // A fractured dummy can be scooped by a held non-pipette container whose main spawn
            // point accepts it.
            if (hovereAsDummyFractured && (held as Container != null && !(held as Pipette)) &&
                SpawnPoint.CheckDestination(hovereAsDummyFractured, (held as Container).MainSpawnPoint))
                cursors.Add(CustomCursor.PickUp);

            // The same destination test applies to any range multi-selectable object hovered.
            if (hovered is IRangeMultiSelectable && (held as Container != null && !(held as Pipette)) && SpawnPoint.CheckDestination(hovered as IMovable, (held as Container).MainSpawnPoint))
                cursors.Add(CustomCursor.PickUp);

            var hoveredAsCakeSlot = hovered as Baking.BakingFormDoughSlot;
            // A cake in a form slot can go into a held non-pipette container that accepts it, or
            // be picked up directly with empty hands.
            if (hoveredAsCakeSlot != null && (held as Container != null && !(held as Pipette)) && SpawnPoint.CheckDestination(hoveredAsCakeSlot.CurrentCake, (held as Container).MainSpawnPoint))
                cursors.Add(CustomCursor.PickUp);
            else if (hoveredAsCakeSlot != null && hoveredAsCakeSlot.CurrentCake != null && held == null)
                cursors.Add(CustomCursor.PickUp);

            // Any of three sources counts: a cake slot at a valid angle, a dummy baking form whose
            // first empty dough slot can be used, or a container baking form whose slot angle is
            // valid. Only a held raw dough gets the OrderingFood cursor there.
            if (hoveredAsCakeSlot != null &&
                hoveredAsCakeSlot.IsValidAngle() ||
                hovered as Baking.DummyBakingForm != null && ((Baking.DummyBakingForm)hovered).CanInteractWithFirstEmptyDoughSlot() ||
                hovered as Baking.ContainerBakingForm != null && ((Baking.ContainerBakingForm)hovered).DoughSlot.IsValidAngle())
            {
                if (heldAsRawDough != null)
                    cursors.Add(CustomCursor.OrderingFood);
            }

            // A held dough dispenser can take up a hovered raw dough until it is full.
            if (held as Baking.BakingDoughDispenser != null && hovered is Baking.IRawDough)
            {
                if (!(held as Baking.BakingDoughDispenser).IsFull)
                    cursors.Add(CustomCursor.PickUp);
                else
                    cursors.Add(CustomCursor.BlockPicking);
            }

            // The reverse case: a held raw dough can go into a hovered dispenser that is not full,
            // and a full one shows the cancel cursor.
            if (hovered as Baking.BakingDoughDispenser != null && heldAsRawDough != null)
            {
                if (!(hovered as Baking.BakingDoughDispenser).IsFull)
                    cursors.Add(CustomCursor.OrderingFood);
                else
                    cursors.Add(CustomCursor.OrderingFoodCancel);
            }

            var bakingDoughMachine = held as Baking.BakingDoughDispenser;
            var bakingDoughStation = hovered as Baking.BakingDeepFryerBasket;

            if (bakingDoughMachine != null && bakingDoughStation != null)
            {
                // Reads as cannot produce, or (no empty fill slot and not valid for insertion).
                // For example, a dispenser that can produce, over a basket without a free slot
                // that is still valid for insertion, adds nothing.
                if (!bakingDoughMachine.CanProduceCake() ||
                    bakingDoughStation.GetEmptyFillAvailableDoughSlot() == null &&
                    !bakingDoughStation.IsValidForDoughInsertion)
                    cursors.Add(CustomCursor.BakingDoughDispenser_ProduceDough_CantProduce);
            }

            if (heldAsCake != null && hoveredCake != null)
            {
                // Stacking is judged by the hovered cake's stacking component, with true passed as
                // the second argument.
                if (hoveredCake.StackingComponent.CanStackCake(heldAsCake, true))
                    cursors.Add(CustomCursor.CakeStacking);
                else
                    cursors.Add(CustomCursor.CakeStackingCant);
            }

            // The yolk splitter accepts only an egg. Any other held item shows the can't cursor,
            // and empty hands add nothing.
            if (hovered is Baking.YolkSplitter)
            {
                if (held is Egg)
                    cursors.Add(CustomCursor.SeparateEgg);
                else if (held != null)
                    cursors.Add(CustomCursor.SeparateEggCant);
            }

            var hoveredAsClock = hovered as Baking.Clock;
            // The bakery clock shows the skip or can't-skip cursor from its CanSkip result.
            if (hoveredAsClock != null)
                cursors.Add(hoveredAsClock.CanSkip() ? CustomCursor.SkipDay : CustomCursor.CantSkipDay);
        }

        var heldAsContainer = held as Container;
        // && binds tighter than ||, so this applies to empty hands or to a held container that can
        // contain movables.
        if (held == null || heldAsContainer != null && heldAsContainer.CanContainMovables)
        {
            if (hovered is ProductPart || hovered is InfiniteProduct)
            {
                if (Player.Me.HasAbilityForSchool(PlayerActionAbility.PickUpProductParts))
                {
                    // Unclickable parts are blocked first. With empty hands and a CPController
                    // present, its collision flag decides between blocked and pickup.
                    if (!hovered.CanBeClicked)
                        cursors.Add(CustomCursor.BlockPicking);
                    else if (ActionsManager.Me.CPController != null && held == null)
                        cursors.Add(ActionsManager.Me.CPController.IsCollision ? CustomCursor.BlockPicking : CustomCursor.PickUp);
                    else
                        cursors.Add(CustomCursor.PickUp);
                }
            }
        }

        // A free fork either checks its main spawn point's destination rules or, with no spawn
        // point, always offers to take the part.
        if (fork != null && hovered is ProductPart && fork.AttachedMovable == null)
        {
            var forkSpawn = (held as Fork).MainSpawnPoint;
            if (forkSpawn != null)
            {
                if (SpawnPoint.CheckDestination(hovered as IMovable, forkSpawn))
                    cursors.Add(CustomCursor.AddPartWithFork);
                else
                    cursors.Add(CustomCursor.CantPickUpWithFork);
            }
            else
            {
                cursors.Add(CustomCursor.AddPartWithFork);
            }
        }

        // A free spatula that has a main spawn point reuses the fork's add-part cursor over
        // product parts.
        if (spatula != null && hovered is ProductPart && spatula.AttachedMovable == null && spatula.MainSpawnPoint != null)
            cursors.Add(CustomCursor.AddPartWithFork);

        // The mop and the sponge can be taken only with empty hands and while no mop is active.
        if (held == null && !Mop.IsActive)
        {
            if (hovered is Mop || hovered is Sponge) cursors.Add(CustomCursor.TakeASponge);
        }

        // Generic pickup needs empty hands. Tools also need the PickUpTools ability, and
        // containers also need the PickUpContainers ability.
        if (held == null && hovered is IMovable)
            if (!(hovered is Tool) || Player.Me.HasAbilityForSchool(PlayerActionAbility.PickUpTools))
                if (!(hovered is Container) || Player.Me.HasAbilityForSchool(PlayerActionAbility.PickUpContainers))
                {
                    var pizza = hovered as PizzaBase;
                    if (pizza != null)
                    {
                        // A pizza is picked up only while it sits on a PizzaPlate and a
                        // CPController exists. Its collision flag then decides, and otherwise
                        // nothing is added.
                        if (pizza.AttachedMovable is PizzaPlate && ActionsManager.Me.CPController != null)
                            cursors.Add(ActionsManager.Me.CPController.IsCollision ? CustomCursor.BlockPicking : CustomCursor.PickUp);
                    }
                    else if (hovered is BoxOfStuff)
                    {
                        // A burning box adds no cursor at all, rather than a blocked one.
                        if (!(hovered as BoxOfStuff).IsBurning)
                            cursors.Add(CustomCursor.PickUp);
                    }
                    else
                    {
                        var asDummy = hovered as DummyMovable;
                        // Unclickable objects and dummies flagged cantPickup are blocked.
                        // Otherwise, the controller's collision flag decides when it exists.
                        if (!hovered.CanBeClicked || asDummy != null && asDummy.cantPickup)
                            cursors.Add(CustomCursor.BlockPicking);
                        else if (ActionsManager.Me.CPController != null)
                            cursors.Add(ActionsManager.Me.CPController.IsCollision ? CustomCursor.BlockPicking : CustomCursor.PickUp);
                        else
                            cursors.Add(CustomCursor.PickUp);
                    }
                }

        var doorController = hovered as Door;
        if (doorController != null)
        {
            // A door whose parent carries SinkDoubleTap shows GoUnlockedOpen instead of the open
            // or close cursors.
            if (doorController.transform != null &&
                doorController.transform.parent &&
                doorController.transform.parent.GetComponent<SinkDoubleTap>())
                cursors.Add(CustomCursor.GoUnlockedOpen);
            else if (doorController.IsDoorOpened)
                cursors.Add(CustomCursor.DoorClose);
            else
                cursors.Add(CustomCursor.DoorOpen);
        }
        else if (hovered is Switch)
        {
            var hoveredSwitch = hovered as Switch;
            // A locked switch reports why it cannot be used. An unlocked switch whose owner is
            // disabled adds nothing.
            if (hoveredSwitch.LockState)
                switch (hoveredSwitch.SwitchCustomType)
                {
                    case SwitchCustomType.Undefined:
                        // Undefined locked switches are always shown as blocked.
                        cursors.Add(CustomCursor.BlockPicking);
                        break;
                    case SwitchCustomType.Checkout:
                    case SwitchCustomType.Pager:
                    case SwitchCustomType.DirectBellMachine:
                    case SwitchCustomType.GarbageCart:
                    case SwitchCustomType.Shortcut:
                        CustomCursor result, falseResult;
                        // These types decide through the CanClick delegate, which supplies both
                        // cursors through out parameters. A null delegate on a locked switch means
                        // blocked.
                        cursors.Add(hoveredSwitch.CanClick == null
                            ? CustomCursor.BlockPicking
                            : (hoveredSwitch.CanClick(out result, out falseResult) ? result : falseResult));
                        break;
                }
            else if (!hoveredSwitch.OwnerDisabled)
                switch (hoveredSwitch.SwitchCustomType)
                {
                    case SwitchCustomType.Undefined:
                        // Plain switches map their usage to a cursor. A usage value outside these
                        // three adds nothing.
                        if (hoveredSwitch.usage == SwitchUsage.PressForInfinity) cursors.Add(CustomCursor.SwitchButton);
                        else if (hoveredSwitch.usage == SwitchUsage.Press) cursors.Add(CustomCursor.Button);
                        else if (hoveredSwitch.usage == SwitchUsage.Switch) cursors.Add(CustomCursor.Switch);
                        break;
                    case SwitchCustomType.Checkout:
                    case SwitchCustomType.Pager:
                    case SwitchCustomType.DirectBellMachine:
                    case SwitchCustomType.GarbageCart:
                    case SwitchCustomType.Shortcut:
                        CustomCursor result, falseResult;
                        // Same delegate rule as for locked switches, but a null delegate on an
                        // unlocked switch falls back to SwitchButton.
                        cursors.Add(hoveredSwitch.CanClick == null
                            ? CustomCursor.SwitchButton
                            : (hoveredSwitch.CanClick(out result, out falseResult) ? result : falseResult));
                        break;
                }
        }
        else if (hovered is Knob || hovered is CS.Timer.TimerComponent)
        {
            // Knobs and timers share the switch-button cursor.
            cursors.Add(CustomCursor.SwitchButton);
        }
        else if (hovered is PushButton || hovered is FrierButton || hovered is DartsShieldButton)
        {
            if (hovered is PushButton button)
            {
                // The two pizza machine buttons ask their CanClick delegate, and a null delegate
                // shows SwitchButton. The empty-machine buttons show Dumping, and every other
                // button shows Button.
                if (button.CurrentTypeButton == PushButton.TypeOfPushButton.PizzaCutterMachineButton ||
                    button.CurrentTypeButton == PushButton.TypeOfPushButton.PizzaSauceMachineButton)
                {
                    CustomCursor result, falseResult;
                    cursors.Add(button.CanClick == null
                        ? CustomCursor.SwitchButton
                        : (button.CanClick(out result, out falseResult) ? result : falseResult));
                }
                else if (button.CurrentTypeButton == PushButton.TypeOfPushButton.PizzaCutterEmptyMachineButton ||
                         button.CurrentTypeButton == PushButton.TypeOfPushButton.PizzaSauceEmptyMachineButton)
                {
                    cursors.Add(CustomCursor.Dumping);
                }
                else
                {
                    cursors.Add(CustomCursor.Button);
                }
            }
            else
            {
                cursors.Add(CustomCursor.Button);
            }
        }
        else if (hovered is Radio)
        {
            cursors.Add(CustomCursor.Button);
        }
        else if (hovered is ScreenGUITrigger && ScreenGUI.Me != null && !ScreenGUI.Me.IsActive)
        {
            // The zoom cursor appears only while the screen GUI exists and is not already open.
            cursors.Add(CustomCursor.Zoom);
        }

        if (held != null && hovered is MicrowaveStand)
        {
            var ms = hovered as MicrowaveStand;
            // A microwave stand that refuses the held item shows the cancel cursor.
            if (!SpawnPoint.CheckDestination(held, ms.MainSpawnPoint))
                cursors.Add(CustomCursor.OrderingFoodCancel);
        }

        if (hovered is Container && held != null)
        {
            // Clicking a container while holding something is blocked when the container is not
            // clickable. A held item counts here whatever it is.
            if (!hovered.CanBeClicked)
                cursors.Add(CustomCursor.BlockPicking);
        }
        else if (hovered is ProductPart)
        {
            var part = hovered as ProductPart;
            var owner = part.Owner;
            // A part inside a container is blocked when a non-container is held and the container
            // refuses context actions.
            if (owner != null && held != null && !(held is Container) &&
                !ContextStrategyController.Me.CanExecuteContextOnContainer(owner))
                cursors.Add(CustomCursor.BlockPicking);
        }

        if (hovered is DummyMovableSpawner && held == null)
            cursors.Add(CustomCursor.PickUp);

        if (hovered is ContainersStand)
        {
            var stand = hovered as ContainersStand;
            var active = Player.Me == null ? null : Player.Me.ActiveMovable;
            // Giving a container to the player outranks taking one back. When neither is possible,
            // the cancel cursor appears only if something is held.
            if (stand.CanGiveContainerToPlayer())
                cursors.Add(CustomCursor.PickUp);
            else if (stand.CanTakeContainerFromPlayer())
                cursors.Add(CustomCursor.OrderingFood);
            else if (active != null)
                cursors.Add(CustomCursor.OrderingFoodCancel);
        }

        // Provide cursor on product addition to an automatic cutter.
        var container = held as Container;
        // Adding to the automatic cutter needs at least one part in the held container that can be
        // chopped.
        if (container != null && container.GetPartsThatCanBeChopped().Count > 0 && hovered is AutomaticCutterProductSpawnPoint)
            cursors.Add(CustomCursor.TransferContainers);

        if (container && hovered is Skewer)
            cursors.Add(CustomCursor.PickUp);

        var skewer = held as Skewer;
        // With a skewer in hand, cans always show SkewerCan, other products are judged by
        // CanBeSpearOnSkewer, and trash spawn points show Dumping.
        if (skewer != null && hovered != null)
        {
            if (hovered is CannedProduct)
            {
                cursors.Add(CustomCursor.SkewerCan);
            }
            else
            {
                var hoveredProduct = hovered as Product;
                if (hoveredProduct != null)
                    cursors.Add(hoveredProduct.CanBeSpearOnSkewer(skewer) ? CustomCursor.Skewer : CustomCursor.SkewerCant);
                else if (hovered is TrashSpawnPoint)
                    cursors.Add(CustomCursor.Dumping);
            }
        }

        if (hovered is CookingNinjaMinigameTrigger)
        {
            // The minigame trigger can only be started with empty hands.
            if (Player.Me.ActiveMovable == null)
                cursors.Add(CustomCursor.PickUp);
            else
                cursors.Add(CustomCursor.BlockPicking);
        }

        #endregion

        // Reached on every frame that passed the early return, so even an empty list updates the
        // displays to None.
        PickCursor(cursors);
    }

    /// <summary>
    /// Returns the first matching shelter, farm, pipette, grill skewer or weapon cursor in a fixed
    /// order, or None. An earlier return hides every later rule, and Update adds the result ahead
    /// of all context cursors.
    /// </summary>
    private CustomCursor GetShelterCursor(Clickable hovered, IMovable held)
    {
        if (hovered is FastDeliveryRadio)
        {
            FastDeliveryRadio radio = (FastDeliveryRadio) hovered;
            // A fast delivery radio shows the shop cursor only while CanInteract is true.
            if (!radio.CanInteract) return CustomCursor.ShelterShopCant;
            return CustomCursor.ShelterShop;
        }

        if (hovered is ShelterWorldMap)
        {
            ShelterWorldMap map = (ShelterWorldMap) hovered;
            if (!map.CanOpenMap) return CustomCursor.ShelterMapCant;
            return CustomCursor.ShelterMap;
        }

        if (hovered is ShelterClock)
        {
            ShelterClock clock = (ShelterClock) hovered;
            if (!clock.CanEndDay) return CustomCursor.ShelterClockCant;
            return CustomCursor.ShelterClock;
        }

        if (hovered is PlayerTeleport tp)
        {
            // A teleport that cannot be used gives no cursor here and falls through to the later
            // rules. A usable one points down unless its environment is Outdoor.
            if (tp.CanUseTeleport())
            {
                if (tp.EnvironmentType != Shelter.EnvironmentScene.EnvironmentSceneType.Outdoor)
                    return CustomCursor.ShelterLadderDown;
                return CustomCursor.ShelterLadderUp;
            }
        }

        if (hovered is SeedlingGrown) return CustomCursor.ShelterFarmHarvest;
        // A monster seedling can be cut with the better knife while alive. Alive without that
        // knife it is blocked, and once dead it can be picked up.
        if (hovered is Seedling s && s.CurrentState == Seedling.SeedlingState.Monster)
        {
            if (held is KnifeBetter && !s.Monster.IsDead) return CustomCursor.Knife;
            else if (!s.Monster.IsDead)
                return CustomCursor.BlockPicking;
            else
                return CustomCursor.PickUp;
        }

        if (hovered is PlantPot pot)
        {
            // Held seedlings are judged first, so planting outranks any watering or seedling-state
            // cursor on the same pot.
            if (held is Seedling)
            {
                if (!pot.CanPlaceSeedling) return CustomCursor.ShelterFarmPlantCant;
                return CustomCursor.ShelterFarmPlant;
            }

            // An infinite fluid source and a container share one rule. Watering wins when
            // possible, then covering a seed, and otherwise the can't-water cursor.
            if (held is InfiniteFluidProduct)
            {
                if (!pot.CanWaterPot)
                {
                    if (!pot.CanPlantSeedling)
                        return CustomCursor.ShelterFarmWaterPlantCant;
                    else
                        return CustomCursor.ShelterFarmCoverSeed;
                }

                else return CustomCursor.ShelterFarmWaterPlant;
            }

            if (held is Container)
            {
                if (!pot.CanWaterPot)
                {
                    if (!pot.CanPlantSeedling)
                        return CustomCursor.ShelterFarmWaterPlantCant;
                    else
                        return CustomCursor.ShelterFarmCoverSeed;
                }

                else return CustomCursor.ShelterFarmWaterPlant;
            }

            // With empty hands or any other held item, a pot in the Placed state offers covering
            // before taking the seedling out. When neither is possible, the can't-cover cursor
            // shows.
            if (pot.CurrentState == PlantPot.PlantPotStates.Placed)
            {
                if (!pot.CanPlantSeedling)
                    if (pot.CanTakeOutSeedling)
                        return CustomCursor.ShelterFarmTakeSeed;
                    else
                        return CustomCursor.ShelterFarmCoverSeedCant;
                else
                    return CustomCursor.ShelterFarmCoverSeed;
            }

            // A planted pot shows harvest cursors only for the FirstDayGrown and Grown seedling
            // states. Other states fall through to the rules below.
            if (pot.CurrentState == PlantPot.PlantPotStates.Planted)
            {
                if (pot.Seedling.CurrentState == Seedling.SeedlingState.FirstDayGrown)
                    return CustomCursor.ShelterFarmHarvestCant;
                else if (pot.Seedling.CurrentState == Seedling.SeedlingState.Grown)
                    return CustomCursor.ShelterFarmHarvest;
            }
        }

        Pipette heldPipette = held as Pipette;
        // Pipette rules run only when a pipette is held. A hovered type they do not cover falls
        // through to the grill skewer and weapon checks.
        if (heldPipette != null)
        {
            if (hovered is TrashSpawnPoint) return CustomCursor.Dumping;
            if (hovered is Container cont)
            {
                // A turned-down container refuses the pipette first. A container with fluid offers
                // filling unless the pipette would be full; without fluid, the pipette can only
                // pour, and only if it holds fluid.
                if (cont.IsTurnedDown()) return CustomCursor.ShelterPipetPourCant;
                if (cont.IsAnyFluid)
                {
                    if (heldPipette.WouldBeFull) return CustomCursor.ShelterPipetFillCant;
                    else return CustomCursor.ShelterPipetFill;
                }
                else if (!heldPipette.IsAnyFluid) return CustomCursor.ShelterPipetPourCant;
                return CustomCursor.ShelterPipetPour;
            }
            else if (hovered is Skewer skewer)
            {
                if (skewer.CanPipetteBeUsed() && heldPipette.IsAnyFluid) return CustomCursor.ShelterPipetPour;
                return CustomCursor.ShelterPipetPourCant;
            }
            else if (hovered is ProductPart)
            {
                if (heldPipette.IsAnyFluid) return CustomCursor.ShelterPipetPour;
                return CustomCursor.ShelterPipetPourCant;
            }
            else if (hovered is Tool && !(hovered is TableSpawnPoint) && !(hovered is Switch))
            {
                // Tools other than table spawn points and switches refuse pipette pouring.
                return CustomCursor.ShelterPipetPourCant;
            }
            else if (hovered is InfiniteFluidProduct f)
            {
                if (f.IsTurnedDown()) return CustomCursor.ShelterPipetFillCant;
                // Uses the first key of the source's current product map as its fluid stats. For
                // example, a SingleUseVolume of 5 against a quantity of 3 shows the can't-fill
                // cursor.
                ProductPartStats stats = f.virtualProductTransporter.currentProducts.Keys.FirstOrDefault();
                if (heldPipette.WouldBeFull || stats.quantity < heldPipette.SingleUseVolume) return CustomCursor.ShelterPipetFillCant;
                else return CustomCursor.ShelterPipetFill;
            }
        }

        if (held is GrillSkewer)
        {
            if (hovered is SkewerSpawnPoint sp)
            {
                // A grill skewer can go onto an empty skewer spawn point that accepts the held
                // movable. Any other spawn point of that type shows blocked.
                if (sp.spawn == null && sp.CanInteractWithHeldMovable()) return CustomCursor.PuttingDown;
                return CustomCursor.BlockButtingDown;
            }
        }

        if (hovered is WeaponHolder)
        {
            // A weapon holder offers pickup unless a Rifle is in hand, in which case it offers to
            // put it down.
            if (Player.Me.ActiveMovable == null || !(Player.Me.ActiveMovable is Rifle))
                return CustomCursor.PickUp;
            return CustomCursor.PuttingDown;
        }

        if (hovered is AmmoSpawner)
        {
            // Sandbox mode ignores ammo. Otherwise, a rifle ammo count of 0 or less blocks picking
            // from the spawner.
            if (GameManager.Me.IsSandboxMode) return CustomCursor.PickUp;
            if (Game.CurrentShelterGameService.WeaponManager.CurrentAvailableAmmo(WeaponManager.WeaponType.Rifle) <= 0)
            {
                return CustomCursor.BlockPicking;
            }

            return CustomCursor.PickUp;
        }

        if (held is Rifle && hovered != null)
        {
            CustomHoverBehaviour customHoverBehaviour = hovered.GetComponent<CustomHoverBehaviour>();
            // With a rifle in hand, any hovered object carrying CustomHoverBehaviour supplies its
            // own cursor.
            if (customHoverBehaviour != null) return customHoverBehaviour.DesiredCursor;
        }

        return CustomCursor.None;
    }

    /// <summary>
    /// Deals with putting down.
    /// </summary>
    /// <param name="Hovered">Hovered object.</param>
    /// <param name="held">Held object.</param>
    /// <returns>Cursors for putting down.</returns>
    private List<CustomCursor> HandlePuttingDown(Clickable Hovered, IMovable held)
    {
        // Builds a separate list that Update appends after all context cursors, so within it the
        // order of Adds is again the priority order.
        var cursors = new List<CustomCursor>();

        // Prevent taking out tool if held movable has flag.
        if (held != null && held.BlockPuttingDown)
            return cursors;

        // Custom placement behavior.

        var TargetSpawnPoint = Hovered as SpawnPoint;

        // held is already typed as IMovable, so this pattern only rejects null. It then lets a
        // custom spawner judge whether the item can be put back.
        if (held is IMovable movable)
        {
            if (Hovered is CustomSpawner spawner)
            {
                cursors.Add(spawner.CanPutBack(movable) ? CustomCursor.PuttingDown : CustomCursor.BlockButtingDown);
            }
        }

        Baking.MeasuringCup heldAsMeasuringCup = held as Baking.MeasuringCup;
        // A measuring cup carrying something over trash shows only Dumping and returns at once, so
        // none of the placement rules below run.
        if (heldAsMeasuringCup != null && heldAsMeasuringCup.TransferSomething && TargetSpawnPoint != null)
        {
            if (TargetSpawnPoint is TrashSpawnPoint)
            {
                cursors.Add(CustomCursor.Dumping);
                return cursors;
            }
        }

        // Handle cutter usage.
        var machine = Hovered as CutterMachine;
        // A cutter machine may redirect placement to one of its own spawn points, and the rules
        // below then judge that point instead of the hovered one.
        if (machine != null && machine.CanInteractWith(held, out var spawn))
        {
            TargetSpawnPoint = spawn;
        }
        else
        {
            // A bemar over the sauce machine is judged against the machine's bemar spawn point.
            if (Hovered is PizzaSauceMachine sauceMachine && held is Pizza.BemarBase)
                TargetSpawnPoint = sauceMachine.BemarSpawnPoint;
        }

        // Handle magic objects transformation use.
        if (Hovered as MagicalObjectsTransformationController != null && held != null)
            TargetSpawnPoint = (Hovered as MagicalObjectsTransformationController).FluidSurfaceSpawnPoint;

        // Without a CPController, no collision is assumed, so the collision-based blocked cursors
        // cannot appear.
        var cpController = ActionsManager.Me.CPController;
        bool isCollision = cpController == null ? false : cpController.IsCollision;

        // Normal placement behavior.
        if (TargetSpawnPoint != null && !TargetSpawnPoint.OwnerDisabled)
        {
            // Added before the destination test, so a locked spot, or an occupied spot that holds
            // only one object, shows the cancel cursor ahead of any put-down cursor.
            if (TargetSpawnPoint.IsLocked || (TargetSpawnPoint.spawn != null && TargetSpawnPoint.OnlyOneObjectOnSpawnPoint))
                cursors.Add(CustomCursor.OrderingFoodCancel);

            // Everything up to the Mop check adds independently of the rest. From the Mop check
            // on, an else-if chain keyed on the held type picks at most one cursor.
            if (SpawnPoint.CheckDestination(held, TargetSpawnPoint))
            {
                // Checkout.
                if (TargetSpawnPoint is Pizza.PizzaCheckoutSpawnpoint)
                {
                    // A pizza plate at the checkout shows the checkout cursor only when it holds a
                    // pizza. Any other accepted item shows the box cursor.
                    if (held is PizzaPlate plate)
                    {
                        cursors.Add(plate.HasPizza ? CustomCursor.PizzaCheckout : CustomCursor.PizzaCheckoutNein);
                    }
                    else
                    {
                        cursors.Add(CustomCursor.PizzaBox);
                    }
                }

                // Bema indication.
                if (held is Pizza.BemarBase)
                {
                    // Bemars get an allowed cursor only for drawer and machine destinations. Other
                    // destinations add nothing here.
                    if (TargetSpawnPoint.MainDestination == MovableDestination.BemarInDrawer)
                        cursors.Add(CustomCursor.BemarInDrawerAllowed);
                    else if (TargetSpawnPoint.MainDestination == MovableDestination.BemarInMachine)
                        cursors.Add(CustomCursor.BemarInMachineAllowed);
                }

                // Checkout specific.
                CheckoutSpawnPoint csp = TargetSpawnPoint as CheckoutSpawnPoint;
                // Unity's implicit bool on the cast result, so a checkout cursor appears only for
                // a checkout spawn point that can begin launch.
                if (csp && csp.CanBeginLaunch)
                    cursors.Add(CustomCursor.Checkout);

                // Trash.
                if (TargetSpawnPoint is TrashSpawnPoint && held != null &&
                    SpawnPoint.CheckDestination(held, TargetSpawnPoint))
                    cursors.Add(CustomCursor.Dumping);

                // Phone UI.
                if (held is Phone && TargetSpawnPoint is PhoneBase)
                    cursors.Add(CustomCursor.OrderingFood);

                // Extinguisher UI.
                if (held is Extinguisher && TargetSpawnPoint is ExtinguisherSpawnPoint &&
                    !(held as Extinguisher).Active)
                    cursors.Add(CustomCursor.OrderingFood);

                // Mop.
                if (TargetSpawnPoint is MopSpawnPoint)
                {

                    // A mop spawn point ends the else-if chain. While no mop is active, it adds
                    // nothing, so even a valid container gets no cursor there.
                    if (Mop.IsActive)
                        cursors.Add(CanPredictCollision(TargetSpawnPoint, held) && isCollision ? CustomCursor.BlockButtingDown : CustomCursor.PuttingContainerDown);
                }
                // Cutter.

                else if (TargetSpawnPoint is Pizza.CutterMachineProductSpawnPoint cspp)
                {
                    // On failure, the flags name the reason. A different product in hand or in the
                    // container is checked first, then wrong mass, and otherwise a generic
                    // refusal.
                    if (cspp.IsCorrectActiveMovable(out var checkResult))
                        cursors.Add(CustomCursor.PizzaAddProduct);
                    else if (checkResult.HasFlag(Pizza.PizzaMachineProductAddResult.DifferentProduct) ||
                             checkResult.HasFlag(Pizza.PizzaMachineProductAddResult.ContainerDifferentProduct))
                        cursors.Add(CustomCursor.PizzaCantAddProductDifferent);
                    else if (checkResult.HasFlag(Pizza.PizzaMachineProductAddResult.WrongMass))
                        cursors.Add(CustomCursor.PizzaCantAddProductMass);
                    else
                        cursors.Add(CustomCursor.PizzaCantAddProduct);
                }
                // Bakery tray & tray stack.
                else if (held is Baking.BakingCakeTray && Hovered is RackCartSpawnPoint)
                {
                    // Places the prediction path at the rack cart and tests the tray against child
                    // 2 of that path. This call must come before CheckCollision reads
                    // PredictionPath.
                    ActionsManager.Me.UpdatePredictionPath(held, Hovered as RackCartSpawnPoint);
                    var Result =
                            (held as Baking.BakingCakeTray).CheckCollision(held,
                            ActionsManager.Me.PredictionPath.transform.GetChild(2));
                    cursors.Add(Result
                        ? CustomCursor.BlockButtingDown
                        : CustomCursor.PuttingContainerDown);
                }
                // General container placement.
                else if (held is Container)
                {
                    // CanPredictCollision limits the collision flag to table spawn points. On
                    // other spots, containers always show the put-down cursor.
                    cursors.Add(CanPredictCollision(TargetSpawnPoint, held) && isCollision
                        ? CustomCursor.BlockButtingDown
                        : CustomCursor.PuttingContainerDown);
                }
                // Baking Cake.
                else if (held is Baking.Cake && Hovered is Spawnpoints.Baking.BakingCheckoutTray)
                {
                    // A cake on the checkout tray is blocked by a predicted collision or by
                    // failing the tray's height check.
                    cursors.Add((CanPredictCollision(TargetSpawnPoint, held) && isCollision ||
                                 !(Hovered as Spawnpoints.Baking.BakingCheckoutTray).CheckCakeHeight(held as Baking.Cake))
                        ? CustomCursor.BlockButtingDown
                        : CustomCursor.PuttingDown);
                }
                // General stuff placement.
                else if (held is DummyMovable)
                {
                    // Dummy movables get no placement cursor at all while repair mode or the mop
                    // is active.
                    if (!WIUtils.Singleton<RepairMode>.Me.IsActive && !Mop.IsActive)
                        cursors.Add(CanPredictCollision(TargetSpawnPoint, held) && isCollision
                            ? CustomCursor.BlockButtingDown
                            : CustomCursor.PuttingDown);
                }
                // Pizza peel decoration.
                else if (held is Pizza.PizzaPeel pk)
                {
                    // A peel spawn point takes only an empty peel. A loaded peel elsewhere is
                    // judged by where its pizza would go, and an empty peel by where it would go
                    // itself.
                    if (TargetSpawnPoint is Pizza.PizzaPeelSpawnPoint)
                    {
                        cursors.Add(pk.AttachedPizza == null ? CustomCursor.PuttingDown : CustomCursor.BlockButtingDown);
                    }
                    else if (pk.AttachedPizza != null)
                    {
                        var err = SpawnPoint.CheckDestination(pk.AttachedPizza, TargetSpawnPoint) == false
                                  || CanPredictCollision(TargetSpawnPoint, pk.AttachedPizza)
                                  && isCollision;

                        cursors.Add(err ? CustomCursor.PizzaPeelNoPickup : CustomCursor.PizzaPeelPickup);
                    }
                    else
                    {
                        var err = SpawnPoint.CheckDestination(pk, TargetSpawnPoint) == false ||
                                  CanPredictCollision(TargetSpawnPoint, held) && isCollision;
                        cursors.Add(err ? CustomCursor.BlockButtingDown : CustomCursor.PuttingDown);
                    }
                }
                else if (held != null && !(Hovered is Stack))
                {
                    // Final catch-all for any other held item, but stacks are excluded.
                    cursors.Add(CanPredictCollision(TargetSpawnPoint, held) && isCollision ? CustomCursor.BlockButtingDown : CustomCursor.PuttingDown);
                }
            }
            // If spawn point is forbidden for placement.
            else if (TargetSpawnPoint.Owner != null && TargetSpawnPoint.Owner is MicrowaveStand)
            {
                // Reached when CheckDestination refused. Spots owned by a microwave stand show the
                // cancel cursor.
                cursors.Add(CustomCursor.OrderingFoodCancel);
            }
            // If spawn point forbids placement.
            else if (held is Baking.ContainerBakingForm)
            {
                // A container baking form that is refused here still gets a placement cursor over
                // the checkout tray, as long as its slot holds a cake.
                if (Hovered is Spawnpoints.Baking.BakingCheckoutTray &&
                    !((Baking.ContainerBakingForm)held).DoughSlot.CurrentCake.IsNull())
                    cursors.Add(CanPredictCollision(TargetSpawnPoint, held) && isCollision
                        ? CustomCursor.BlockButtingDown
                        : CustomCursor.PuttingDown);
            }
        }

        if (Hovered is Container)
        {
            Container hovered = Hovered as Container;
            // A turned-down container takes no parts. A container with no main spawn point accepts
            // parts without any destination test.
            if (held is ProductPart && !hovered.IsTurnedDown())
            {
                if (hovered.MainSpawnPoint == null ||
                    (hovered.MainSpawnPoint != null && SpawnPoint.CheckDestination(held,
                         hovered.MainSpawnPoint)))
                    if (hovered is Pizza.PizzaDoughMachineMixerContainer)
                        cursors.Add(CustomCursor.PizzaAddProduct);
                    else if (hovered.OwnerSpawnPoint != null && !hovered.OwnerSpawnPoint.LockTransferContext)
                        cursors.Add(CustomCursor.AddParts);
            }
            else if (held is MovableTool && hovered.OwnerSpawnPoint != null &&
                     !hovered.OwnerSpawnPoint.LockTransferContext &&
                     SpawnPoint.CheckDestination(held,
                         hovered.MainSpawnPoint))
                cursors.Add(CustomCursor.OrderingFood);

            else if (held as Baking.Cake != null &&
                     hovered as Baking.BakingCakeTray !=
                     null)
            {
                // Aims the prediction path at the tray's main spawn point before the cake's
                // CPController checks collisions against child 2 of that path.
                ActionsManager.Me.UpdatePredictionPath(held, hovered.MainSpawnPoint);
                (held as Baking.Cake).PhysicsController.CPController.CheckCollisions(held as Baking.Cake,
                    ActionsManager.Me.PredictionPath.transform.GetChild(2));
                cursors.Add((held as Baking.Cake).PhysicsController.CPController.IsCollision
                    ? CustomCursor.BlockButtingDown
                    : CustomCursor.PuttingDown);
            }
            else if (held == null && !hovered.CanBeClicked)
                cursors.Add(CustomCursor.BlockPicking);
        }

        return cursors;
    }

    private bool CanPredictCollision(SpawnPoint spawnPoint, IMovable held)
    {
        // Collision prediction is trusted only for table spawn points that accept the held item.
        // Elsewhere the CPController's flag is ignored.
        return held != null && spawnPoint != null && spawnPoint is TableSpawnPoint && SpawnPoint.CheckDestination(held, spawnPoint);
    }

    /// <summary>
    /// Deals with display drawing based on cursor occurence.
    /// </summary>
    /// <param name="cursors">List of all cursors occured during current `Update` call.</param>
    private void PickCursor(List<CustomCursor> cursors)
    {
        // ..or set up cursor.
        if (cursors.Count > 0)
        {
            // Only the first candidate is used, and all later ones are discarded.
            var cursor = cursors.First();

            // If the game is in sandbox mode, forbid money spendings.
            if (GameManager.Me.GameState.HasFlag(GameState.Sandbox) && cursor == CustomCursor.Buy)
                cursor = CustomCursor.PickUp;

            // ...and don't forget to delete hints if cursor is missing.
            if (!SetCursor(cursor))
            {
                // A cursor type with no matching display falls back to None, so any hint display
                // left from the previous frame is switched off.
                SetCursor(CustomCursor.None);
            }
        }
        else
        {
            // No cursors - none choice, delete hints.
            SetCursor(CustomCursor.None);
        }
    }

    /// <summary>
    /// Changes the frame timing of the first display whose type matches. When no display has that
    /// type, the call does nothing.
    /// </summary>
    public void SetCursorAnimationTime(CustomCursor cursor, float animationTime)
    {
        var display = displays.FirstOrDefault(dd => dd.cursorType == cursor);
        if (display != null)
        {
            display.SetFrameLengthsForAnimationTime(animationTime);
        }
    }

    /// <summary>
    /// Sets cursor.
    /// </summary>
    /// <param name="cursor">Cursor to set.</param>
    /// <returns>Is display has a sprite to draw?</returns>
    private bool SetCursor(CustomCursor cursor = CustomCursor.None)
    {
        // Every display is switched on or off in the same pass. If several displays share the
        // requested type, all of them become active.
        bool result = false;

        foreach (CustomCursorDisplay display in displays)
        {
            if (display.cursorType == cursor)
            {
                result = true;
                display.gameObject.SetActive(true);
            }
            else
            {
                display.gameObject.SetActive(false);
            }
        }

        // Recorded even when no display matched, so CurrentCursor can name a cursor that is not
        // drawn. PickCursor covers that case by following up with None, while the forced path in
        // Update does not.
        CurrentCursor = cursor;
        return result;
    }

    public void ResetCursorToDefault()
    {
        // Sets the countdown to -1, so the next Update runs the normal search again. forcedCursor
        // itself keeps its value.
        this.forcedCursorTime = -1;
    }

    /// <summary>
    /// Runs both checks. Each returns at once when its target is of another type, so at most one of
    /// them adds anything for a given hovered object.
    /// </summary>
    private void ProcessCakeCoveringTool(Baking.ICakeCoveringTool heldTool, Clickable hovered,
        List<CustomCursor> cursors)
    {
        ProcessCakeCoveringForProvider(heldTool, hovered as Baking.ICakeCoveringProvider, cursors);
        ProcessCakeCoveringForCakeCovering(heldTool, hovered as Baking.CakeCovering, cursors);
    }

    private void ProcessCakeCoveringForProvider(Baking.ICakeCoveringTool heldTool,
        Baking.ICakeCoveringProvider hoveredCakeCoveringDispenser, List<CustomCursor> cursors)
    {
        // Both the tool and the dispenser are required, so a hovered provider with no held tool
        // adds nothing.
        if (heldTool == null || hoveredCakeCoveringDispenser == null) return;

        var isHeldToolFull = heldTool.IsFull;
        var heldToolContentsDefinition = heldTool.CurrentCoveringDefinitionInstance;
        var hoveredContentsDefinition = hoveredCakeCoveringDispenser.GetCakeCoveringDefinitionInstance();
        // A tool that is not full can fill when it is empty or holds the same definition as the
        // dispenser. A null dispenser definition shows CantFill, and too little money shows
        // CantAfford.
        if (!isHeldToolFull)
        {
            if (heldToolContentsDefinition == null || heldToolContentsDefinition.IsSameAs(hoveredContentsDefinition))
                cursors.Add(hoveredCakeCoveringDispenser.GetCakeCoveringDefinitionInstance() != null
                    ? (hoveredCakeCoveringDispenser.HasPlayerEnoughMoneyToBuy()
                        ? CustomCursor.CakeCoveringToolFill
                        : CustomCursor.CantAfford)
                    : CustomCursor.CakeCoveringToolCantFill);
            else
                cursors.Add(CustomCursor.CakeCoveringToolCakeCoveringDifferent);
        }
        else
            cursors.Add(CustomCursor.CakeCoveringToolCakeCoveringDifferent);
    }

    private void ProcessCakeCoveringForCakeCovering(Baking.ICakeCoveringTool heldTool, Baking.CakeCovering hoveredCakeCovering, List<CustomCursor> cursors)
    {
        // Both the held tool and the hovered covering are required.
        if (heldTool == null || hoveredCakeCovering == null) return;

        var isHeldToolEmpty = heldTool.IsEmpty;
        var isHeldToolFull = heldTool.IsFull;
        var isHoveredCakeCoveringLocked = hoveredCakeCovering.CoveringApplied;
        var isHoveredCakeCoveringModifiable = hoveredCakeCovering.CanModifyCovering;
        var heldToolContentsDefinition = heldTool.CurrentCoveringDefinitionInstance;
        var hoveredContentsDefinition = hoveredCakeCovering.CakeCoveringDefinitionInstance;
        // The first matching branch of this chain decides. When the covering is applied, cannot be
        // modified and the tool is full, the chain adds nothing.
        if (!isHoveredCakeCoveringLocked && !isHoveredCakeCoveringModifiable && !isHeldToolEmpty)
        {
            cursors.Add(CustomCursor.CakeCoveringCoverWipeOff);
        }
        else if (isHoveredCakeCoveringLocked && !isHoveredCakeCoveringModifiable && !isHeldToolFull)
        {
            cursors.Add(CustomCursor.CakeCoveringCoverFill);
        }
        else if (isHoveredCakeCoveringLocked)
            if (isHoveredCakeCoveringModifiable)
                if (!isHeldToolFull)
                {
                    // A covering that is applied and can be modified accepts a tool that is not
                    // full and is either empty or loaded with the same definition. Any other case
                    // shows the fill cursor.
                    if (heldToolContentsDefinition == null || heldToolContentsDefinition.IsSameAs(hoveredContentsDefinition))
                        cursors.Add(CustomCursor.CakeCoveringCoverApply);
                    else
                        cursors.Add(CustomCursor.CakeCoveringCoverFill);
                }
                else
                    cursors.Add(CustomCursor.CakeCoveringCoverFill);
        // Evaluated separately from the chain above, so it can add a second entry. Example:
        // covering not applied, modifiable, tool not full with 2 portions against a portion size
        // of 3, so the wipe-off cursor is added.
        if (!isHoveredCakeCoveringLocked)
            if (isHoveredCakeCoveringModifiable)
                if (!isHeldToolFull && heldTool.CurrentPortionCount < hoveredCakeCovering.CoveringPortionSize)
                    cursors.Add(CustomCursor.CakeCoveringCoverWipeOff);
                else
                    cursors.Add(CustomCursor.CakeCoveringCoverCover);
    }
}
