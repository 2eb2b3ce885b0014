namespace Quest.Toad.SAP.Trl.SA.ConfigurationObject
{
   /// <summary>
   /// Holds the owner for a configuration object node.
   /// </summary>
   public sealed class ConfigurationObjectData
   {
      public string ConfigurationObjectOwner { get; set; }

   }
}
