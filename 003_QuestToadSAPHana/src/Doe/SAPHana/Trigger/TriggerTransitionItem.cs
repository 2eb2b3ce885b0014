namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    /// <summary>
    /// One transition variable of a trigger: NEW or OLD, and the name the body uses for it.
    /// </summary>
    public class TriggerTransitionItem
    {
        public TransitionType Type { get; set; }

        public string Name { get; set; }
    }
}
