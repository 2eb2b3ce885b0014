/*
 * Lists the columns of a TABLE, VIEW, DATASET or SNAPSHOT artifact. Validate splits the key into
 * table and database names, asks the DAL for the object type and rejects missing or unsupported
 * types. GetColumns then reads view columns straight from the DAL, or parses an XML column setting
 * for other types. Any failure while reading columns is logged and yields an empty list instead of
 * an error. DoProcess wraps the list with its count, while GetColumnsForOutside returns the bare
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using ToadBIIdentityService;
using System.Xml.Linq;
using log4net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class GetArtifactColumnsAction : BaseArtifactAction<Columns>
    {
        /// <summary>
        /// Table part of the artifact key, set by Validate and used in every column lookup.
        /// </summary>
        protected string tableName;
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        [InjectionConstructor]
        public GetArtifactColumnsAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
            : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
        }

        /// <summary>
        /// Runs validation and the lookup outside the base action flow. Validation errors still
        /// throw, while column read errors give an empty list.
        /// </summary>
        public List<Column> GetColumnsForOutside()
        {
            Validate();
            SetSupportedTypes();
            return GetColumns();
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>
            {
                "TABLE",
                "VIEW",
                "DATASET",
                "SNAPSHOT"

            };
        }
  
        /// <summary>
        /// Replaces the base checks entirely, since base.Validate is not called. A key without a
        /// database name gives 400.
        /// </summary>
        protected override bool Validate()
        {
            ArtifactUtils.ResolveArtifactKey(artifactKey, out tableName, out databaseName, true);
            if (databaseName == null)
            {
                throw new RALLEREXException("The artifact_key must contain database_name.", HttpStatusCode.BadRequest);
            }

            // An unknown artifact gives 404. A known type missing from SupportedTypes gives 400,
            // and that list check is case-sensitive.
            objectType = ArtifactDal.GetArtifactObjectType(databaseName, tableName);
            if (string.IsNullOrEmpty(objectType))
            {
                throw new RALLEREXException(String.Format("This artifact does not exist or is not shared with you.", artifactKey), HttpStatusCode.NotFound);
            }
            if (!SupportedTypes.Contains(objectType))
            {
                throw new RALLEREXException(string.Format("Artifact type '{0}' is not support for this service.", objectType), HttpStatusCode.BadRequest);
            }
            return true;
        }

        protected override void DoProcess()
        {
            var result = GetColumns();
            Result = new Columns
            {
                Count = result.Count,
                ColumnList = result
            };
        }

        protected List<Column> GetColumns()
        {
            List<Column> result = new List<Column>();
            try
            {
                // The VIEW test ignores case, so "view" also takes the view path.
                if (string.Equals(objectType, "VIEW", StringComparison.OrdinalIgnoreCase))
                {
                    result = GetViewColumns();
                }
                else
                {
                    result = GetTableColumns();
                }
            }
            catch (Exception ex)
            {
                // Result is reassigned only after a lookup returns, so an exception leaves the
                // empty list, never a partial one.
                log.Error("Can't get columns of " + databaseName + "." + tableName, ex);
            }
            
            return result; 
        }

        /// <summary>
        /// Turns a null or empty setting from the DAL into an empty string.
        /// </summary>
        private string GetTableColumnsOfQueryTest()
        {
            var colSetting = "";
            var resColumnsSetting = ArtifactDal.GetTableColumnsOfQueryTest(databaseName, tableName, objectType);
            if (!string.IsNullOrEmpty(resColumnsSetting))
            {
                colSetting = resColumnsSetting;
            }
            return colSetting;
        }

        /// <summary>
        /// Reads every element named "columns" whose parent is "table" and turns each element below
        /// it into a Column. For example, &lt;column field="id" name="ID" required="TRUE"
        /// type="int" size="255"/&gt; gives Field "id", Required true and Size 255.
        /// </summary>
        protected List<Column> GetTableColumns()
        {
            List<Column> result = new List<Column>();

            var resColumnsSetting = GetTableColumnsOfQueryTest();

            if (string.IsNullOrWhiteSpace(resColumnsSetting))
            {
                return result;
            }

            using (TextReader sr = new StringReader(resColumnsSetting))
            {
                var x = XDocument.Load(sr);
                var xmlDoc = from node in x.DescendantNodes()
                             select node;
               
                foreach (XNode node in xmlDoc)
                {
                    if (node is XElement)
                    {
                        XElement xe = node as XElement;
                        if (xe.Name.LocalName.Equals("columns") && xe.Parent != null &&
                            xe.Parent.Name.LocalName.Equals("table"))
                        {
                            // Descendants takes every nested element, not only direct children. A
                            // missing field, name, required or type attribute makes Value throw,
                            // and GetColumns catches this and returns an empty list.
                            var query = from or in xe.Descendants()
                                        select new
                                        {
                                            // DBNull.Value.ToString() is an empty string, so a
                                            // missing size is treated the same as size="NULL".
                                            field = or.Attribute("field").Value,
                                            name = or.Attribute("name").Value,
                                            required = or.Attribute("required").Value,
                                            type = or.Attribute("type").Value,
                                            size = or.Attribute("size") == null ? DBNull.Value.ToString() : or.Attribute("size").Value
                                            //This attribute is null, then convert it to string will throw exception
                                        };

                            if (query.Count() > 0)
                            {
                                foreach (var item in query)
                                {
                                    Column c_item = new Column();
                                    // An empty size or "NULL" in any case leaves Size unset. Any
                                    // other value must parse as an unsigned 64-bit number, or
                                    // Convert throws and the whole lookup returns empty.
                                    if (string.IsNullOrEmpty(item.size) || string.Equals(item.size, "NULL", StringComparison.OrdinalIgnoreCase))
                                    {
                                        c_item = new Column
                                        {
                                            Field = item.field,
                                            Name = item.name,
                                            Required = item.required.Equals("true", StringComparison.OrdinalIgnoreCase),
                                            Type = item.type
                                        };
                                    }
                                    else
                                    {
                                        c_item = new Column
                                        {
                                            Field = item.field,
                                            Name = item.name,
                                            Required = item.required.Equals("true", StringComparison.OrdinalIgnoreCase),
                                            Type = item.type,
                                            Size = Convert.ToUInt64(item.size)
                                        };
                                    }
                                    result.Add(c_item);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// View columns come straight from the DAL, with no XML parsing.
        /// </summary>
        protected List<Column> GetViewColumns()
        {
            return ArtifactDal.GetViewColumns(databaseName, tableName);
        }
    }
}
