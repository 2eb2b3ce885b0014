/*
 * Keeps a process-wide table of credentials for each connection string and persists it as XML in a
 * file under the user's application data folder. CreateOrSavePassWordFile writes the whole table
 * through GetXml, which encrypts each value with PasswordCrypto. LoadPasswordFile reads the file
 * back through Load, which decrypts the values. Reading PasswordFilePath creates the file from the
 * current table when it does not exist yet.
 */
using Quest.Analytics.Utils;
using Quest.Analytics.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class PasswordManager
    {
        /// <summary>
        /// Key is the database connection string, and the value holds username/password for the connection
        /// </summary>
        public static Dictionary<string, Dictionary<SecurityInfoType, string>> GlobalPassWordCollection = new Dictionary<string, Dictionary<SecurityInfoType, string>>();

        private static readonly string _pfile = WindowsUserDataEnvironment.GetAppDataFolder() + @"\tdp.pwd";

        /// <summary>
        /// File path for Persisting the username/passwords
        /// </summary>
        public static string PasswordFilePath
        {
            get
            {
                // Because the file is created here, LoadPasswordFile on a first run reads back the
                // in-memory table (empty unless already filled) instead of failing on a missing
                // file.
                if (!File.Exists(_pfile)) { CreateOrSavePassWordFile(); };
                return _pfile;
            }
        }

        /// <summary>
        /// Write XML for stored passwords to disk
        /// </summary>
        public static void CreateOrSavePassWordFile()
        {
            XmlDocument objXmlDocument = new XmlDocument();
            objXmlDocument.AppendChild(GetXml(objXmlDocument));
            if (!File.Exists(_pfile))
            {
                // An empty file is created and closed first. Save then overwrites the whole file,
                // so entries removed from the table disappear from disk.
                var objStream = File.Create(_pfile);
                objStream.Close();
            }
            objXmlDocument.Save(_pfile);
        }


        /// <summary>
        /// Populate contents of passwords from file
        /// </summary>
        public static void LoadPasswordFile()
        {
            XmlDocument objXmlDocument = new XmlDocument();
            objXmlDocument.Load(PasswordManager.PasswordFilePath);
            Load(objXmlDocument.SelectSingleNode("./ConnectionInfo") as XmlElement);
        }

        /// <summary>
        ///  Convert the stored passwords into XML format
        /// </summary>
        public static XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement ConnectionInfoValues = xDoc.CreateElement("ConnectionInfo");
            foreach (KeyValuePair<string, Dictionary<SecurityInfoType, string>> connection in PasswordManager.GlobalPassWordCollection)
            {
                XmlElement objXmlEleConnection = xDoc.CreateElement("connection");
                objXmlEleConnection.SetAttribute("key", connection.Key);
                foreach (KeyValuePair<SecurityInfoType, string> securityInfo in connection.Value)
                {
                    // Each credential becomes an attribute named after its SecurityInfoType
                    // member, so one connection element holds at most one value per type.
                    objXmlEleConnection.SetAttribute((securityInfo.Key).ToString(), PasswordCrypto.EncryptAES(securityInfo.Value, true));
                }
                ConnectionInfoValues.AppendChild(objXmlEleConnection);
            }
            return ConnectionInfoValues;
        }

        /// <summary>
        /// Fills the stored passwords from the xml
        /// </summary>
        /// <param name="objXmlEleComponent"></param>
        public static void Load(XmlElement objXmlEleComponent)
        {
            // Entries are assigned with the indexer, so a repeated key replaces the earlier one.
            // Connections already in the table but absent from the XML are kept.
            XmlNodeList lstConnection = objXmlEleComponent.SelectNodes("./connection");
            foreach (XmlNode objXmlNodeConnection in lstConnection)
            {
                Dictionary<SecurityInfoType, string> secDict = new Dictionary<SecurityInfoType, string>();
                foreach (XmlAttribute objXmlAttribute in objXmlNodeConnection.Attributes)
                {
                    if (objXmlAttribute.Name != "key")
                    {
                        // Every attribute other than key must be a SecurityInfoType member name;
                        // any other name makes Enum.Parse throw.
                        secDict[(SecurityInfoType)System.Enum.Parse(typeof(SecurityInfoType), objXmlAttribute.Name)] = PasswordCrypto.DecryptAES(objXmlAttribute.Value, true);
                    }
                }
                PasswordManager.GlobalPassWordCollection[objXmlNodeConnection.Attributes["key"].Value] = secDict;
            }
        }
    }
}
