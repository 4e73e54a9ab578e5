// Stand-in for the game's server (not the real one): accounts kept in a plain CSV file.
// Format: a header line, then one line per account: name,password,balance,games (games: room names split by ';').
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GameServer
{
    sealed class Account
    {
        public string Name, Password;
        public int Balance;
        public List<string> Games = new List<string>();
    }

    sealed class AccountStore
    {
        const string Header = "name,password,balance,games";
        readonly List<Account> list = new List<Account>();
        string path;

        // A relative path is looked up in the current directory, then next to the program (the default file).
        public static AccountStore Load(string file)
        {
            var store = new AccountStore { path = file };
            if (!Path.IsPathRooted(file) && !File.Exists(file) && File.Exists(Path.Combine(AppContext.BaseDirectory, file)))
                store.path = Path.Combine(AppContext.BaseDirectory, file);
            if (!File.Exists(store.path)) return store;
            foreach (string line in File.ReadAllLines(store.path).Skip(1))
            {
                string[] f = line.Split(',');
                if (f.Length < 3 || f[0].Trim().Length == 0) continue;
                store.list.Add(new Account
                {
                    Name = f[0].Trim(),
                    Password = f[1],
                    Balance = int.Parse(f[2].Trim(), CultureInfo.InvariantCulture),
                    Games = f.Length > 3 ? f[3].Split(';').Select(g => g.Trim()).Where(g => g.Length > 0).ToList() : new List<string>()
                });
            }
            return store;
        }

        public static bool ValidField(string v) { return !string.IsNullOrWhiteSpace(v) && v.IndexOfAny(new[] { ',', ';', '\n', '\r' }) < 0; }

        public Account Find(string name) { return list.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)); }

        public Account Add(string name, string password, int balance, List<string> games)
        {
            var a = new Account { Name = name, Password = password, Balance = balance, Games = games };
            list.Add(a);
            Save();
            return a;
        }

        // Rewrites the whole file (sign-up, password change, every balance change).
        public void Save()
        {
            var lines = new List<string> { Header };
            lines.AddRange(list.Select(a => a.Name + "," + a.Password + "," + a.Balance.ToString(CultureInfo.InvariantCulture) + "," + string.Join(";", a.Games)));
            File.WriteAllLines(path, lines);
        }
    }
}
