using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.UI.Helpers;

namespace KsztaltowanieCeny.UI.Models
{
    /// <summary>
    /// Setup for the group management window: button captions, the BranchType that decides whether
    /// discount groups or subgroups are managed, and the services used. Both DgService and
    /// SgService are carried so that either kind can be listed. Nothing here checks that any of
    /// them is set.
    /// </summary>
    public class GroupManagementDictionary
    {
        /// <summary>
        /// Tytuł okna
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Nazwa naszego przycisku głównego
        /// </summary>
        public string GroupNameButton { get; set; }
        /// <summary>
        /// Nazwa przycisku edycji
        /// </summary>
        public string EditGroupNameButton { get; set; }
        /// <summary>
        /// Nazwa przycisku do usunięcia
        /// </summary>
        public string RemoveGroupNameButton { get; set; }
        /// <summary>
        /// Odpowiada za okreslenie czy edyujemy dyskonty czy podgrupy
        /// </summary>
        public BranchType BranchType { get; set; }
        /// <summary>
        /// Interfejs do zarządzania Oknami
        /// </summary>
        public IWindowManager WindowManager { get; set; }
        /// <summary>
        /// Interfejs z serwisem do usuwania
        /// </summary>
        public IRemoveBranch RemoveService { get; set; }
        /// <summary>
        /// Serwis do zarzadzania  dyskontowymi
        /// By wyświetlić je w galezi
        /// </summary>
        public IBranch<DiscountGroup> DgService { get; set; }
        /// <summary>
        /// Serwis do zarzadzania podgrupami
        /// By wyświetlić je w galezi
        /// </summary>
        public IBranch<SubGroup> SgService { get; set; }
        /// <summary>
        /// Służy do zarządzania rotacją i dyskontami na podgrupie i grupie
        /// </summary>
        public IDictionaryDiscoutGroupManager DictionaryDiscoutGroupService { get; set; }
    }
}
