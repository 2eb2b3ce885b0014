/*
 * Represents one text analysis language as a leaf node in the SYS location. It keeps the
 * AnalysisLanguageData only when data of that type is passed, clones itself from name and that
 * same data, and returns an empty child collection.
 */
namespace Quest.Toad.SAPHana.Trl.SAPHana.Language
{
    using System;
    using System.Windows.Forms;
    using Quest.Toad.Cache;
    using Quest.Toad.Db;
    using Quest.Toad.SAPHana.Doe;
    using Quest.Toad.SAPHana.Trl.Base;
    using Quest.Toad.SAPHana.Util;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    public sealed class AnalysisLanguageTrl : BaseSchemaObjectTrl, ICloneable
    {

        private AnalysisLanguageData extraData;

        public AnalysisLanguageData ExtraData
        {
            get { return this.extraData; }
        }


        public AnalysisLanguageTrl(string name, Object extraData, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(AnalysisLanguageTrl), "SYS", name, null, extraData, conn), conn)
        {
            // Any other argument, including null, leaves ExtraData null.
            if (null != extraData && extraData is AnalysisLanguageData)
            {
                this.extraData = (AnalysisLanguageData)extraData;
            }
        }
        
        /// <summary>
        /// Empty; there is no statement to register for a single language.
        /// </summary>
        public static void Init()
        {
        }

        public override String SubFolder
        {
            get
            {
                return null;
            }
        }
        
        public override int ImageIndex
        {
            get
            {
                return (int)ToadImages.CloudDictionaries;
            }
        }

        public override string Description
        {
            get
            {
                return Global.GetString("Language - ") + Parser.DatabaseObject;
            }
        }

        public object Clone()
        {
            // The clone shares the same AnalysisLanguageData instance.
            return new AnalysisLanguageTrl(Name, ExtraData, Connection);
        }

        #region BaseTrl overrides

        public override TrlCollection GetTrls()
        {
            // Returning an empty collection makes the node a leaf with nothing to expand.
            TrlCollection collection = new TrlCollection();

            return collection;
        }
        #endregion
    }
}
