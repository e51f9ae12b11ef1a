using System;
using obbeRa;
using velveTo.Entity;
using velveTo.Extentions;
using Xunit;

namespace velveTo.Tests
{
    public class MemUtilTests
    {
        static MemPriFolder folder(MemPriFolder parent, string name)
        {
            MemPriFolder f = new MemPriFolder(parent);
            f.data = new PrivateFolder();
            f.data.name = name;
            for (int i = 0; i < f.status.Length; i++) f.status[i] = velveTo.Enum.Syn_status.Synchronized;
            if (parent != null) parent.subFolders.Add(f);
            return f;
        }

        [Fact]
        public void MoveFolderRefusesItsOwnDescendantAndMovesOtherwise()
        {
            MemPriFolder root = new MemPriFolder(null);
            MemPriFolder a = folder(root, "a");
            MemPriFolder b = folder(a, "b");
            MemPriFolder c = folder(root, "c");

            Assert.Throws<Exception>(() => MemUtil.moveFolder(a, b));
            Assert.Throws<Exception>(() => MemUtil.moveFolder(a, root));

            MemUtil.moveFolder(b, c);
            Assert.Same(c, b.parent);
            Assert.Empty(a.subFolders);
            Assert.Contains(b, c.subFolders);
        }
    }
}
