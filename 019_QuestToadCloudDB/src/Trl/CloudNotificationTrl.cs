/*
 * Represents one cloud notification whose details sit in fixed positional slots of the parsed
 * location's Extra array. Slot 0 holds the affected object's name, and slots 1 to 6 hold the
 * notification id, object type, event type, sender, time and manage flag. Name turns slot 0 into a
 * display name according to the object type. When slot 0 is missing, Name falls back to the object
 * that GetLinkObjectTrl builds from Schema and DatabaseObject. The only child is an information
 * node at Location + "/INFORMATION".
 */
using System.IO;
using Quest.Toad.Trl;
using Newtonsoft.Json;

namespace Quest.Toad.CloudDB.Trl
{
   public class CloudNotificationTrl : ObjectTrl, ITrlObjectLink, ITrlExtraColumns
   {
      public CloudNotificationTrl(string trl, Toad.Db.IConnection conn) : base(trl, conn)
      {
      }
      public CloudNotificationTrl(TrlParser trl, Toad.Db.IConnection conn) : base(trl, conn)
      {
      }

      public override string Name
      {
         get {
            string name = string.Empty;
            // Only slot 0 is checked for emptiness; a null Extra or an empty slot 0 sends the name
            // lookup to the linked object instead.
            if (Parser.Extra != null && !string.IsNullOrEmpty(Parser.Extra[0])) {
               switch (ObjectType) {
                  case "SNAPSHOT":
                  case "TABLE":
                  case "VIEW":
                  case "DATASET":
                     name = Parser.Extra[0];
                     break;
                  case "AUTOSCRIPT":
                  case "URL":
                  case "DBOBJECT":
                  case "FTP":
                  case "DBCONNECTION":
                  case "NAMEDSQL":
                     // For these types slot 0 carries a project and folder path, which is stripped
                     // so only the object's own name is shown.
                     name = CloudDBScheme.StripProjectAndFolderName(Parser.Extra[0]);
                     break;
                  default:
                     // Any other type is treated as a file path, so for example "plans/sales.tsr"
                     // becomes "sales".
                     name = Path.GetFileNameWithoutExtension(Parser.Extra[0]);
                     break;
               }
            } else { 
                // Uses the Name of whatever object GetLinkObjectTrl builds, so an ARTIFACT link is
                // used when Extra is null.
                name = GetLinkObjectTrl().Name;
            }

            return name;
         }
      }

      public override string DisplayName
      {
         get => Name;
      }

      public override string FilterName
      {
         get =>Name;
      }

      /// <summary>
      /// These properties index Extra by fixed position, so Extra must be non-null and hold at
      /// least seven entries when they are read.
      /// </summary>
      public string NotificationID 
      { 
         get => Parser.Extra[1];
      }

      public string ObjectType
      {
         get => Parser.Extra[2];
      }
      
      public string EventType
      {
         get => Parser.Extra[3];
      }

      public string Sender
      {
         get => Parser.Extra[4];
      }
      
      public string NotificationTime
      {
         get => Parser.Extra[5];
      }
      
      public string CanManage
      {
         get => Parser.Extra[6];
      }

      public ITrl GetLinkObjectTrl()
      {
         // A null Extra makes the switch see null and fall through to the ARTIFACT default;
         // "SCRIPT" and "AUTOSCRIPT" both produce an AUTOSCRIPT link.
         switch (Parser.Extra != null ? ObjectType : null) {
            case "SNAPSHOT":
               return TrlScheme.CreateTrl("SNAPSHOT", Parser.Schema, Parser.DatabaseObject, Connection);
            case "TABLE":
               return TrlScheme.CreateTrl("TABLE", Parser.Schema, Parser.DatabaseObject, Connection);
            case "VIEW":
               return TrlScheme.CreateTrl("VIEW", Parser.Schema, Parser.DatabaseObject, Connection);
            case "DATASET":
               return TrlScheme.CreateTrl("DATASET", Parser.Schema, Parser.DatabaseObject, Connection);
            case "AUTOSCRIPT":
            case "SCRIPT":
               return TrlScheme.CreateTrl("AUTOSCRIPT", Parser.Schema, Parser.DatabaseObject, Connection);
            default:
               return TrlScheme.CreateTrl("ARTIFACT", Parser.Schema, Parser.DatabaseObject, Connection);
         }
      }
      
      public override TrlCollection GetTrls()
      {
         TrlCollection trls = new TrlCollection();
         trls.Add(new CloudNotificationInfoTrl(Location + "/INFORMATION", Connection));
         return trls;
      }

      public override int ImageIndex
      {
         get
         {
            // Uses the same null guard as GetLinkObjectTrl, and only OBJECT_SHARED events get a
            // separate image.
            switch(Parser.Extra != null ? EventType : null)
            {
               case "OBJECT_SHARED":
                  return 1002;

               default:
                  return 838;
            }
         }
      }
   }
}
