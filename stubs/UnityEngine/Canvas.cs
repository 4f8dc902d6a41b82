/*
 * Stand-in for the engine's Canvas: keeps its settings and draws nothing.
 */
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}
}
