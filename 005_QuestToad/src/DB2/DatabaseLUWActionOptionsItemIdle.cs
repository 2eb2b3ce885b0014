namespace Quest.Toad.DB2
{
    /// <summary>
    /// Whether the admin API (and the actions that use it) can be used with the active DB2 client:
    /// the provider sets it when the client is chosen (a Data Server Driver Package has no admin API).
    /// </summary>
    public static class DatabaseLUWActionOptionsItemIdle
    {
        private static bool canCreate = true;

        public static bool CanCreate
        {
            get { return canCreate; }
            set { canCreate = value; }
        }
    }
}
