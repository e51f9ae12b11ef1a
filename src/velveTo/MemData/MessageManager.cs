using System.Collections.Generic;
using velveTo.MemEntity;

namespace velveTo.MemData
{
    /// <summary>
    /// The messages fetched from the server and not yet handled, plus the ids already handled
    /// (so that a message the server sends again is not queued twice). Lock each list while
    /// using it.
    /// </summary>
    public class MessageManager
    {
        public List<LocalMessage> _msgs = new List<LocalMessage>();
        public List<int> _dealed_msgIDs = new List<int>();
    }
}
