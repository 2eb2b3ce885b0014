/*
 * Defines the options the index editor shows in its property grid, plus two enums and their string
 * converters. IndexProperties is the grid's selected object, and the editor reads its flags and
 * Method when building the statement. NullsEnumConverter maps Nulls to and from "Nulls First" and
 * "Nulls Last" text. MethodEnumConverter maps Method to and from its member names. In both
 * converters, the Default member corresponds to an empty string.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace Quest.Toad.Postgres.Doe.Index
{
    public enum Nulls
    {
        Default, 
        First, 
        Last
    }

    public enum Method
    { 
        Default, 
        Btree, 
        /// <summary>
        /// Unlike the other members, this name is lowercase, and its ToString text is exactly what
        /// reaches the USING clause.
        /// </summary>
        hash, 
        Gist, 
        Spgist, 
        Gin, 
        Brin 
    }

    public class NullsEnumConverter : EnumConverter
    {
        public NullsEnumConverter() : base(typeof(Nulls)) { }

        #region EnumConverter overrides
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Null or empty input gives Default, and so does any text other than the two phrases
            // (see the final return).
            if ((value == null) || (String.IsNullOrEmpty(value.ToString())))
            {
                return Nulls.Default;
            }
            else
            {
                // Upper-casing makes the match case-insensitive: "nulls last" gives Nulls.Last.
                switch (value.ToString().ToUpper())
                {
                    case "NULLS FIRST":
                        return Nulls.First;
                    case "NULLS LAST":
                        return Nulls.Last;
                }
            }

            return Nulls.Default;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // destinationType is ignored and the value is always cast to Nulls. Default yields an
            // empty string, which ConvertFrom maps back to Default.
            Nulls s = (Nulls)value;

            switch (s)
            {
               case Nulls.First:
                    return "Nulls First";
                case Nulls.Last:
                    return "Nulls Last";
            }

            return string.Empty;
        }
        #endregion EnumConverter overrides
    }

    public class MethodEnumConverter : EnumConverter
    {
        public MethodEnumConverter() : base(typeof(Method)) { }

        #region EnumConverter overrides
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (String.IsNullOrEmpty(value.ToString()))
            {
                return Method.Default;
            }
            else
            {
                // Enum.Parse with ignoreCase true turns "GIST" into Method.Gist. Text matching no
                // member makes Enum.Parse throw ArgumentException.
                return Enum.Parse(typeof(Method), value.ToString().ToUpper(), true);
            }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            Method s = (Method)value;

            if (s != Method.Default)
            {
                // Method.Brin becomes "Brin", which ConvertFrom parses back. Default becomes an
                // empty string, which also round-trips.
                return s.ToString();
            }

            return string.Empty;
        }
        #endregion EnumConverter overrides
    }

    /// <summary>
    /// With every property left at its default (false, Method.Default), the editor emits a plain
    /// CREATE INDEX with no extra keywords.
    /// </summary>
    public class IndexProperties
    {
        public IndexProperties()
        {
        }

        /// <summary>
        /// The name requirement in this description is enforced by the editor's CheckForError, not
        /// by this class.
        /// </summary>
        [Description("Do not throw an error if a index with the same name already exists. Index name is required when IF NOT EXISTS is specified.")]
        [DisplayName("Include IF NOT EXIST into the script?")]
        public bool IfNotExist { get; set; }

        [Description("Causes the system to check for duplicate values in the table when the index is created (if data already exist) and each time data is added.")]
        public bool Unique { get; set; }

        [Description("When this option is used, PostgreSQL will build the index without taking any locks that prevent concurrent inserts, updates, or deletes on the table.")]
        [DisplayName("Build index CONCURRENTLY")]
        public bool Concurrently { get; set; }

        [Description("The name of the index method to be used.")]
        [DisplayName("Index method")]
        public Method Method { get; set; }
    }
}
