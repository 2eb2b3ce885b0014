/*
 * Builds a CNS2Tablespace_UDB node from the parse tree of a CREATE TABLESPACE statement.
 * ProcessStatementImpl passes the node to FillNode, which tests each clause in a fixed order and
 * writes a property only when its clause is present, so missing clauses leave the node as it was.
 * Where several checks write the same property, the last match wins. Sizes with a K, M or G prefix
 * are multiplied by the matching power of 1024, and some settings use -1 or 0 as markers for
 * INHERIT, AUTOMATIC or NONE.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    //<summary>
    // Extracts Tablespace node data from parse tree.
    //</summary>
    public class CreateTablespaceAdapter : BaseStatementAdapter<CNS2Tablespace_UDB>
    {
        protected override void ProcessStatementImpl()
        {
            FillNode(Node);
        }

        public override SQLObject ReadSQLObjectType()
        {
            // Reports TABLESPACE as the object kind for every statement this adapter handles.
            return SQLObject.TABLESPACE;
        }

        private void FillNode(CNS2Tablespace_UDB node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // The four type checks run in order and each one overwrites the previous, so if
            // several keywords were present USER_TEMPORARY would win. With none, Type is
            // unchanged.
            if (ParseInfo.SelectSingleItem("//TABLESPACE/REGULAR").ElementExists())
            {
                node.Type = CNS2Tablespace.TypeInd.REGULAR;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/LARGE").ElementExists())
            {
                node.Type = CNS2Tablespace.TypeInd.LARGE;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/SYSTEM_TEMPORARY").ElementExists())
            {
                node.Type = CNS2Tablespace.TypeInd.SYSTEM_TEMPORARY;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/USER_TEMPORARY").ElementExists())
            {
                node.Type = CNS2Tablespace.TypeInd.USER_TEMPORARY;
            }

            // The group name is taken only when the clause holds a DATABASE token followed by
            // PARTITION and GROUP tokens.
            if (ParseInfo.SelectSingleItem("//TABLESPACE/DATABASE_PARTITION_GROUP[TOKEN[@value='DATABASE' and following-sibling::TOKEN[@value='PARTITION'] and following-sibling::TOKEN[@value='GROUP']]]").ElementExists())
            {
                node.PartitionGroup = ParseInfo.SelectSingleItem("//TABLESPACE/DATABASE_PARTITION_GROUP/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
            }

            // As with the type, later matches overwrite earlier ones, and SYSTEM is checked last.
            if (ParseInfo.SelectSingleItem("//TABLESPACE/MANAGED_BY/DATABASE").ElementExists())
            {
                node.ManagedBy = CNS2Tablespace.StorageManagementInd.DATABASE;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/MANAGED_BY/AUTOMATIC_STORAGE").ElementExists())
            {
                node.ManagedBy = CNS2Tablespace.StorageManagementInd.AUTOMATIC_STORAGE;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/MANAGED_BY/SYSTEM").ElementExists())
            {
                node.ManagedBy = CNS2Tablespace.StorageManagementInd.SYSTEM;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/MANAGED_BY/USING_CONTAINER").ElementExists())
            {
                // The containers are rebuilt: the list is cleared, then each USING_CONTAINER
                // clause gets its own stripe order (0, 1, ...). All device and path containers
                // inside that clause share it.
                int stripeOrder = 0;
                var containerList = ParseInfo.SelectItems("//TABLESPACE/MANAGED_BY/USING_CONTAINER");
                node.ContainersClear();
                foreach (Quest.QP5.PiItem container in containerList)
                {
                    var containerDevices = container.SelectItems("DEVICE");
                    foreach (Quest.QP5.PiItem device in containerDevices)
                    {
                        string deviceName = device.SelectSingleItem("LITERAL/@dbvalue").Value.ToString();
                        // The size is held as a long, so the multiplications below stay in long
                        // arithmetic: 4 G gives 4 * 1073741824 = 4294967296. A prefix other than
                        // K, M or G leaves the number as written.
                        long deviceSize = device.SelectSingleItem("SIZE/@value").Value.ToInt(0);
                        string deviceSizeType = null;
                        if (device.SelectSingleItem("SIZE/PREFIX").ElementExists())
                        {
                            //conversion B-0, K-1024, M-(1024)^2 G-(1024)^3 required for DB2 
                            deviceSizeType = device.SelectSingleItem("SIZE/PREFIX/TOKEN/@value").Value.ToString();
                            switch (deviceSizeType.ToUpper())
                            {
                                case "K":
                                    deviceSize *= 1024; //equal to power(2,10)
                                    break;
                                case "M":
                                    deviceSize *= 1048576; //equal to power(2,20)
                                    break;
                                case "G":
                                    deviceSize *= 1073741824; //equal to power(2,30)
                                    break;
                            }
                        }
                        // Device containers carry a name, a size and the Device type, with stripe
                        // set 0.
                        var tsContainer = new CNS2Tablespace_UDB.TSContainer(deviceName, deviceSize, CNS2Tablespace_UDB.TSContainer.TypeInd.Device);
                        tsContainer.StripeSet = 0; //default value
                        node.ContainerAdd(tsContainer, stripeOrder);
                    }

                    var containerPath = container.SelectItems("LITERAL");
                    foreach (Quest.QP5.PiItem pathContainer in containerPath)
                    {
                        // Path containers, given as plain literals, carry only a name.
                        string containerPathName = pathContainer.SelectSingleItem("@dbvalue").Value.ToString();

                        var tsContainer = new CNS2Tablespace_UDB.TSContainer();
                        tsContainer.Name = containerPathName;
                        tsContainer.StripeSet = 0;
                        node.ContainerAdd(tsContainer, stripeOrder);
                    }
                    stripeOrder++;
                }
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/USING_STOGROUP").ElementExists())
            {
                node.StorageGroup = ParseInfo.SelectSingleItem("//TABLESPACE/USING_STOGROUP/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/OVERHEAD").ElementExists())
            {
                // OVERHEAD reads its literal as a double, or 0 if it cannot be read. For OVERHEAD
                // INHERIT the next check replaces that with -1, so the two checks must stay in
                // this order.
                node.Overhead = ParseInfo.SelectSingleItem("//TABLESPACE/OVERHEAD/LITERAL/@dbvalue").Value.ToDouble(0);
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/OVERHEAD/INHERIT").ElementExists())
            {
                node.Overhead = -1;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/TRANSFERRATE").ElementExists())
            {
                // TRANSFERRATE follows the same pattern, with -1 for INHERIT.
                node.Transferrate = ParseInfo.SelectSingleItem("//TABLESPACE/TRANSFERRATE/LITERAL/@dbvalue").Value.ToDouble(0);
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/TRANSFERRATE/INHERIT").ElementExists())
            {
                node.Transferrate = -1;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/EXTENTSIZE").ElementExists())
            {
                // Only K and M prefixes scale the extent size, so 16 K gives 16384. Any other
                // prefix leaves the number unchanged.
                long nextExtentSize = ParseInfo.SelectSingleItem("//TABLESPACE/EXTENTSIZE/SIZE/@value").Value.ToLong(0);
                string extentSizeType = null;
                if (ParseInfo.SelectSingleItem("//TABLESPACE/EXTENTSIZE/SIZE/PREFIX").ElementExists())
                {
                    //B-Pow(2,0), K-Pow(2,10), M-Pow(2,20) required for DB2
                    extentSizeType = ParseInfo.SelectSingleItem("//TABLESPACE/EXTENTSIZE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                    switch (extentSizeType.ToUpper())
                    {
                        case "K":
                            nextExtentSize = (nextExtentSize * 1024);
                            break;
                        case "M":
                            nextExtentSize = (nextExtentSize * 1048576);
                            break;
                    }
                }
                node.ExtentSize = new SizeExt(nextExtentSize);
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/PAGESIZE").ElementExists())
            {
                // Page size is an int, and only a K prefix scales it, so 32 K gives 32768.
                int pageSize = ParseInfo.SelectSingleItem("//TABLESPACE/PAGESIZE/SIZE/@value").Value.ToInt(0);
                string pageSizeType = null;
                if (ParseInfo.SelectSingleItem("//TABLESPACE/PAGESIZE/SIZE/PREFIX").ElementExists())
                {
                    pageSizeType = ParseInfo.SelectSingleItem("//TABLESPACE/PAGESIZE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                    if (pageSizeType.ToUpper() == "K")
                    {
                        pageSize *= 1024;
                    }
                }
                node.PageSize = pageSize;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/PREFETCHSIZE").ElementExists())
            {
                // Prefetch size scales the same way as extent size, by K or M only.
                long nextPreFetchSize = ParseInfo.SelectSingleItem("//TABLESPACE/PREFETCHSIZE/SIZE/@value").Value.ToLong(0);
                string preFetchType = null;
                if (ParseInfo.SelectSingleItem("//TABLESPACE/PREFETCHSIZE/SIZE/PREFIX").ElementExists())
                {
                    preFetchType = ParseInfo.SelectSingleItem("//TABLESPACE/PREFETCHSIZE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                    switch (preFetchType.ToUpper())
                    {
                        case "K":
                            nextPreFetchSize = (nextPreFetchSize * 1024);
                            break;
                        case "M":
                            nextPreFetchSize = (nextPreFetchSize * 1048576);
                            break;
                    }
                }
                node.PrefetchSize = new SizeExt(nextPreFetchSize);
            }

            // Each argument is an XPath comparison that holds when any TABLESPACE token has that
            // value, and the two tokens need not be adjacent. When both appear, prefetch size
            // becomes -1 and replaces any number read above.
            if ((ParseInfo.SelectSingleItem("//TABLESPACE/TOKEN/@value='PREFETCHSIZE'").Value.ToBool(false))
                && (ParseInfo.SelectSingleItem("//TABLESPACE/TOKEN/@value='AUTOMATIC'").Value.ToBool(false)))
            {
                node.PrefetchSize = new SizeExt(-1);
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/BUFFERPOOL").ElementExists())
            {
                node.BufferPool = ParseInfo.SelectSingleItem("//TABLESPACE/BUFFERPOOL/QNAME/IDENTIFIER/@dbvalue").Value.ToString();
            }
            // Autoresize changes only when an AUTORESIZE token appears. NO is checked after YES,
            // so if both follow it, false wins; with neither, the value stays.
            if (ParseInfo.SelectSingleItem("//TABLESPACE/TOKEN/@value='AUTORESIZE'").Value.ToBool(false))
            {
                if (ParseInfo.SelectSingleItem("//TABLESPACE[TOKEN[@value='AUTORESIZE' and following-sibling::TOKEN[@value='YES']]]").ElementExists())
                {
                    node.SizeAttributes.Autoresizeable = true;
                }
                if (ParseInfo.SelectSingleItem("//TABLESPACE[TOKEN[@value='AUTORESIZE' and following-sibling::TOKEN[@value='NO']]]").ElementExists())
                {
                    node.SizeAttributes.Autoresizeable = false;
                }
            }
            if (ParseInfo.SelectSingleItem("//TABLESPACE/INITIAL").ElementExists())
            {
                // INITIAL accepts K, M and G prefixes, so 2 G gives 2147483648.
                long initialSize = ParseInfo.SelectSingleItem("//TABLESPACE/INITIAL/SIZE/@value").Value.ToLong(0);
                string initialSizeType = null;
                if (ParseInfo.SelectSingleItem("//TABLESPACE/INITIAL/SIZE/PREFIX").ElementExists())
                {
                    initialSizeType = ParseInfo.SelectSingleItem("//TABLESPACE/INITIAL/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                    switch (initialSizeType.ToUpper())
                    {
                        case "K":
                            initialSize = (initialSize * 1024);
                            break;
                        case "M":
                            initialSize = (initialSize * 1048576);
                            break;
                        case "G":
                            initialSize = (initialSize * 1073741824);
                            break;
                    }
                }
                node.SizeAttributes.InitialSize = initialSize;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/MAXSIZE").ElementExists())
            {
                // MAXSIZE scales exactly like INITIAL.
                long maximumSize = ParseInfo.SelectSingleItem("//TABLESPACE/MAXSIZE/SIZE/@value").Value.ToLong(0);
                string maximumSizeType = null;
                if (ParseInfo.SelectSingleItem("//TABLESPACE/MAXSIZE/SIZE/PREFIX").ElementExists())
                {
                    maximumSizeType = ParseInfo.SelectSingleItem("//TABLESPACE/MAXSIZE/SIZE/PREFIX/TOKEN/@value").Value.ToString();
                    switch (maximumSizeType.ToUpper())
                    {
                        case "K":
                            maximumSize = (maximumSize * 1024);
                            break;
                        case "M":
                            maximumSize = (maximumSize * 1048576);
                            break;
                        case "G":
                            maximumSize = (maximumSize * 1073741824);
                            break;
                    }
                }
                node.SizeAttributes.MaxSize = maximumSize;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE/FILE_SYSTEM_CACHING").ElementExists())
            {
                // A FILE_SYSTEM_CACHING clause turns caching on unless it contains a NO token.
                if (ParseInfo.SelectSingleItem("//TABLESPACE/FILE_SYSTEM_CACHING/TOKEN/@value='NO'").Value.ToBool(false))
                {
                    node.FileSystemCaching = false;
                }
                else
                {
                    node.FileSystemCaching = true;
                }
            }

            // DATA TAG NONE stores 0 and DATA TAG INHERIT stores -1. The tokens need only follow
            // DATA, not sit directly next to it.
            if (ParseInfo.SelectSingleItem("//TABLESPACE[TOKEN[@value='DATA' and following-sibling::TOKEN[@value='TAG']and following-sibling::TOKEN[@value='NONE']]]").ElementExists())
            {
                node.DataTag = 0;
            }

            if (ParseInfo.SelectSingleItem("//TABLESPACE[TOKEN[@value='DATA' and following-sibling::TOKEN[@value='TAG']and following-sibling::TOKEN[@value='INHERIT']]]").ElementExists())
            {
                node.DataTag = -1;
            }
            if (ParseInfo.SelectSingleItem("//TABLESPACE/DROPPED_TABLE_RECOVERY").ElementExists())
            {
                // ON sets true and OFF sets false; a clause with neither leaves the flag
                // unchanged.
                if (ParseInfo.SelectSingleItem("//TABLESPACE/DROPPED_TABLE_RECOVERY/TOKEN/@value='ON'").Value.ToBool(false))
                {
                    node.DroppedTblRecoveryOn = true;
                }
                else if (ParseInfo.SelectSingleItem("//TABLESPACE/DROPPED_TABLE_RECOVERY/TOKEN/@value='OFF'").Value.ToBool(false))
                {
                    node.DroppedTblRecoveryOn = false;
                }
            }
        }
    }
}
