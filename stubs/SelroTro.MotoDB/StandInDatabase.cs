// Stand-in for the maker's database: every table lives in one JSON file (see README.md).
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelroTro.MotoDB
{
    /// <summary>
    /// Tables kept as JSON arrays in one file; its path comes from the KSZTALTOWANIECENY_DB
    /// environment variable, else KsztaltowanieCeny.json beside the program.
    /// </summary>
    public static class StandInDatabase
    {
        public const string PathVariable = "KSZTALTOWANIECENY_DB";
        static readonly object _lock = new object();

        public static string FilePath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable(PathVariable);
                return string.IsNullOrEmpty(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KsztaltowanieCeny.json") : path;
            }
        }

        public static List<T> Read<T>(string table)
        {
            lock (_lock)
            {
                return (Load(FilePath)[table] as JArray ?? new JArray()).ToObject<List<T>>();
            }
        }

        public static void Write<T>(string table, IEnumerable<T> rows)
        {
            Change(table, t => { t.RemoveAll(); foreach (var row in rows) t.Add(JToken.FromObject(row)); });
        }

        /// <summary>
        /// Appends the rows, each under the next free value of its id column, counted over the
        /// tables that share their ids with this one too.
        /// </summary>
        public static void Add(string table, string idName, IEnumerable<object> rows, params string[] idsSharedWith)
        {
            Change(table, t =>
            {
                foreach (var row in rows)
                {
                    var item = JObject.FromObject(row);
                    item[idName] = t.Concat(idsSharedWith.SelectMany(s => t.Root[s] ?? new JArray())).Select(s => (int)s[idName]).DefaultIfEmpty(0).Max() + 1;
                    t.Add(item);
                }
            });
        }

        public static void Edit(string table, string idName, object row)
        {
            var item = JObject.FromObject(row);
            Change(table, t =>
            {
                var old = t.FirstOrDefault(s => (int)s[idName] == (int)item[idName]);
                if (old != null)
                    old.Replace(item);
            });
        }

        /// <summary>
        /// Removes the rows whose column holds one of the values.
        /// </summary>
        public static void Remove(string table, string columnName, IEnumerable<int> values)
        {
            Change(table, t =>
            {
                foreach (var row in t.Where(s => values.Contains((int)s[columnName])).ToList())
                    row.Remove();
            });
        }

        static void Change(string table, Action<JArray> change)
        {
            lock (_lock)
            {
                // One path for the read and the write, so a late write never lands in another file.
                var path = FilePath;
                var root = Load(path);
                var rows = root[table] as JArray;
                if (rows == null)
                    root[table] = rows = new JArray();
                change(rows);
                File.WriteAllText(path, root.ToString(Formatting.Indented));
            }
        }

        static JObject Load(string path)
        {
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }
    }

    /// <summary>
    /// An article of the stand-in database with its prices.
    /// </summary>
    public class ArticleRow : SelroTro.Ogolne.Dto.KsztaltowanieCeny.PriceDTO
    {
        public string Name { get; set; }
        public string Rotation { get; set; }
    }

    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Saves errors into the error log table.
    /// </summary>
    public class SVLog
    {
        public void ZapiszBlad(string functionName, string description, Exception ex)
        {
            StandInDatabase.Add("log_bledow", "ID", new object[] { new { ID = 0, Funkcja = functionName, Opis = description, Blad = ex?.ToString(), Data = DateTime.Now } });
        }
    }
}
