/*
 * Handler-shaped delegate taking a sender and plain EventArgs, with no extra data.
 */
using System;

namespace Quest.Toad.DB2.Trl
{
    public delegate void QueryDoneProcessing(object sender, EventArgs e);
}
