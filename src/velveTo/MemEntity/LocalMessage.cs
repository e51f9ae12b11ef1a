using obbeRa;

namespace velveTo.MemEntity
{
    /// <summary>
    /// A message waiting in the local queue; _alarmed is set once its sound has been played.
    /// </summary>
    public class LocalMessage
    {
        public Message _msg;
        public bool _alarmed;

        public LocalMessage(Message msg)
        {
            _msg = msg;
            _alarmed = false;
        }
    }
}
