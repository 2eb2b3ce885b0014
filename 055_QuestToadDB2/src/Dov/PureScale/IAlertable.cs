namespace Quest.Toad.DB2.Dov.PureScale
{
    /// <summary>
    /// States whether an entity has some alert
    /// </summary>
    public interface IAlertable
    {
        /// <summary>
        /// States whether an entity has some alert
        /// NULL - It is unknown whether this entity has an alert. It means that either 
        /// the alert has been not evaluated yet or an error occurred during evaluating.
        /// </summary>
        bool? HasAlert { get; }
    }
}
