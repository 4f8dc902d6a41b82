 /*
  * Holds the interior and outer bake results of a cake. It counts as properly baked only when both
  * are Baked, and the parameterless constructor leaves it not properly baked.
  */
 namespace Baking
{
    public class CakeBakeState
    {
        public bool IsProperlyBaked { get; private set; }
        public InternalBakeState InternalState { get; private set; }
        public OuterBakeState OuterState { get; private set; }

        public CakeBakeState()
        {
        
        }

        public CakeBakeState(InternalBakeState interior, OuterBakeState outer)
        {
            this.InternalState = interior;
            this.OuterState = outer;
            this.IsProperlyBaked = InternalState == InternalBakeState.Baked && OuterState == OuterBakeState.Baked;
        }

        public override string ToString()
        {
            return $"Interior: {InternalState} | Outer: {OuterState} | Baked properly: {IsProperlyBaked}";
        }
    }
}
