/*
 * Marks an enum field to be edited as a set of flags in the Inspector.
 */
using UnityEngine;

public class EnumFlagAttribute : PropertyAttribute
{
}
