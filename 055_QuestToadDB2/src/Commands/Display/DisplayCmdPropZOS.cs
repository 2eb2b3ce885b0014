/*
 * Holds the options of a display command for a DB2 object on z/OS and presents them as globalized
 * properties in a property grid. PropertyFilter hides the message limit number unless a numeric
 * limit is chosen. ForceReadOnly locks options that conflict with OVERVIEW or with ONLY on a
 * database, and resets each locked option to its neutral value. Because of that reset, the values
 * the object ends up with depend on when the grid asks which properties are read-only. The object
 * type given to the constructor is the only outside input to these rules.
 */
using System;
using System.ComponentModel;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Commands.Display
{

    public sealed class DisplayCmdPropZOS : DB2BaseUtilObject
    {
        /// <summary>
        /// Used only to test for a database in ForceReadOnly, where ONLY on a database locks other
        /// options.
        /// </summary>
        private readonly DB2ObjTypeEnum objectType;

        public DisplayCmdPropZOS(IConnection connection, DB2ObjTypeEnum objecttype)
        {
            Connection = connection;
            objectType = objecttype;
        }

        /// <summary>
        /// Two leading tabs sort before one, so the Format category is listed above Object when
        /// categories are ordered by name.
        /// </summary>
        [GlobalizedCategory("\t\t Format"), 
            GlobalizedName("Specific report"),
            PropertyOrder(1), 
            PropertyChange(true)]
        public InformationEnum Information
        {
            get;
            set;
        }

        [GlobalizedCategory("\t Object"), 
            GlobalizedName("Limit to specific object"),
            GlobalizedDescription("\t ONLY"),
            PropertyOrder(1), 
            PropertyChange(true)]
        public bool Only
        {
            get;
            set;
        }

        [GlobalizedCategory("\t\t Format"), 
            GlobalizedName("Overview"),
            GlobalizedDescription("\t OVERVIEW"),
            PropertyOrder(2), 
            PropertyChange(true)]
        public bool Overview
        {
            get;
            set;
        }

        [GlobalizedCategory("\t\t Format"), 
            GlobalizedName("Limit the messages"),
            GlobalizedDescription("\t LIMIT"),
            PropertyOrder(4), 
            PropertyChange(true)]
        public LimitTypeEnum LimitType
        {
            get;
            set;
        }

        /// <summary>
        /// Shown only while LimitType is NUMBER; otherwise PropertyFilter hides it but keeps the
        /// stored value.
        /// </summary>
        [GlobalizedCategory("\t\t Format"), 
            GlobalizedName("Message limit number"),
            GlobalizedDescription("\t LIMIT"),
            PropertyOrder(5), 
            PropertyChange(true)]
        public short LimitNumber
        {
            get;
            set;
        }
        
        [GlobalizedCategory("\t Object"), 
            GlobalizedName("Limit to active objects"),
            GlobalizedDescription("\t ACTIVE"),
            PropertyOrder(6), 
            PropertyChange(true)]
        public bool Active
        {
            get;
            set;
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Uses only the descriptor's name, so any property named LimitNumber follows the rule
            // below.
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Returning false hides the property, and every name except LimitNumber stays visible.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            switch (name)
            {
                case "LimitNumber":
                    if (LimitType != LimitTypeEnum.NUMBER) return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Queried per property, and it also changes state: with Overview true, Information becomes
        /// None, Only becomes false and Active becomes false, and each is read-only. Overview
        /// itself stays editable unless ONLY is set on a database.
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Information":
                    // With ONLY and OVERVIEW both set on a database, each check clears the other,
                    // so the one whose descriptor is checked first is the one cleared.
                    if (Only && objectType == DB2ObjTypeEnum.Database)
                    {
                        Information = InformationEnum.None;
                        return true;
                    }
                    if (Overview)
                    {
                        Information = InformationEnum.None;
                        return true;
                    }
                    return false;
                case "Only":
                    if (Overview)
                    {
                        Only = false;
                        return true;
                    }
                    return false;
                case "Overview":
                    if(Only && objectType == DB2ObjTypeEnum.Database)
                    {
                        Overview = false;
                        return true;
                    }
                    return false;
                case "Active":
                    if (Only && objectType == DB2ObjTypeEnum.Database)
                    {
                        Active = false;
                        return true;
                    }
                    else if (Overview)
                    {
                        Active = false;
                        return true;
                    }
                    return false;
            }
            // Every other property keeps the base class's read-only rule.
            return base.ForceReadOnly(oProp);
        }

        /// <summary>
        /// None shows as an empty name and is the value forced while Information is locked.
        /// </summary>
        public enum InformationEnum
        {
            [GlobalizedName("")]
            None,
            [GlobalizedName("USE")]
            USE,
            [GlobalizedName("CLAIMERS")]
            CLAIMERS,
            [GlobalizedName("LOCKS")]
            LOCKS,
            [GlobalizedName("LPL")]
            LPL,
            [GlobalizedName("WEPR")]
            WEPR
        }

        /// <summary>
        /// Only NUMBER makes LimitNumber visible. None shows as an empty name.
        /// </summary>
        public enum LimitTypeEnum
        {
            [GlobalizedName("")]
            None,
            [GlobalizedName("(Default)")]
            DEFAULT,
            [GlobalizedName("*")]
            ASTERISK,
            [GlobalizedName("Number")]
            NUMBER
        }

    }

}
