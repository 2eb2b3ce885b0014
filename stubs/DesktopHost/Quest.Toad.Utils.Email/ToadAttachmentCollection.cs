// Stand-in for the desktop host's mail attachments: the paths of the files to attach.
using System.Collections.Generic;

namespace Quest.Toad.Utils.Email
{
    public class ToadAttachmentCollection : List<string>
    {
    }
}
