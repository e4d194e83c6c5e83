/*
 * Keeps one PropertyChangedEventArgs instance per property name that the tree nodes report as
 * changed. Raising a change can then reuse a shared object instead of allocating a new one each
 * time. WPF bindings match the PropertyName string against the bound property, so each string must
 * equal, character for character, the name of the property it is raised for. Otherwise the view
 * silently stops updating.
 */
using System.ComponentModel;

namespace KsztaltowanieCeny.Logic.Models
{
    /// <summary>
    /// Cached event args for the properties the tree nodes raise.
    /// </summary>
    internal static class properties
    {
        /// <summary>
        /// Static readonly fields are created once, when the class is first used, and the same
        /// instance is then shared by every node.
        /// </summary>
        public static readonly PropertyChangedEventArgs ArticleID = new PropertyChangedEventArgs("ArticleID");
        public static readonly PropertyChangedEventArgs Children = new PropertyChangedEventArgs("Children");
        public static readonly PropertyChangedEventArgs CounterChildren = new PropertyChangedEventArgs("CounterChildren");
        public static readonly PropertyChangedEventArgs CzyNowa = new PropertyChangedEventArgs("CzyNowa");
        public static readonly PropertyChangedEventArgs DefaultValue = new PropertyChangedEventArgs("DefaultValue");
        public static readonly PropertyChangedEventArgs DiscountGroup = new PropertyChangedEventArgs("DiscountGroup");
        /// <summary>
        /// This entry is separate from DiscountGroup and keeps this spelling. A listener compares
        /// the exact string, so the property raised with it must carry the same spelling.
        /// </summary>
        public static readonly PropertyChangedEventArgs DiscoutGroup = new PropertyChangedEventArgs("DiscoutGroup");
        public static readonly PropertyChangedEventArgs GroupID = new PropertyChangedEventArgs("GroupID");
        public static readonly PropertyChangedEventArgs GroupName = new PropertyChangedEventArgs("GroupName");
        public static readonly PropertyChangedEventArgs ID = new PropertyChangedEventArgs("ID");
        public static readonly PropertyChangedEventArgs IsCheckedInMenu = new PropertyChangedEventArgs("IsCheckedInMenu");
        public static readonly PropertyChangedEventArgs IsExpanded = new PropertyChangedEventArgs("IsExpanded");
        public static readonly PropertyChangedEventArgs IsSelected = new PropertyChangedEventArgs("IsSelected");
        public static readonly PropertyChangedEventArgs LastModified = new PropertyChangedEventArgs("LastModified");
        public static readonly PropertyChangedEventArgs MaxMarza = new PropertyChangedEventArgs("MaxMarza");
        public static readonly PropertyChangedEventArgs MinMarza = new PropertyChangedEventArgs("MinMarza");
        public static readonly PropertyChangedEventArgs Name = new PropertyChangedEventArgs("Name");
        public static readonly PropertyChangedEventArgs Parent = new PropertyChangedEventArgs("Parent");
        public static readonly PropertyChangedEventArgs PriceFrom = new PropertyChangedEventArgs("PriceFrom");
        public static readonly PropertyChangedEventArgs PriceIntervals = new PropertyChangedEventArgs("PriceIntervals");
        public static readonly PropertyChangedEventArgs PriceTO = new PropertyChangedEventArgs("PriceTO");
        public static readonly PropertyChangedEventArgs Rotation = new PropertyChangedEventArgs("Rotation");
        public static readonly PropertyChangedEventArgs Rotations = new PropertyChangedEventArgs("Rotations");
        public static readonly PropertyChangedEventArgs SubGroup = new PropertyChangedEventArgs("SubGroup");
        /// <summary>
        /// Adding a notifying property to a node means adding a matching entry here with the
        /// identical name.
        /// </summary>
        public static readonly PropertyChangedEventArgs SubGroupParent = new PropertyChangedEventArgs("SubGroupParent");
    }
}
