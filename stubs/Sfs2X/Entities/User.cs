// Stand-in for the Sfs2X client's User / SFSUser and Room / SFSRoom entities and its user manager.
using System.Collections.Generic;

namespace Sfs2X.Entities
{
    /// <summary>
    /// Users and rooms here hold only an id and a name, plus the is-it-me flag for users; the real
    /// entities carry far more state, such as variables.
    /// </summary>
    public interface User
    {
        int Id { get; }
        string Name { get; }
        bool IsItMe { get; }
    }

    public class SFSUser : User
    {
        public int Id { get; }
        public string Name { get; }
        public bool IsItMe { get; }
        public SFSUser(int id, string name, bool isItMe = false) { Id = id; Name = name; IsItMe = isItMe; }
        public override string ToString() { return "[User: " + Name + ", Id: " + Id + "]"; }
    }

    public interface Room
    {
        int Id { get; }
        string Name { get; }
    }

    public class SFSRoom : Room
    {
        public int Id { get; }
        public string Name { get; }
        public SFSRoom(int id, string name) { Id = id; Name = name; }
        public override string ToString() { return "[Room: " + Name + ", Id: " + Id + "]"; }
    }
}

namespace Sfs2X.Entities.Managers
{
    public class SFSUserManager
    {
        readonly Dictionary<int, User> users = new Dictionary<int, User>();
        public User GetUserById(int id) { return users.TryGetValue(id, out var u) ? u : null; }
        internal void Add(User u) { users[u.Id] = u; }
        internal void Clear() { users.Clear(); }
    }
}
