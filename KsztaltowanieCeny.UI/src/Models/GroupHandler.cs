using KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.UI.Helpers;

namespace KsztaltowanieCeny.UI.Models
{
    /// <summary>
    /// Passed to the group and subgroup window. Group is typed as object and may hold either a
    /// DiscountGroup or a SubGroup, so the receiver has to check its type before use.
    /// </summary>
    public class GroupHandler 
    {
        /// <summary>
        /// Tryb w jakim otwieramy okno do Podgrupy
        /// </summary>
        public Mode Mode { get; set; }
        /// <summary>
        /// ZarzadcaOkna
        /// </summary>
        public IWindowManager WindowManager { get; set; }
        /// <summary>
        /// Typ galezi czy to podgrupa
        /// </summary>
        public BranchType BranchType { get; set; }
        /// <summary>
        /// Serwis by akuatlizować itp nazwy w edycji grupy i podgrupy
        /// </summary>
        public IDictionaryDiscoutGroupManager DictionaryDiscoutGroupService { get; set; }
        /// <summary>
        /// Tutaj przekazujemy wielką grupie 
        /// Albo podgrupę do edycji gdy tryb edytuj
        /// Może to  być obiekt DiscountGroup lub SubGroup
        /// </summary>
        public object Group { get; set; }
    }
}
