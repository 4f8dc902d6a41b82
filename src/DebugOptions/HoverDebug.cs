/*
 * Shows what the player is hovering over and the food statistics behind it, and lets the hover
 * lock be toggled. Each frame DrawContent adds the stats of every product on a hovered skewer. It
 * then picks one further source: the held or hovered container with all its parts, or else the
 * held or hovered single part. Every stats block, real or virtual, goes through ShowStats, so they
 * all print in the same layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DebugOptions
{
    public class HoverDebug : ToolDebugBase
    {
        public override GameState ContentState => ContentDebugExtensions.NonMenuState(this);
        public override string DebugName => "Hover";

        public override void DrawContent()
        {
            string hoverLockStatus = "Hover is Locked: ";
            bool hoverLock = Game.KitchenServices.KitchenInput.HoverIsLocked;
            // The button caption shows the current lock state. Clicking it flips the flag on
            // KitchenInput, and the new state appears in the caption on the next redraw.
            if (GUILayout.Button(hoverLockStatus + hoverLock.ToString(), GUILayout.Width(200f)))
            {
                Game.KitchenServices.KitchenInput.HoverIsLocked = ! Game.KitchenServices.KitchenInput.HoverIsLocked;
            }
            
            GUILayout.Label("F2 " + Game.KitchenServices.KitchenInput.CurrentHovered);

            
            // The `as` cast yields null for anything that is not a Skewer, so this block adds rows
            // only for a hovered skewer. It runs separately from the container and part branches
            // below.
            Skewer s = Game.KitchenServices.KitchenInput.CurrentHovered as Skewer;
            if (s != null)
            {
                for (int i = 0; i < s.AttachedProducts.Count; i++)
                {
                    ShowStats(s.AttachedProducts[i].stats);
                }
            }
            
            
            
            bool hoveringContainer = Game.KitchenServices.KitchenInput.CurrentHovered is Container;
            bool hoveringProductPart = Game.KitchenServices.KitchenInput.CurrentHovered is ProductPart;
            
            // A held container wins over a hovered one. The container branch is tested before the
            // part branch, so while a container is held, a hovered part is not shown.
            if (Player.Me.ActiveContainer != null || hoveringContainer)
            {
                Container container = Player.Me.ActiveContainer;
                if (container == null)
                {
                    // This line is reached only when nothing is held, so the condition above
                    // guarantees the hovered object is a Container and the cast cannot throw.
                    container = (Container)Game.KitchenServices.KitchenInput.CurrentHovered;
                }
                // List names of all movables 
                GUILayout.Label("All Movables");
                foreach (IMovable movable in container.MovablesRecursive)
                {
                    GUILayout.Label(movable.gameObject.name);
                }
                
                // First show stats of parts
                foreach (ProductPart productPart in container.parts)
                {
                    if (productPart.stats != null)
                    {
                        ShowStats(productPart.stats);
                    }
                    GUILayout.Label("");
                }
                
                // Now - virtual parts
                foreach (ProductPartStats stats in container.virtualProductPartStats)
                {
                    ShowStats(stats);
                    GUILayout.Label("");
                }
            }
            else if (Player.Me.ActivePart != null || hoveringProductPart)
            {
                ProductPart productPart = Player.Me.ActivePart;
                if (productPart == null)
                {
                    // As with the container branch, ActivePart being null means
                    // hoveringProductPart was true, so this cast matches the hovered object's
                    // type.
                    productPart = (ProductPart)Game.KitchenServices.KitchenInput.CurrentHovered;
                }
                GUILayout.Label(productPart.gameObject.name);

                if (productPart.stats != null)
                {
                    ShowStats(productPart.stats);
                }
                GUILayout.Label("");

                foreach (ProductPartStats stats in productPart.virtualProductPartStats)
                {
                    ShowStats(stats);
                    GUILayout.Label("");
                }
            }
        }

        /// <summary>
        /// Prints one stats block in order: name, quantity, flavour, any taken flavours as key and
        /// value pairs, then every thermal area, and finally a spacer.
        /// </summary>
        private void ShowStats(ProductPartStats pps)
                {
                    GUILayout.Label(Localization.Get(pps));
                    GUILayout.Label("\tQUANTITY " + pps.quantity);
                    GUILayout.Label("\tFLAVOUR " + pps.flavour.FlavourValue);
                    if (pps.takenFlavours.Count > 0)
                    {
                        GUILayout.Label("\tTAKEN FLAFOURS");
                        foreach (KeyValuePair<int, float> kv in pps.takenFlavours)
                        {
                            GUILayout.Label("\t\t" + kv.Key + ": " + kv.Value);
                        }
                    }

                    // Areas is walked with foreach, so the area index is counted by hand, starting
                    // at 0.
                    int i = 0;
                    foreach (ThermalGoodness.ThermalGoodnessArea area in pps.thermalGoodness.Areas)
                    {
                        GUILayout.Label("\tAREA " + i);

                        // Enum.GetValues returns every declared GoodnesType, so each area prints
                        // one thermal row per type and new types appear without edits here.
                        foreach (GoodnesType goodnesType in Enum.GetValues(typeof(GoodnesType)))
                        {
                        
                            GUILayout.Label("\t\tTHERMAL " + goodnesType + " " + area.GetPointValue(goodnesType));
                        }
                    
                        GUILayout.Label("\t\tVISUAL " + area.VisualValue);
                        i++;
                    }
                    
                    
                    // This 16-pixel gap separates consecutive stats blocks.
                    GUILayout.Space(16);


                }
    }
}
