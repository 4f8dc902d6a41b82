/*
 * The perk of heat-proof gloves: hot parts may be picked up by hand.
 */
public class HeatProofGloves : BasicPerk
{
}
