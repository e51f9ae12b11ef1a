// Stand-in for the DorbeVoServicesPortal web service, which is not to be had.
// Every public method is one SOAP operation of obbeRa.DorbeVoServicesPortal (same names, parameters
// and results); the data lives in this process only. Calls are serialised by SoapDispatcher.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using obbeRa;

namespace DorbeVoServer
{
    public class DorbeVoService
    {
        // The server version the client must name at login, and the oldest client accepted.
        const int ServerVersion = 91229;
        const int MinClientVersion = 200;
        // A user counts as online while its current key was used within this time (clients poll every 3 s).
        static readonly TimeSpan OnlineWindow = TimeSpan.FromSeconds(60);

        class Session
        {
            public int uid;
            public DateTime lastSeen;
        }

        int _nextId = 1;
        readonly Dictionary<int, User> _users = new Dictionary<int, User>();
        readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        readonly Dictionary<int, string> _currentKey = new Dictionary<int, string>();
        readonly Dictionary<int, PrivateFolder> _folders = new Dictionary<int, PrivateFolder>();
        readonly Dictionary<int, Bookmark> _bookmarks = new Dictionary<int, Bookmark>();
        readonly Dictionary<int, PrivateNoteTag> _tags = new Dictionary<int, PrivateNoteTag>();
        readonly Dictionary<int, PrivateNote> _notes = new Dictionary<int, PrivateNote>();
        readonly Dictionary<int, List<int>> _noteTags = new Dictionary<int, List<int>>();
        readonly Dictionary<int, RssGroup> _rssGroups = new Dictionary<int, RssGroup>();
        readonly Dictionary<int, Rss> _rss = new Dictionary<int, Rss>();
        readonly Dictionary<int, FriendGroup> _friendGroups = new Dictionary<int, FriendGroup>();
        readonly Dictionary<int, FriendInfo> _friends = new Dictionary<int, FriendInfo>();
        readonly Dictionary<int, Message> _messages = new Dictionary<int, Message>();
        readonly Dictionary<int, Topic> _topics = new Dictionary<int, Topic>();
        // Owner user id of entities whose type has no uid (notes, friend groups and infos, topics).
        readonly Dictionary<int, int> _owner = new Dictionary<int, int>();

        static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static T Clone<T>(T o) where T : class { return o == null ? null : (T)CloneMethod.Invoke(o, null); }

        int NewId() { return _nextId++; }

        /// <summary>Public groups (uid 0) from the data file shipped next to the server.</summary>
        internal void loadPublicRss(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement g in doc.DocumentElement.SelectNodes("group"))
            {
                RssGroup group = new RssGroup { id = NewId(), uid = 0, name = g.GetAttribute("name") };
                _rssGroups.Add(group.id, group);
                foreach (XmlElement r in g.SelectNodes("rss"))
                {
                    Rss rss = new Rss { id = NewId(), gid = group.id, name = r.GetAttribute("name"), url = r.GetAttribute("url") };
                    _rss.Add(rss.id, rss);
                }
            }
        }

        #region helpers
        int Uid(string key)
        {
            Session s;
            if (key == null || !_sessions.TryGetValue(key, out s))
            {
                throw new ServiceFault(3, "未登录或登录已失效");
            }
            if (_currentKey[s.uid] != key)
            {
                throw new ServiceFault(6, "该账号已在其他地方登录");
            }
            s.lastSeen = DateTime.Now;
            return s.uid;
        }

        /// <summary>Owned entity by id, or a fault.</summary>
        T Own<T>(Dictionary<int, T> d, int id, int uid, Func<T, int> owner, string what)
        {
            T v;
            if (!d.TryGetValue(id, out v) || owner(v) != uid)
            {
                throw new ServiceFault(9, what + "不存在: " + id);
            }
            return v;
        }

        /// <summary>Removes an owned entity; an id already gone is no error.</summary>
        bool Remove<T>(Dictionary<int, T> d, int id, int uid, Func<T, int> owner, string what)
        {
            if (!d.ContainsKey(id))
            {
                return false;
            }
            Own(d, id, uid, owner, what);
            d.Remove(id);
            _owner.Remove(id);
            return true;
        }

        int OwnerOf(int id) { int uid; return _owner.TryGetValue(id, out uid) ? uid : -1; }

        User FindUser(string name)
        {
            return _users.Values.FirstOrDefault(u => string.Equals(u.name, name, StringComparison.OrdinalIgnoreCase));
        }

        static User PublicUser(User u)
        {
            User c = Clone(u);
            if (c != null) c.passwd = null;
            return c;
        }

        static DateTime TimeOrNow(DateTime t) { return t == default(DateTime) ? DateTime.Now : t; }

        static bool SameParent(int? a, int? b) { return (a ?? 0) == (b ?? 0); }

        void CheckFolder(int? fid, int uid)
        {
            if (fid != null && fid != 0)
            {
                Own(_folders, fid.Value, uid, f => f.uid, "文件夹");
            }
        }

        PrivateNote NoteOut(PrivateNote n)
        {
            PrivateNote c = Clone(n);
            c.tags = _noteTags[n.id].Where(t => _tags.ContainsKey(t)).Select(t => Clone(_tags[t])).ToArray();
            return c;
        }

        List<int> TagIds(PrivateNoteTag[] tags, int uid)
        {
            if (tags == null) return new List<int>();
            return tags.Where(t => t != null && _tags.ContainsKey(t.id) && _tags[t.id].uid == uid).Select(t => t.id).Distinct().ToList();
        }

        IEnumerable<PrivateNote> NotesOf(int uid)
        {
            return _notes.Values.Where(n => OwnerOf(n.id) == uid).OrderBy(n => n.create_time);
        }

        RssGroup GroupOut(RssGroup g)
        {
            RssGroup c = Clone(g);
            c.channels = _rss.Values.Where(r => r.gid == g.id).OrderBy(r => r.id).Select(Clone).ToArray();
            return c;
        }

        FriendInfo FriendOut(FriendInfo f)
        {
            FriendInfo c = Clone(f);
            User u;
            c.friend = _users.TryGetValue(f.friend_id, out u) ? PublicUser(u) : null;
            return c;
        }
        #endregion

        #region users and sessions
        public User login(string name, string passwd, int clientVersion, int serverVersion, string key)
        {
            if (serverVersion != ServerVersion || clientVersion < MinClientVersion)
            {
                throw new ServiceFault(2, "客户端版本与服务器不匹配，请升级客户端");
            }
            User u = FindUser(name);
            if (u == null || u.passwd != passwd)
            {
                throw new ServiceFault(1, "用户名或密码错误");
            }
            if (string.IsNullOrEmpty(key))
            {
                throw new ServiceFault(3, "缺少会话标识");
            }
            // A new key for the same user makes its older keys "OnLineButOtherSite".
            _sessions[key] = new Session { uid = u.id, lastSeen = DateTime.Now };
            _currentKey[u.id] = key;
            return Clone(u);
        }

        public void register(User user)
        {
            string name = user == null || user.name == null ? "" : user.name.Trim();
            if (name == "" || string.IsNullOrEmpty(user.passwd))
            {
                throw new ServiceFault(4, "账号和密码不能为空");
            }
            if (FindUser(name) != null)
            {
                throw new ServiceFault(5, "账号已被占用");
            }
            User u = Clone(user);
            u.id = NewId();
            u.name = name;
            u.nick = u.nick ?? name;
            u.realName = u.realName ?? "";
            u.email = u.email ?? "";
            u.phone = u.phone ?? "";
            u.remark = u.remark ?? "";
            u.status = u.status ?? "";
            _users.Add(u.id, u);
        }

        public User getUserByName(string name)
        {
            return PublicUser(FindUser(name == null ? "" : name.Trim()));
        }

        public User getUserByID(int id, string key)
        {
            Uid(key);
            User u;
            return _users.TryGetValue(id, out u) ? PublicUser(u) : null;
        }

        public void updateUser(User user, string key)
        {
            User u = _users[Uid(key)];
            u.nick = user.nick ?? "";
            u.realName = user.realName ?? "";
            u.email = user.email ?? "";
            u.phone = user.phone ?? "";
            u.remark = user.remark ?? "";
            u.status = user.status ?? "";
        }

        public void altCurrentUserPasswd(string oldPasswd, string newPasswd, string key)
        {
            User u = _users[Uid(key)];
            if (u.passwd != oldPasswd)
            {
                throw new ServiceFault(7, "原密码错误");
            }
            if (string.IsNullOrEmpty(newPasswd))
            {
                throw new ServiceFault(4, "新密码不能为空");
            }
            u.passwd = newPasswd;
        }

        public OnlineCheck_Result currentUserStatus(string key)
        {
            Session s;
            if (key == null || !_sessions.TryGetValue(key, out s))
            {
                return OnlineCheck_Result.OffLine;
            }
            if (_currentKey[s.uid] != key)
            {
                return OnlineCheck_Result.OnLineButOtherSite;
            }
            s.lastSeen = DateTime.Now;
            return OnlineCheck_Result.OnLine;
        }

        public Display_Status[] getUserDisplayStatusBatch(int[] ids, string key)
        {
            Uid(key);
            DateTime now = DateTime.Now;
            return (ids ?? new int[0]).Select(id =>
            {
                string k;
                return _currentKey.TryGetValue(id, out k) && now - _sessions[k].lastSeen < OnlineWindow
                    ? Display_Status.online : Display_Status.offline;
            }).ToArray();
        }
        #endregion

        #region folders and bookmarks
        /// <summary>A root folder (id 0) holding the user's top-level folders and bookmarks, recursively.</summary>
        public PrivateFolder getAllBookmarksOfCurrentUser(string key)
        {
            int uid = Uid(key);
            PrivateFolder root = new PrivateFolder { id = 0, uid = uid, name = "root" };
            fillFolder(root, null, uid);
            return root;
        }

        void fillFolder(PrivateFolder target, int? pid, int uid)
        {
            target.subFolders = _folders.Values.Where(f => f.uid == uid && SameParent(f.pid, pid)).OrderBy(f => f.id)
                .Select(f => { PrivateFolder c = Clone(f); fillFolder(c, f.id, uid); return c; }).ToArray();
            target.bookmarks = _bookmarks.Values.Where(b => b.uid == uid && SameParent(b.privatefid, pid)).OrderBy(b => b.id)
                .Select(Clone).ToArray();
        }

        public int addPrivateFolder(PrivateFolder folder, string key)
        {
            int uid = Uid(key);
            CheckFolder(folder.pid, uid);
            PrivateFolder f = new PrivateFolder { id = NewId(), uid = uid, name = folder.name, pid = folder.pid, remark = folder.remark };
            _folders.Add(f.id, f);
            return f.id;
        }

        public void updatePrivateFolder(PrivateFolder folder, string key)
        {
            int uid = Uid(key);
            PrivateFolder f = Own(_folders, folder.id, uid, x => x.uid, "文件夹");
            CheckFolder(folder.pid, uid);
            f.name = folder.name;
            f.pid = folder.pid;
            f.remark = folder.remark;
        }

        /// <summary>Deletes the folder with everything below it.</summary>
        public void delPrivateFolder(int id, string key)
        {
            int uid = Uid(key);
            if (!Remove(_folders, id, uid, x => x.uid, "文件夹"))
            {
                return;
            }
            foreach (int sub in _folders.Values.Where(f => f.pid == id).Select(f => f.id).ToList())
            {
                delPrivateFolder(sub, key);
            }
            foreach (int b in _bookmarks.Values.Where(b => b.privatefid == id).Select(b => b.id).ToList())
            {
                _bookmarks.Remove(b);
            }
        }

        public int addBookmark(Bookmark bookmark, string key)
        {
            int uid = Uid(key);
            CheckFolder(bookmark.privatefid, uid);
            Bookmark b = Clone(bookmark);
            b.id = NewId();
            b.uid = uid;
            _bookmarks.Add(b.id, b);
            return b.id;
        }

        public void updateBookmark(Bookmark bookmark, string key)
        {
            int uid = Uid(key);
            Bookmark b = Own(_bookmarks, bookmark.id, uid, x => x.uid, "书签");
            CheckFolder(bookmark.privatefid, uid);
            b.name = bookmark.name;
            b.url = bookmark.url;
            b.remark = bookmark.remark;
            b.share = bookmark.share;
            b.privatefid = bookmark.privatefid;
        }

        public void delBookmark(int id, string key)
        {
            Remove(_bookmarks, id, Uid(key), x => x.uid, "书签");
        }

        public Bookmark[] getSharedBookmarksOfUser(int uid, string key)
        {
            Uid(key);
            return _bookmarks.Values.Where(b => b.uid == uid && b.share == (int)ShareType.WithAnybody).OrderBy(b => b.id)
                .Select(Clone).ToArray();
        }
        #endregion

        #region notes and tags
        public PrivateNoteTag[] getPrivateNoteTagsOfCurrentUser(string key)
        {
            int uid = Uid(key);
            return _tags.Values.Where(t => t.uid == uid).OrderBy(t => t.id).Select(Clone).ToArray();
        }

        public PrivateNoteTag getPrivateNoteTagByID(int id, string key)
        {
            return Clone(Own(_tags, id, Uid(key), t => t.uid, "标签"));
        }

        public int addPrivateNoteTag(PrivateNoteTag tag, string key)
        {
            PrivateNoteTag t = new PrivateNoteTag { id = NewId(), uid = Uid(key), name = tag.name };
            _tags.Add(t.id, t);
            return t.id;
        }

        public void updatePrivateNoteTag(PrivateNoteTag tag, string key)
        {
            Own(_tags, tag.id, Uid(key), t => t.uid, "标签").name = tag.name;
        }

        /// <summary>The notes stay; they only lose the tag.</summary>
        public void deletePrivateNoteTag(int id, string key)
        {
            Remove(_tags, id, Uid(key), t => t.uid, "标签");
            foreach (List<int> l in _noteTags.Values)
            {
                l.Remove(id);
            }
        }

        public int addPrivateNote(PrivateNote note, string key)
        {
            int uid = Uid(key);
            PrivateNote n = new PrivateNote { id = NewId(), text = note.text ?? "", create_time = TimeOrNow(note.create_time) };
            _notes.Add(n.id, n);
            _owner[n.id] = uid;
            _noteTags[n.id] = TagIds(note.tags, uid);
            return n.id;
        }

        public void updatePrivateNote(PrivateNote note, string key)
        {
            int uid = Uid(key);
            PrivateNote n = Own(_notes, note.id, uid, x => OwnerOf(x.id), "记事");
            n.text = note.text ?? "";
            _noteTags[n.id] = TagIds(note.tags, uid);
        }

        public void deletePrivateNote(int id, string key)
        {
            if (Remove(_notes, id, Uid(key), x => OwnerOf(x.id), "记事"))
            {
                _noteTags.Remove(id);
            }
        }

        public PrivateNote getPrivateNoteByID(int id, string key)
        {
            return NoteOut(Own(_notes, id, Uid(key), x => OwnerOf(x.id), "记事"));
        }

        /// <summary>Notes created in [begin, end).</summary>
        public PrivateNote[] getPrivateNotesByTime(DateTime begin, DateTime end, string key)
        {
            return NotesOf(Uid(key)).Where(n => n.create_time >= begin && n.create_time < end).Select(NoteOut).ToArray();
        }

        /// <summary>Tag id -1 gives the notes without any tag.</summary>
        public PrivateNote[] getPrivateNotesOfTag(int tagId, string key)
        {
            int uid = Uid(key);
            if (tagId != -1)
            {
                Own(_tags, tagId, uid, t => t.uid, "标签");
            }
            return NotesOf(uid).Where(n => tagId == -1 ? _noteTags[n.id].Count(t => _tags.ContainsKey(t)) == 0 : _noteTags[n.id].Contains(tagId))
                .Select(NoteOut).ToArray();
        }

        /// <summary>12 counts, January first.</summary>
        public long[] getPrivateNotesCountOfMonth(int year, string key)
        {
            long[] counts = new long[12];
            foreach (PrivateNote n in NotesOf(Uid(key)).Where(n => n.create_time.Year == year))
            {
                counts[n.create_time.Month - 1]++;
            }
            return counts;
        }

        /// <summary>One count per day of the month, day 1 first.</summary>
        public long[] getPrivateNotesCountOfDay(int year, int month, string key)
        {
            long[] counts = new long[DateTime.DaysInMonth(year, month)];
            foreach (PrivateNote n in NotesOf(Uid(key)).Where(n => n.create_time.Year == year && n.create_time.Month == month))
            {
                counts[n.create_time.Day - 1]++;
            }
            return counts;
        }
        #endregion

        #region rss
        public RssGroup[] getRssGroupsOfCurrentUser(string key)
        {
            int uid = Uid(key);
            return _rssGroups.Values.Where(g => g.uid == uid).OrderBy(g => g.id).Select(GroupOut).ToArray();
        }

        /// <summary>Needs no login: offline use reads them too.</summary>
        public RssGroup[] getPublicRssGroups(string key)
        {
            return _rssGroups.Values.Where(g => g.uid == 0).OrderBy(g => g.id).Select(GroupOut).ToArray();
        }

        public int addRssGroup(RssGroup group, string key)
        {
            RssGroup g = new RssGroup { id = NewId(), uid = Uid(key), name = group.name };
            _rssGroups.Add(g.id, g);
            return g.id;
        }

        public void updateRssGroup(RssGroup group, string key)
        {
            Own(_rssGroups, group.id, Uid(key), g => g.uid, "频道组").name = group.name;
        }

        /// <summary>Deletes the group with its channels.</summary>
        public void delRssGroup(int id, string key)
        {
            if (Remove(_rssGroups, id, Uid(key), g => g.uid, "频道组"))
            {
                foreach (int r in _rss.Values.Where(r => r.gid == id).Select(r => r.id).ToList())
                {
                    _rss.Remove(r);
                }
            }
        }

        int RssOwner(Rss r)
        {
            RssGroup g;
            return _rssGroups.TryGetValue(r.gid, out g) ? g.uid : -1;
        }

        public int addRss(Rss rss, string key)
        {
            Own(_rssGroups, rss.gid, Uid(key), g => g.uid, "频道组");
            Rss r = new Rss { id = NewId(), gid = rss.gid, name = rss.name, url = rss.url };
            _rss.Add(r.id, r);
            return r.id;
        }

        public void updateRss(Rss rss, string key)
        {
            int uid = Uid(key);
            Rss r = Own(_rss, rss.id, uid, RssOwner, "频道");
            Own(_rssGroups, rss.gid, uid, g => g.uid, "频道组");
            r.gid = rss.gid;
            r.name = rss.name;
            r.url = rss.url;
        }

        public void delRss(int id, string key)
        {
            Remove(_rss, id, Uid(key), RssOwner, "频道");
        }
        #endregion

        #region friends
        public FriendGroup[] getFriendGroups(string key)
        {
            int uid = Uid(key);
            return _friendGroups.Values.Where(g => OwnerOf(g.id) == uid).OrderBy(g => g.id).Select(g =>
            {
                FriendGroup c = Clone(g);
                c.friends = _friends.Values.Where(f => f.group_id == g.id).OrderBy(f => f.id).Select(FriendOut).ToArray();
                return c;
            }).ToArray();
        }

        public int addFriendGroup(FriendGroup group, string key)
        {
            int uid = Uid(key);
            FriendGroup g = new FriendGroup { id = NewId(), name = group.name };
            _friendGroups.Add(g.id, g);
            _owner[g.id] = uid;
            return g.id;
        }

        public void updateFriendGroup(FriendGroup group, string key)
        {
            Own(_friendGroups, group.id, Uid(key), g => OwnerOf(g.id), "好友分组").name = group.name;
        }

        /// <summary>Deletes the group with the friend entries in it.</summary>
        public void deleteFriendGroup(int id, string key)
        {
            if (Remove(_friendGroups, id, Uid(key), g => OwnerOf(g.id), "好友分组"))
            {
                foreach (int f in _friends.Values.Where(f => f.group_id == id).Select(f => f.id).ToList())
                {
                    _friends.Remove(f);
                    _owner.Remove(f);
                }
            }
        }

        /// <summary>A user already in the list is moved to the given group and keeps its id.</summary>
        public int addFriend(FriendInfo friendInfo, string key)
        {
            int uid = Uid(key);
            if (!_users.ContainsKey(friendInfo.friend_id))
            {
                throw new ServiceFault(10, "用户不存在: " + friendInfo.friend_id);
            }
            Own(_friendGroups, friendInfo.group_id, uid, g => OwnerOf(g.id), "好友分组");
            FriendInfo f = _friends.Values.FirstOrDefault(x => OwnerOf(x.id) == uid && x.friend_id == friendInfo.friend_id);
            if (f == null)
            {
                f = new FriendInfo { id = NewId(), friend_id = friendInfo.friend_id };
                _friends.Add(f.id, f);
                _owner[f.id] = uid;
            }
            f.group_id = friendInfo.group_id;
            f.remark = friendInfo.remark;
            return f.id;
        }

        public void updateFriend(FriendInfo friendInfo, string key)
        {
            int uid = Uid(key);
            FriendInfo f = Own(_friends, friendInfo.id, uid, x => OwnerOf(x.id), "好友");
            Own(_friendGroups, friendInfo.group_id, uid, g => OwnerOf(g.id), "好友分组");
            f.group_id = friendInfo.group_id;
            f.remark = friendInfo.remark;
        }

        public void deleteFriend(int id, string key)
        {
            Remove(_friends, id, Uid(key), x => OwnerOf(x.id), "好友");
        }
        #endregion

        #region messages
        /// <summary>The messages waiting for the current user, with their senders; they stay until deleted.</summary>
        public Message[] getMessageOfCurrentUser(string key)
        {
            int uid = Uid(key);
            return _messages.Values.Where(m => m.target_id == uid).OrderBy(m => m.id).Select(m =>
            {
                Message c = Clone(m);
                User u;
                c.sender = _users.TryGetValue(m.sender_id, out u) ? PublicUser(u) : null;
                return c;
            }).ToArray();
        }

        public void addMessage(Message msg, string key)
        {
            int uid = Uid(key);
            if (!_users.ContainsKey(msg.target_id))
            {
                throw new ServiceFault(10, "用户不存在: " + msg.target_id);
            }
            Message m = new Message
            {
                id = NewId(), sender_id = uid, target_id = msg.target_id, type = msg.type,
                create_time = TimeOrNow(msg.create_time), content = msg.content
            };
            _messages.Add(m.id, m);
        }

        /// <summary>The target (or the sender) may delete a message.</summary>
        public void delMessage(int id, string key)
        {
            int uid = Uid(key);
            Message m;
            if (_messages.TryGetValue(id, out m))
            {
                if (m.target_id != uid && m.sender_id != uid)
                {
                    throw new ServiceFault(9, "消息不存在: " + id);
                }
                _messages.Remove(id);
            }
        }
        #endregion

        #region topics
        /// <summary>Topics of a user created from begin to the end day, both included (the client passes
        /// a month's first and last day).</summary>
        public Topic[] getTopicsByTime(int uid, DateTime begin, DateTime end, string key)
        {
            Uid(key);
            return _topics.Where(t => OwnerOf(t.Key) == uid && t.Value.create_time >= begin && t.Value.create_time < end.Date.AddDays(1))
                .OrderBy(t => t.Value.create_time).Select(t => Clone(t.Value)).ToArray();
        }

        public void addTopic(Topic topic, string key)
        {
            int id = NewId();
            _owner[id] = Uid(key);
            _topics.Add(id, new Topic { text = topic.text, create_time = TimeOrNow(topic.create_time) });
        }

        public void delTopic(int id, string key)
        {
            Remove(_topics, id, Uid(key), t => OwnerOf(id), "主题");
        }
        #endregion
    }
}
