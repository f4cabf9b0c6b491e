/*
 * Builds the app's navigation menu from a JSON menu tree and records item URLs as permissions. The
 * internal constructor deserializes the tree and calls ParseRS3Node recursively, which fills Root
 * and PermissionList in a single pass. AddVoice appends extra entries to the same two lists. The
 * whole object is saved as JSON under the dictionary key "menu.root" by CacheSave and read back by
 * CacheLoad, while CacheClear or CacheSave(null) deletes that entry.
 */
using MobileFramework.Database.Entity.v2;
using MobileFramework.Database.EntityService;
using MobileFramework.Engine.Authentication.DTO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace MobileFramework.Engine.Authentication
{
    public class MobileMenuRoot
    {
        /// <summary>
        /// Makes sure PermissionList is never null; the parsing constructor chains here before
        /// ParseRS3Node starts adding to it.
        /// </summary>
        public MobileMenuRoot()
        {
            PermissionList = new List<string>();
        }

        internal MobileMenuRoot(string rs3menu) : this()
        {
            var rs3Root = JsonConvert.DeserializeObject<List<LoginDTO.RS3MenuNode>>(rs3menu);
            // Only the first top-level node is used, and only its Childs become Root. Those
            // children get level 0 and ParentCode "ROOT", and the first node's own ItemUrl never
            // reaches PermissionList. An empty array gives an empty Root.
            if (rs3Root.Any())
                Root = ParseRS3Node(rs3Root.First().Childs);
            else
                Root = new List<MobileMenuNode>();

        }

        public List<MobileMenuNode> Root { get; set; }
        public List<string> PermissionList { get; private set; }

        /// <summary>
        /// Example: [{Childs:[A(visible, url "orders", Childs:[B(hidden, url "x")]), C(hidden, code
        /// "5", url "y")]}] gives Root = [A], where A is a level 0 "app-folder" with an empty
        /// Childs list. PermissionList becomes orders, x, y. A null list returns an empty list.
        /// </summary>
        private List<MobileMenuNode> ParseRS3Node(List<LoginDTO.RS3MenuNode> nodeList, int level = 0)
        {
            MobileFramework.Log.Logger.Instance.Debug(() => "Parsing menu level " + level);
            var listwrapper = new List<MobileMenuNode>();
            if (nodeList != null)
            {
                foreach (var node in nodeList)
                {
                    // Runs before the visibility test, so hidden items still count as permissions;
                    // duplicates are skipped with a case-sensitive comparison.
                    if (!PermissionList.Contains(node.ItemUrl))
                        PermissionList.Add(node.ItemUrl);

                    // Only nodes with Code "0" or Visible true become menu entries. A hidden
                    // node's children are never visited, so their URLs are not collected.
                    if (node.Code == "0" || node.Visible == true)
                    {
                        var menuWrap = new MobileMenuNode()
                        {
                            Code = node.Code,
                            ParentCode = level == 0 ? "ROOT" : node.Parentcode,
                            ResourceName = node.IconName,
                            Options = node.Tag,
                            Level = level,
                            AppModuleName = node.ItemUrl,
                            Label = node.Description
                        };
                        listwrapper.Add(menuWrap);
                        if (node.Childs != null && node.Childs.Count > 0)
                        {
                            // A node with children is shown as a folder: its AppModuleName is
                            // replaced, although its ItemUrl is already in PermissionList.
                            menuWrap.AppModuleName = "app-folder";
                            menuWrap.Childs = ParseRS3Node(node.Childs, level + 1);
                        }
                    }
                }
            }
            return listwrapper;
        }

        [Obsolete("Usare AddVoice(string name, Func<string> label)")]
        public void AddVoice(string name, string label)
        {
            if (Root == null)
                Root = new List<MobileMenuNode>();
            Root.Add(new MobileMenuNode()
            {
                AppModuleName = name,
                Label = label
            });
            if (!PermissionList.Contains(name))
                PermissionList.Add(name);
        }

        /// <summary>
        /// The label delegate runs once here, so Label is fixed when the entry is added. Root is
        /// created on first use. The new node keeps a null Code and ParentCode, Level 0 and null
        /// Childs.
        /// </summary>
        public void AddVoice(string name, Func<string> label)
        {
            if (Root == null)
                Root = new List<MobileMenuNode>();
            Root.Add(new MobileMenuNode()
            {
                AppModuleName = name,
                Label = label()
            });
            if (!PermissionList.Contains(name))
                PermissionList.Add(name);
        }

        public bool IsEmpty
        {
            get => Root == null || !Root.Any();
        }

        [Obsolete("Use AuthService.IsPermitted(string)")]
        public bool IsPermitted(string permission)
        {
            // Uses an invariant, case-insensitive lookup, unlike the case-sensitive Contains used
            // when adding, so "Orders" matches a stored "orders".
            return PermissionList.Contains(permission, StringComparer.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns null when no "menu.root" entry exists; otherwise it returns the menu
        /// deserialized from the stored JSON.
        /// </summary>
        public static MobileMenuRoot CacheLoad()
        {
            var menuWrap = AppEngine.Instance.DatabaseContextCollection.AppController.DictionaryContext((dbc) =>
            {
                var entity = dbc.FindByKey("menu.root");
                if (entity != null)
                {
                    var result = JsonConvert.DeserializeObject<MobileMenuRoot>(entity.Value);
                    return result;
                }
                else
                    return null;
            });

            return menuWrap;
        }
        public void CacheSave()
        {
            CacheSave(this);
        }
        /// <summary>
        /// A null menu deletes the stored entry instead of saving. Otherwise the whole object is
        /// serialized, and DeleteAndInsert replaces any earlier entry under the same key.
        /// </summary>
        public static void CacheSave(MobileMenuRoot menu)
        {
            AppEngine.Instance.DatabaseContextCollection.AppController.DictionaryContext((dbc) =>
             {
                 if (menu is null)
                 {
                     dbc.DeleteByKey("menu.root");
                     return;
                 }
                 var contentToSave = JsonConvert.SerializeObject(menu);
                 var entity = new DictionaryEntity("menu.root", contentToSave, "menu");
                 dbc.DeleteAndInsert(entity);
             });
        }

        public static void CacheClear()
        {
            AppEngine.Instance.DatabaseContextCollection.AppController.DictionaryContext((dbc) =>
            {
                dbc.DeleteByKey("menu.root");
            });
        }
    }

    /// <summary>
    /// A single menu entry. Level counts depth from 0, and the parser sets ParentCode to "ROOT" for
    /// top entries. Childs stays null for leaves.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class MobileMenuNode
    {
        public string Code { get; set; }
        public string ParentCode { get; set; }
        public string AppModuleName { get; set; }
        public string ResourceName { get; set; }
        public string Label { get; set; }
        public List<MobileMenuNode> Childs { get; set; }
        public string Options { get; set; }
        public int Level { get; set; }
    }
}
