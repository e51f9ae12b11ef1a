using obbeRa;

namespace velveTo.Entities
{
    /// <summary>
    /// RSS频道组在列表中的显示项：保留原来的 RssGroup 对象，显示组名称
    /// </summary>
    public class RssGroupWrapper
    {
        public RssGroup _group;

        public RssGroupWrapper(RssGroup group)
        {
            _group = group;
        }

        public override string ToString()
        {
            return _group.name;
        }
    }
}
