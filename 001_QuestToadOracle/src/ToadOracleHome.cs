using System;
using System.IO;
using Devart.Data.Oracle;
using Quest.Toad.SupportBundle;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle
{
   /// <summary>
   /// The information about Oracle Home
   /// </summary>
   public sealed class ToadOracleHome
   {
      #region Data members

      /// <summary>
      /// Caches the result of the bitness probe. It stays null until Is64Bit first succeeds, and a
      /// failed probe is tried again on the next call.
      /// </summary>
      private bool? is64Bit;

      /// <summary>
      /// OracleHome object
      /// </summary>
      private OracleHome home;
      private string name;
      private string path;
      #endregion


      /// <summary>
      /// Constructor for Xml serialization.
      /// </summary>
      public ToadOracleHome()
      {
      }

      /// <summary>
      /// Creates an instance for the given Oracle home.
      /// </summary>
      public ToadOracleHome(OracleHome home)
      {
         this.home = home;

         // for serialization
         name = home.Name;
         // The name and path are copied into fields so they are kept by XML serialization. After
         // the parameterless constructor, home stays null, so Is64Bit and Home must not be used on
         // such an instance.
         path = home.Path;
      }

      /// <summary>
      /// Determines if this Oracle installation is on 32 bit or 64 bit platform.
      /// </summary>
      public bool Is64Bit
      {
         get
         {
            if (is64Bit.HasValue)
            {
               return is64Bit.Value;
            }

            // Looks for oci.dll first in the home's own folder and then in its bin subfolder, and
            // decides the bitness from whichever file is found first.
            string filePath = System.IO.Path.Combine(home.Path, "oci.dll");
            DebugLogging.Debug("ORACLE_HOME", "Start search for OCI.dll for Home {0} ", home.Name);
            string fl = string.Empty;

            if (File.Exists(filePath))
            {
               fl = filePath;
               DebugLogging.Debug("ORACLE_HOME", "OCI.dll for Home {0} found in location {1}", home.Name, filePath);
            }
            else
            {
               filePath = System.IO.Path.Combine(home.Path, "bin");
               filePath = System.IO.Path.Combine(filePath, "oci.dll");

               if (File.Exists(filePath))
               {
                  fl = filePath;
                  DebugLogging.Debug("ORACLE_HOME", "OCI.dll for Home {0} found in location {1}", home.Name, filePath);
               }
            }

            if (string.IsNullOrEmpty(fl))
            {
               DebugLogging.Debug("ORACLE_HOME", "Can't resolve oci.dll for Home {0} ", home.Name);
               // The exception is not cached, so every call retries the file search.
               throw new ArgumentException("Can't resolve OCI");
            }

            if (!UnmanagedUtils.Is64Bit(fl))
            {
               is64Bit = false;
            }
            else
            {
               is64Bit = true;
            }

            return is64Bit.Value;
         }
      }


      /// <summary>
      /// For display
      /// </summary>
      public override string ToString()
      {
         // Without a home or a resolvable oci.dll, the plain name is shown.
         bool show64 = false;
         if (home != null)
         {
            try
            {
               show64 = Is64Bit;
            }
            catch (ArgumentException)
            {
            }
         }

         if (show64)
         {
            return Global.GetString("{0} (64 bit)", name);
         }

         return name;
      }

      /// <summary>
      /// Oracle home name
      /// </summary>
      public string Name
      {
         get { return name; }
         set { name = value; }
      }

      /// <summary>
      /// Oracle home path
      /// </summary>
      public string Path
      {
         get { return path; }
         set { path = value; }
      }

      /// <summary>
      /// The underlying DevArt Oracle home object
      /// </summary>
      public OracleHome Home
      {
         get { return home; }
      }
   }
}
