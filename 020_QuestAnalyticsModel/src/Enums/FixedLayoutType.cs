/*
 * Preset fixed layouts. Each of the nine carries attribute metadata: a Name matching the
 * identifier, a thumbnail file of that name with .png, DataSheetType.None as its view sheet type,
 * and a fixed ViewGuid string.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum FixedLayoutType
    {
        /// <summary>
        /// Values run 0 to 8, one below the digit in each name, so FixedLayout1 is 0 and
        /// FixedLayout9 is 8.
        /// </summary>
        [FixedLayoutTypeInfo(Name = "FixedLayout1", ThumbnailName = "FixedLayout1.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "AB5F00DD-ADEB-40E2-A4C0-BF12C364CEB0")]
        FixedLayout1 = 0,
        [FixedLayoutTypeInfo(Name = "FixedLayout2", ThumbnailName = "FixedLayout2.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "FE514828-2AC3-40A2-BD2D-BD207871DEEB")]
        FixedLayout2 = 1,
        [FixedLayoutTypeInfo(Name = "FixedLayout3", ThumbnailName = "FixedLayout3.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "17370B1B-33C2-4EBE-BA22-B360CF7BB5D2")]
        FixedLayout3 = 2,
        [FixedLayoutTypeInfo(Name = "FixedLayout4", ThumbnailName = "FixedLayout4.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "32CAC765-8361-455F-8591-BE3246D0CEC7")]
        FixedLayout4 = 3,
        [FixedLayoutTypeInfo(Name = "FixedLayout5", ThumbnailName = "FixedLayout5.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "06DF34E3-5524-4D1A-913B-88F60A204749")]
        FixedLayout5 = 4,
        [FixedLayoutTypeInfo(Name = "FixedLayout6", ThumbnailName = "FixedLayout6.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "365FA4CB-EF6F-43EE-A224-2AFDD81B4698")]
        FixedLayout6 = 5,
        [FixedLayoutTypeInfo(Name = "FixedLayout7", ThumbnailName = "FixedLayout7.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "3C6B2E07-24D9-4668-A770-12DDE88D4311")]
        FixedLayout7 = 6,
        [FixedLayoutTypeInfo(Name = "FixedLayout8", ThumbnailName = "FixedLayout8.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "47518D56-8399-4AF3-B3E7-7A321817FD77")]
        FixedLayout8 = 7,
        [FixedLayoutTypeInfo(Name = "FixedLayout9", ThumbnailName = "FixedLayout9.png", ViewDataSheetType = DataSheetType.None, ViewGuid = "ACA5EDE9-7039-4E52-8AC5-9984923ED141")]
        FixedLayout9 = 8,
        /// <summary>
        /// None takes 9, one past FixedLayout9, and has no attribute, so reading layout metadata by
        /// reflection finds nothing for it.
        /// </summary>
        None
    }
}
