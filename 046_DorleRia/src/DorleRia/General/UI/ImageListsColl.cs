/*
 * Supplies object-type icons by appending one embedded image strip to a process-wide shared image
 * list and translating per-type indices into positions in that list. The first call to
 * GetImageList with DB2, or to the SQLObject overload of GetIconIndex, loads the strip, records
 * where it starts in _imagesOffset and builds the fixed lookup table; later calls reuse both.
 * GetDBObjectTypeList pairs each filter type with its display name from the switcher and, where a
 * list exists, its image. The other index helpers shift a switcher-supplied index by the same
 * offset, so they rely on that load having happened first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.Sys;
using Quest.Toad.Controls;

namespace DorleRia.General.UI
{
    public class ImageListsColl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Position in the shared list where the appended strip begins; -1 means the strip has not
        /// been appended yet, which GetImageList uses as its load-once flag.
        /// </summary>
        private static int _imagesOffset = -1;
        /// <summary>
        /// Null until loaded; GetIconIndex tests this instead of the offset, and InitSqlObjectIcons
        /// sets both in the same call.
        /// </summary>
        private static Dictionary<SQLObject, int> _sqlObjectIconIndexes;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList ilDB2;

        public ImageListsColl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public static ImageCollection GetImageList(DBTypeInd indDBTypeInd)
        {
            switch (indDBTypeInd)
            {
                case DBTypeInd.DB2:
                    // Loads the strip on first use so the returned shared list already holds the
                    // appended images.
                    if (_imagesOffset == -1)
                    {
                        InitSqlObjectIcons();
                    }

                    return GlobalComponent.Instance.ImageList;

                default:
                    return null;
            }
        }

        public static List<SQLObjectItem> GetDBObjectTypeList(ICNSOptions oOptions, DBInd indDbType, ResourceHelper rsHlp)
        {
            List<SQLObjectItem> items = new List<SQLObjectItem>();
            // Null for non-DB2 instances, in which case the items below get no image.
            ImageCollection images = GetImageList(oOptions.InstanceType.DBType);

            SQLObject[] arTypes = oOptions.FilterObjectTypes;
            CNSSwitcher switcher = CNSSwitcher.Instance;
            // Init runs with the caller's database kind and resources before the loop asks this
            // shared instance for names and icons.
            switcher.Init(indDbType, rsHlp);

            foreach (SQLObject so in arTypes)
            {
                // Items follow the order of FilterObjectTypes; an empty array yields an empty
                // list.
                items.Add(new SQLObjectItem(so, switcher.GetTypeName(so),
                           images != null ? images.Images[GetIconIndex(so, switcher)] : null));
            }

            return items;
        }

        public static int GetIconIndex(SQLObject sqlObject, ICNSSwitcher switcher)
        {
            if (_sqlObjectIconIndexes == null)
            {
                InitSqlObjectIcons();
            }

            // Entries in the table are returned as stored, without adding _imagesOffset; only
            // types missing from it fall through to the switcher.
            if (_sqlObjectIconIndexes.ContainsKey(sqlObject))
            {
                return _sqlObjectIconIndexes[sqlObject];
            }

            // The switcher index is shifted into the shared list: with 500 images present at load
            // time, _imagesOffset is 500 and switcher index 12 becomes 512.
            return ((CNSSwitcher)switcher).GetIconIndex(sqlObject) + _imagesOffset;
        }

        public static int GetIconIndex(ProgressSteps ps, ICNSSwitcher switcher)
        {
            // Does not load the strip; if nothing has loaded it yet, _imagesOffset is still -1 and
            // the result is one below the switcher's index.
            return ((CNSSwitcher) switcher).GetIconIndex(ps) + _imagesOffset;
        }

        private static void InitSqlObjectIcons()
        {
            // Reads the same resource stream as the designer code, so these static helpers work
            // without any ImageListsColl instance being created.
            System.Windows.Forms.ImageList il = new System.Windows.Forms.ImageList();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ImageListsColl));
            il.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDB2.ImageStream")));
            il.TransparentColor = System.Drawing.Color.Teal;
            
            // Taken before AddRange, so it is the index the first appended image receives.
            _imagesOffset = GlobalComponent.Instance.ImageList.Images.Count;
            // Copies all ilDB2 images, 0 through Count-1, into the shared list. Since this adds
            // to a shared list, it must run only once or
            // every later index would point at a duplicate block.
            GlobalComponent.Instance.ImageList.Images.AddRange(Enumerable.Range(0, il.Images.Count).Select(i => il.Images[i]).ToArray());
            // Add throws on a repeated key, so each SQLObject may appear only once here, while
            // values may repeat, as 109 does for execblksql and SProc and 94 for trigger and view.
            _sqlObjectIconIndexes = new Dictionary<SQLObject, int> ()
            {
                {SQLObject.allObjects, 80},
                {SQLObject.cursor, 111},
                {SQLObject.job, 115},
                {SQLObject.subroutine, 113},

                {SQLObject.database, 88},
                {SQLObject.index, 96},
                {SQLObject.table, 87},
                {SQLObject.execblksql, 109},
                {SQLObject.trigger, 94},
                {SQLObject.MSSQLFunction, 755},
                {SQLObject.MSSQLTableType, 232},
                {SQLObject.MSSQLDatatype, 106},
                {SQLObject.msAssemblies, 751},
                {SQLObject.seq, 706},
                {SQLObject.synonym, 623},
                {SQLObject.MSSQLView, 231},
                // {SQLObject.PLSQLPackage, 733}: one member with PlSqlPackage (listed below) in the engine's SQLObject.
                {SQLObject.PlSqlPackageBody, 707},
                {SQLObject.PLSQLType, 754},
                {SQLObject.PLSQLTypebody, 756},
                {SQLObject.SProc, 109},
                {SQLObject.MSSQLSqlTable, 752},
                {SQLObject.sysPrivView, 770},
                {SQLObject.view, 94},
                {SQLObject.Connection, 490},
                {SQLObject.ArrayType, 88},
                {SQLObject.Transform, 58},
                {SQLObject.Variable, 213},

                {SQLObject.blockquts, 112},
                {SQLObject.check, 621},
                {SQLObject.ckeyVal, 522},
                {SQLObject.collation, 233},
                {SQLObject.fk, 626},
                {SQLObject.kval, 625},
                {SQLObject.pk, 624},
                {SQLObject.rpVal, 489},
                {SQLObject.snapshot, 234},

                {SQLObject.csTable, 750},

                {SQLObject.index_column, 104},
                {SQLObject.text, 114},
                {SQLObject.txtline, 103},

                {SQLObject.Transform_function, 738},
                {SQLObject.Transform_procedure, 736},
                {SQLObject.Transform_Type, 737},
                {SQLObject.RowPermission, 698},
                {SQLObject.PlSqlPackage, 699},
                {SQLObject.Band, 739},
                {SQLObject.BinaryPackage, 701},
                {SQLObject.Module, 702},
                {SQLObject.Mask, 703},
                {SQLObject.Cursor_Type, 704},
                {SQLObject.UsageList, 740},
                {SQLObject.GeneratedColumn, 480},
                {SQLObject.PolicyComponent, 82},
                {SQLObject.Policy, 206},
                {SQLObject.SecurityLabel, 102},
            };
        }

        /// <summary>
        /// Applies the same shift as the other helpers and likewise does not trigger loading.
        /// </summary>
        public static int GetSCIconIndex(int scIconIndex)
        {
            return scIconIndex + _imagesOffset;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ImageListsColl));
            this.ilDB2 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // ilDB2
            // 
            this.ilDB2.ImageStream =
                ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDB2.ImageStream")));
            this.ilDB2.TransparentColor = System.Drawing.Color.Teal;
            this.ilDB2.Images.SetKeyName(0, "2.bmp");
            this.ilDB2.Images.SetKeyName(1, "");
            this.ilDB2.Images.SetKeyName(2, "");
            this.ilDB2.Images.SetKeyName(3, "");
            this.ilDB2.Images.SetKeyName(4, "");
            this.ilDB2.Images.SetKeyName(5, "");
            this.ilDB2.Images.SetKeyName(6, "");
            this.ilDB2.Images.SetKeyName(7, "");
            this.ilDB2.Images.SetKeyName(8, "");
            this.ilDB2.Images.SetKeyName(9, "");
            this.ilDB2.Images.SetKeyName(10, "");
            this.ilDB2.Images.SetKeyName(11, "");
            this.ilDB2.Images.SetKeyName(12, "");
            this.ilDB2.Images.SetKeyName(13, "");
            this.ilDB2.Images.SetKeyName(14, "");
            this.ilDB2.Images.SetKeyName(15, "");
            this.ilDB2.Images.SetKeyName(16, "");
            this.ilDB2.Images.SetKeyName(17, "");
            this.ilDB2.Images.SetKeyName(18, "");
            this.ilDB2.Images.SetKeyName(19, "");
            this.ilDB2.Images.SetKeyName(20, "");
            this.ilDB2.Images.SetKeyName(21, "");
            this.ilDB2.Images.SetKeyName(22, "");
            this.ilDB2.Images.SetKeyName(23, "");
            this.ilDB2.Images.SetKeyName(24, "");
            this.ilDB2.Images.SetKeyName(25, "");
            this.ilDB2.Images.SetKeyName(26, "");
            this.ilDB2.Images.SetKeyName(27, "");
            this.ilDB2.Images.SetKeyName(28, "");
            this.ilDB2.Images.SetKeyName(29, "");
            this.ilDB2.Images.SetKeyName(30, "");
            this.ilDB2.Images.SetKeyName(31, "");
            this.ilDB2.Images.SetKeyName(32, "");
            this.ilDB2.Images.SetKeyName(33, "");
            this.ilDB2.Images.SetKeyName(34, "");
            this.ilDB2.Images.SetKeyName(35, "");
            this.ilDB2.Images.SetKeyName(36, "");
            this.ilDB2.Images.SetKeyName(37, "");
            this.ilDB2.Images.SetKeyName(38, "");
            this.ilDB2.Images.SetKeyName(39, "");
            this.ilDB2.Images.SetKeyName(40, "");
            this.ilDB2.Images.SetKeyName(41, "");
            this.ilDB2.Images.SetKeyName(42, "");
            this.ilDB2.Images.SetKeyName(43, "");
            this.ilDB2.Images.SetKeyName(44, "");
            this.ilDB2.Images.SetKeyName(45, "");
            this.ilDB2.Images.SetKeyName(46, "");
            this.ilDB2.Images.SetKeyName(47, "");
            this.ilDB2.Images.SetKeyName(48, "");
            this.ilDB2.Images.SetKeyName(49, "");
            this.ilDB2.Images.SetKeyName(50, "");
            this.ilDB2.Images.SetKeyName(51, "");
            this.ilDB2.Images.SetKeyName(52, "");
            this.ilDB2.Images.SetKeyName(53, "");
            this.ilDB2.Images.SetKeyName(54, "");
            this.ilDB2.Images.SetKeyName(55, "");
            this.ilDB2.Images.SetKeyName(56, "");
            this.ilDB2.Images.SetKeyName(57, "");
            this.ilDB2.Images.SetKeyName(58, "");
            this.ilDB2.Images.SetKeyName(59, "devx0006.png");
            this.ilDB2.Images.SetKeyName(60, "");
            this.ilDB2.Images.SetKeyName(61, "");
            this.ilDB2.Images.SetKeyName(62, "devx0003.png");
            this.ilDB2.Images.SetKeyName(63, "devx0004.png");
            this.ilDB2.Images.SetKeyName(64, "");
            this.ilDB2.Images.SetKeyName(65, "");
            this.ilDB2.Images.SetKeyName(66, "devx0007.png");
            this.ilDB2.Images.SetKeyName(67, "");
            this.ilDB2.Images.SetKeyName(68, "");
            this.ilDB2.Images.SetKeyName(69, "devx0009.png");
            this.ilDB2.Images.SetKeyName(70, "");
            this.ilDB2.Images.SetKeyName(71, "");
            this.ilDB2.Images.SetKeyName(72, "");
            this.ilDB2.Images.SetKeyName(73, "");
            this.ilDB2.Images.SetKeyName(74, "");
            this.ilDB2.Images.SetKeyName(75, "");
            this.ilDB2.Images.SetKeyName(76, "");
            this.ilDB2.Images.SetKeyName(77, "");
            this.ilDB2.Images.SetKeyName(78, "");
            this.ilDB2.Images.SetKeyName(79, "");
            this.ilDB2.Images.SetKeyName(80, "devx0021.png");
            this.ilDB2.Images.SetKeyName(81, "");
            this.ilDB2.Images.SetKeyName(82, "devx0019.png");
            this.ilDB2.Images.SetKeyName(83, "");
            this.ilDB2.Images.SetKeyName(84, "");
            this.ilDB2.Images.SetKeyName(85, "");
            this.ilDB2.Images.SetKeyName(86, "");
            this.ilDB2.Images.SetKeyName(87, "FolderClose.png");
            this.ilDB2.Images.SetKeyName(88, "FolderOpen.png");
            this.ilDB2.Images.SetKeyName(89, "");
            this.ilDB2.Images.SetKeyName(90, "");
            this.ilDB2.Images.SetKeyName(91, "");
            this.ilDB2.Images.SetKeyName(92, "");
            this.ilDB2.Images.SetKeyName(93, "tr-ind.bmp");
            this.ilDB2.Images.SetKeyName(94, "table_triggers.bmp");
            this.ilDB2.Images.SetKeyName(95, "");
            this.ilDB2.Images.SetKeyName(96, "table_index.bmp");
            this.ilDB2.Images.SetKeyName(97, "");
            this.ilDB2.Images.SetKeyName(98, "");
            this.ilDB2.Images.SetKeyName(99, "");
            this.ilDB2.Images.SetKeyName(100, "");
            this.ilDB2.Images.SetKeyName(101, "");
            this.ilDB2.Images.SetKeyName(102, "");
            this.ilDB2.Images.SetKeyName(103, "");
            this.ilDB2.Images.SetKeyName(104, "");
            this.ilDB2.Images.SetKeyName(105, "");
            this.ilDB2.Images.SetKeyName(106, "");
            this.ilDB2.Images.SetKeyName(107, "");
            this.ilDB2.Images.SetKeyName(108, "");
            this.ilDB2.Images.SetKeyName(109, "proc.png");
            this.ilDB2.Images.SetKeyName(110, "");
            this.ilDB2.Images.SetKeyName(111, "cursor.png");
            this.ilDB2.Images.SetKeyName(112, "pck-header.png");
            this.ilDB2.Images.SetKeyName(113, "proc.png");
            this.ilDB2.Images.SetKeyName(114, "xml.bmp");
            this.ilDB2.Images.SetKeyName(115, "job.png");
            this.ilDB2.Images.SetKeyName(116, "");
            this.ilDB2.Images.SetKeyName(117, "");
            this.ilDB2.Images.SetKeyName(118, "");
            this.ilDB2.Images.SetKeyName(119, "img0003.png");
            this.ilDB2.Images.SetKeyName(120, "");
            this.ilDB2.Images.SetKeyName(121, "");
            this.ilDB2.Images.SetKeyName(122, "img0005.png");
            this.ilDB2.Images.SetKeyName(123, "img0007.png");
            this.ilDB2.Images.SetKeyName(124, "");
            this.ilDB2.Images.SetKeyName(125, "");
            this.ilDB2.Images.SetKeyName(126, "");
            this.ilDB2.Images.SetKeyName(127, "");
            this.ilDB2.Images.SetKeyName(128, "");
            this.ilDB2.Images.SetKeyName(129, "");
            this.ilDB2.Images.SetKeyName(130, "");
            this.ilDB2.Images.SetKeyName(131, "");
            this.ilDB2.Images.SetKeyName(132, "");
            this.ilDB2.Images.SetKeyName(133, "");
            this.ilDB2.Images.SetKeyName(134, "img0011.png");
            this.ilDB2.Images.SetKeyName(135, "img0013.png");
            this.ilDB2.Images.SetKeyName(136, "event.bmp");
            this.ilDB2.Images.SetKeyName(137, "sequence.png");
            this.ilDB2.Images.SetKeyName(138, "");
            this.ilDB2.Images.SetKeyName(139, "");
            this.ilDB2.Images.SetKeyName(140, "");
            this.ilDB2.Images.SetKeyName(141, "");
            this.ilDB2.Images.SetKeyName(142, "");
            this.ilDB2.Images.SetKeyName(143, "");
            this.ilDB2.Images.SetKeyName(144, "Recovery_16x16.png");
            this.ilDB2.Images.SetKeyName(145, "");
            this.ilDB2.Images.SetKeyName(146, "window.png");
            this.ilDB2.Images.SetKeyName(147, "");
            this.ilDB2.Images.SetKeyName(148, "");
            this.ilDB2.Images.SetKeyName(149, "img0020.png");
            this.ilDB2.Images.SetKeyName(150, "");
            this.ilDB2.Images.SetKeyName(151, "");
            this.ilDB2.Images.SetKeyName(152, "");
            this.ilDB2.Images.SetKeyName(153, "img0024.png");
            this.ilDB2.Images.SetKeyName(154, "");
            this.ilDB2.Images.SetKeyName(155, "");
            this.ilDB2.Images.SetKeyName(156, "img0027.png");
            this.ilDB2.Images.SetKeyName(157, "");
            this.ilDB2.Images.SetKeyName(158, "");
            this.ilDB2.Images.SetKeyName(159, "img0030.png");
            this.ilDB2.Images.SetKeyName(160, "");
            this.ilDB2.Images.SetKeyName(161, "");
            this.ilDB2.Images.SetKeyName(162, "");
            this.ilDB2.Images.SetKeyName(163, "");
            this.ilDB2.Images.SetKeyName(164, "");
            this.ilDB2.Images.SetKeyName(165, "");
            this.ilDB2.Images.SetKeyName(166, "");
            this.ilDB2.Images.SetKeyName(167, "");
            this.ilDB2.Images.SetKeyName(168, "synonym.png");
            this.ilDB2.Images.SetKeyName(169, "");
            this.ilDB2.Images.SetKeyName(170, "img0041.png");
            this.ilDB2.Images.SetKeyName(171, "");
            this.ilDB2.Images.SetKeyName(172, "img0043.png");
            this.ilDB2.Images.SetKeyName(173, "schemaApp.gif");
            this.ilDB2.Images.SetKeyName(174, "schemaSnapshot.bmp");
            this.ilDB2.Images.SetKeyName(175, "AlterConflict.ico");
            this.ilDB2.Images.SetKeyName(176, "connection.bmp");
            this.ilDB2.Images.SetKeyName(177, "connection_add.bmp");
            this.ilDB2.Images.SetKeyName(178, "connection_diff.bmp");
            this.ilDB2.Images.SetKeyName(179, "connection_miss.bmp");
            this.ilDB2.Images.SetKeyName(180, "arraytype.bmp");
            this.ilDB2.Images.SetKeyName(181, "arraytype_add.bmp");
            this.ilDB2.Images.SetKeyName(182, "arraytype_diff.bmp");
            this.ilDB2.Images.SetKeyName(183, "arraytype_miss.bmp");
            ilDB2.Images.SetKeyName(184, "transform.bmp");
            ilDB2.Images.SetKeyName(185, "transform_add.bmp");
            ilDB2.Images.SetKeyName(186, "transform_diff.bmp");
            ilDB2.Images.SetKeyName(187, "transform_miss.bmp");
            ilDB2.Images.SetKeyName(188, "variables.bmp");
            ilDB2.Images.SetKeyName(189, "variables_add.bmp");
            ilDB2.Images.SetKeyName(190, "variables_diff.bmp");
            ilDB2.Images.SetKeyName(191, "variables_miss.bmp");
            this.ilDB2.Images.SetKeyName(192, "RowPermission.png");
            this.ilDB2.Images.SetKeyName(193, "RowPermission_Add.png");
            this.ilDB2.Images.SetKeyName(194, "RowPermission_Diff.png");
            this.ilDB2.Images.SetKeyName(195, "RowPermission_Miss.png");
            this.ilDB2.Images.SetKeyName(196, "PlSqlPackage.png");
            this.ilDB2.Images.SetKeyName(197, "PlSqlPackage_Add.png");
            this.ilDB2.Images.SetKeyName(198, "PlSqlPackage_Diff.png");
            this.ilDB2.Images.SetKeyName(199, "PlSqlPackage_Miss.png");
            this.ilDB2.Images.SetKeyName(200, "Module.png");
            this.ilDB2.Images.SetKeyName(201, "Module_Add.png");
            this.ilDB2.Images.SetKeyName(202, "Module_Diff.png");
            this.ilDB2.Images.SetKeyName(203, "Module_Miss.png");
            this.ilDB2.Images.SetKeyName(204, "Mask.png");
            this.ilDB2.Images.SetKeyName(205, "Mask_Add.png");
            this.ilDB2.Images.SetKeyName(206, "MaskDiff.png");
            this.ilDB2.Images.SetKeyName(207, "Mask_Miss.png");
            this.ilDB2.Images.SetKeyName(208, "BinaryPackage.png");
            this.ilDB2.Images.SetKeyName(209, "BinaryPackage_Add.png");
            this.ilDB2.Images.SetKeyName(210, "BinaryPackage_Diff.png");
            this.ilDB2.Images.SetKeyName(211, "BinaryPackage_Miss.png");
            this.ilDB2.Images.SetKeyName(212, "Cursor_Type.png");
            this.ilDB2.Images.SetKeyName(213, "Cursor_Type_Add.png");
            this.ilDB2.Images.SetKeyName(214, "Cursor_Type_Diff.png");
            this.ilDB2.Images.SetKeyName(215, "Cursor_Type_Miss.png");
            this.ilDB2.Images.SetKeyName(216, "UsageList.png");
            this.ilDB2.Images.SetKeyName(217, "UsageListAdd.png");
            this.ilDB2.Images.SetKeyName(218, "UsageListDiff.png");
            this.ilDB2.Images.SetKeyName(219, "UsageListMiss.png");
            this.ilDB2.Images.SetKeyName(220, "PK.png");
            this.ilDB2.Images.SetKeyName(221, "UK.png");
            this.ilDB2.Images.SetKeyName(222, "Check.png");
            this.ilDB2.Images.SetKeyName(223, "FK.png");
            this.ilDB2.Images.SetKeyName(224, "0736-SecurityLabelComponent.png");
            this.ilDB2.Images.SetKeyName(225, "0737-SecurityPolicy.png");
            this.ilDB2.Images.SetKeyName(226, "0738-SecurityLabel.png");
            // 
            // ImageListsColl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImageListsColl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
