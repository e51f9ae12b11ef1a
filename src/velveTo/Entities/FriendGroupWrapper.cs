using obbeRa;

namespace velveTo.Entities
{
    /// <summary>
    /// 好友分组在下拉框中的显示项：id 是分组的 id，显示分组名称
    /// </summary>
    public class FriendGroupWrapper
    {
        public int id;
        public string name;

        public FriendGroupWrapper(FriendGroup group)
        {
            id = group.id;
            name = group.name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
