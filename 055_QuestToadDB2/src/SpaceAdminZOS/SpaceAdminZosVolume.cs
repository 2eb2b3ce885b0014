/*
 * Describes one storage volume: its device details, free and used space in tracks and pages, and
 * the datasets placed on it. Two setters turn raw flag codes into "Yes" or "No" text for display.
 * Equality depends only on the inherited Name.
 */
using System;
using System.Collections.Generic;

namespace Quest.Toad.DB2.SpaceAdminZOS
{
 public sealed class SpaceAdminZosVolume : SpaceAdminZosObject, IEquatable<SpaceAdminZosVolume>
 {
  public short VolNumber
  {
   get;
   set;
  }

  public string DeviceType
  {
   get; set;
  }

  /// <summary>
  /// Only "S" maps to "Yes". Any other value, including null, stores "No". The getter returns null
  /// until something is assigned.
  /// </summary>
  public string Sms
  {
   get
   {
    return m_sms;
   }
   set
   {
    if (value == "S")
     m_sms = "Yes";
    else
     m_sms = "No";
   }
  }

  public string InUse
  {
   get; set;
  }

  public string Allocated
  {
   get;
   set;
  }

  /// <summary>
  /// Only "1" means online. Every other value stores "No".
  /// </summary>
  public string Online
  {
   get
   {
    return m_online;
   }
   set
   {
    if (value == "1")
     m_online = "Yes";
    else
     m_online = "No";
   }
  }

  public string StorType
  {
   get; set;
  }

  public string UnitType
  {
   get; set;
  }

  public int VolTotalSpaceTrk
  {
   get;
   set;
  }

  public int VolFreeSpaceTrk
  {
   get;
   set;
  }

  public int MaxContigFreeSpaceTrk
  {  
   get ;
   set;
  }

  public short VolPctUsed
  {
   get;
   set;
  }

  public long TsUsedPages
  {
   get; set;
  }
  public long VolTotalPages
  {
   get;
   set;
  }

  public long VolUsedPages
  {
   get;
   set;
  }
  public long VolFreePages
  {
   get;
   set;
  }

  public long MaxContigFreePages
  {
   get;
   set;
  }

  public int VolFreeExtents
  {
   get;
   set;
  }

  /// <summary>
  /// Created empty on first read, so datasets can be added without a null check.
  /// </summary>
  public List<SpaceAdminZosDataset> VolDatasets
  {
    get
    {
      if (m_volDatasets == null)
        m_volDatasets = new List<SpaceAdminZosDataset>();
      return m_volDatasets;
     }
    set
    {
      m_volDatasets = value;
    }
  }

  public int VolExtents
  {
   get; set;
  }

  /// <summary>
  /// Only Name is compared, so two volumes with the same name count as equal even when their space
  /// figures differ. List methods such as Contains and IndexOf use this comparison through the
  /// default equality comparer.
  /// </summary>
  public bool Equals(SpaceAdminZosVolume other)
  {
   if (this.Name == other.Name)
    return true;
   else
    return false;
  }

  public string GenericDsnSource
  {
   get;
   set;
  }

  private string m_sms;
  private string m_online;
  private List<SpaceAdminZosDataset> m_volDatasets;
 }


}
