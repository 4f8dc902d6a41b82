/*
 * Stand-in for the engine's Animator: it keeps its parameters (a trigger reads as a bool, set until
 * reset) and the state it was last told to play, and plays nothing.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
		public void SetBool(string name, bool value) => bools[name] = value;
		public void SetTrigger(string name) => bools[name] = true;
		public void ResetTrigger(string name) => bools[name] = false;

		public int CurrentStateHash { get; private set; }
		public void Play(int stateNameHash) => CurrentStateHash = stateNameHash;
		public static int StringToHash(string name) => name.GetHashCode();
	}
}
