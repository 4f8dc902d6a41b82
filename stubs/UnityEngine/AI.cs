/*
 * Stand-in for the engine's navigation agent: it only keeps whether it is enabled; nothing moves.
 */
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
}
