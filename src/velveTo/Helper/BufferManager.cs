/*
 * Caches User objects by user id in a dictionary and keeps a list of friend entries; the class
 * makes no server calls itself.
 */
using System.Collections.Generic;
using obbeRa;

namespace velveTo.Helper
{
    class BufferManager
    {
     //这是用户信息的缓存对象，内部会维护一个哈希表，用户id是键，User对象是值。
      public  Dictionary<int,User> _user_buffer = new Dictionary<int,User>();
      //所有的好友信息
      public List<FriendInfo> friendInfos = new List<FriendInfo>();
        public BufferManager()
        {
        }
        //从缓存中读取用户
        public User getUserByID(int user_id)
        {
            // Returns null on a miss rather than throwing.
            if (_user_buffer.ContainsKey(user_id))
            {
                return _user_buffer[user_id];
            }
            return null;
        }

        public void bufferUser(User user)
        {
            // Adds a new id or replaces the stored object, so the latest call for an id wins.
            if (!_user_buffer.ContainsKey(user.id))
            {
                _user_buffer.Add(user.id, user);
            }
            else
            {
                _user_buffer[user.id] = user;
            }
        }
        //清理记录用户的缓存
        public void clearUserBuffer()
        {
            _user_buffer.Clear();
        }
    }
}
