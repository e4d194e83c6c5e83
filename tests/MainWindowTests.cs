/*
 * UI tests that build the main view model on top of the database and then work it the way a user
 * would: select tree nodes, run commands and type search text. TestWindowManager is handed to the
 * view model, and each window a command opens is checked through windows.Opened.Last(), so every
 * check relies on the command that ran just before it. Branches are created before the view model
 * is built, so they appear in its tree. The last test compares the App.xaml file in the source
 * folder with the resources compiled into the UI assembly.
 */
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Xunit;

namespace KsztaltowanieCeny.Tests
{
    public class MainWindowTests : Database
    {
        [Fact]
        public void TreeShowsBranchesWithArticlesAndCommandsOpenTheirWindows()
        {
            new SubGroupLogicService().CreateNew(new SubGroup { Name = "Klocki", DefaultValue = 28, SubGroupParent = 1 });
            new RotationLogicService().CreateNew(new Rotation { Name = "Szybka", DefaultValue = 15, GroupID = 5 });
            var windows = new TestWindowManager();

            // The view model takes the window manager in its constructor, so the test sees every
            // window it opens.
            var vm = new FmKsztaltowanieCenyViewModel(windows);

            var group = (DiscountGroup)vm.Tree.Children.Single(s => s.Name == "Filtry");
            Assert.Equal("BOF100", group.Children.OfType<PriceIntervals>().Single().Children.Single().Name);
            Assert.Equal("BOF200", group.Children.OfType<General>().Single().Children.Single().Name);
            var subGroup = group.Children.OfType<SubGroup>().Single();
            // The subgroup is expanded before its rotations are read.
            subGroup.IsExpanded = true;
            Assert.Equal("Szybka", subGroup.Rotations.Single().Name);

            group.IsSelected = true;
            // GeneratePricesCommand works on the selected group and opens the price generator for
            // it.
            vm.GeneratePricesCommand.Execute(null);
            var generator = (PriceGeneratorVM)windows.Opened.Last();
            // Prices are sorted by Id first, so the check does not depend on the order in which
            // they were loaded.
            Assert.Equal(new[] { 40m, 30m }, generator.Prices.OrderBy(o => o.Id).Select(s => s.Precent));
            Assert.Equal(1, generator.UserID);
            Assert.Equal(new[] { 0, 1, 2, 3 }, generator.SalePrices.Select(s => s.Id));
            vm.CopyPriceIntervalsCommand.Execute(null);
            var copy = (CopyPriceVM)windows.Opened.Last();
            // The copy window gets the same group object that is selected in the main tree, not a
            // copy of it.
            Assert.Same(group, copy.ChosenBranch);
            // Its own tree of branches: no articles and nothing ticked.
            var copiedGroup = copy.GeneralTree.Children.Single(s => s.Name == "Filtry");
            Assert.False(copiedGroup.IsSelected);
            Assert.DoesNotContain(copiedGroup.Children, c => c is General);
            var filtry = vm.Tree.Children.Single(s => s.Name == "Filtry");
            filtry.Children.OfType<General>().Single().IsSelected = true;
            // With a General node selected, AssignRotationCommand opens no window, so the last
            // opened window is still the copy window.
            vm.AssignRotationCommand.Execute(null);
            Assert.Same(copy, windows.Opened.Last());
            filtry.IsSelected = true;
            vm.AssignRotationCommand.Execute(null);
            var assign = (AssaignToBranch)windows.Opened.Last();
            Assert.Equal(BranchType.Rotation, assign.BranchType);
            Assert.Equal(1, ((DiscountGroup)assign.BaseObject).ID);
            // With the group selected, the assign window opens for rotations of group 1 and
            // receives two raw objects.
            Assert.Equal(2, assign.RawObjects.Length);

            vm.OpenDiscountGroupsCommand.Execute(null);
            Assert.Equal(BranchType.DiscountGroup, ((GroupManagementDictionary)windows.Opened.Last()).BranchType);
            vm.OpenSubGroupsCommand.Execute(null);
            Assert.Equal(BranchType.SubGroup, ((GroupManagementDictionary)windows.Opened.Last()).BranchType);
            vm.OpenPriceIntervalsCommand.Execute(null);
            Assert.NotNull(((PriceIntervalsDictionary)windows.Opened.Last()).PiService);
            vm.OpenRotationsCommand.Execute(null);
            // For rotations, the last entry the manager holds is the manager itself, not a new
            // view model.
            Assert.Same(windows, windows.Opened.Last());
            vm.OpenHistoryCommand.Execute(null);
            Assert.Equal(1, ((HistoryInitialization)windows.Opened.Last()).UserID);

            vm.SearchFilter = "hamul";
            // The lower-case filter "hamul" matches "Hamulce", so the search ignores case and
            // leaves only that group at the top level.
            Assert.Equal("Hamulce", Assert.Single(vm.Tree.Children).Name);
        }

        [Fact]
        public void SearchShowsEachFoundRotationOnceUnderItsGroupOrSubGroup()
        {
            // The two groups, the subgroup and the three rotations give two rotations called
            // "Szybka" in two places, so the search has to show each match once under its own
            // parent.
            new DiscountGroupLogicService().CreateNew(new DiscountGroup { Name = "Opony", DefaultValue = 10 });
            new DiscountGroupLogicService().CreateNew(new DiscountGroup { Name = "Akcesoria", DefaultValue = 10 });
            new SubGroupLogicService().CreateNew(new SubGroup { Name = "Zimowe", DefaultValue = 10, SubGroupParent = 5 });
            var rotations = new RotationLogicService();
            rotations.CreateNew(new Rotation { Name = "Wolna", DefaultValue = 5, GroupID = 6 });
            rotations.CreateNew(new Rotation { Name = "Szybka", DefaultValue = 5, GroupID = 6 });
            rotations.CreateNew(new Rotation { Name = "Szybka", DefaultValue = 5, GroupID = 7 });
            var vm = new FmKsztaltowanieCenyViewModel(new TestWindowManager());

            vm.SearchFilter = "szyb";
            // Opony has one subgroup, Zimowe, and that subgroup shows one rotation, the one with
            // ID 4.
            var zimowe = Assert.Single(vm.Tree.Children.Single(s => s.Name == "Opony").Children.OfType<SubGroup>());
            Assert.Equal(4, Assert.Single(zimowe.Children.OfType<Rotation>()).ID);
            vm.SearchFilter = "wol";
            // Searching "wol" leaves one top-level group, with the rotation "Wolna" among its
            // rotations.
            Assert.Single(Assert.Single(vm.Tree.Children).Children.OfType<Rotation>(), r => r.Name == "Wolna");
            vm.SearchFilter = "zim";
            // A subgroup found by name still shows its own rotation.
            zimowe = Assert.Single(Assert.Single(vm.Tree.Children).Children.OfType<SubGroup>());
            Assert.Equal(4, Assert.Single(zimowe.Children.OfType<Rotation>()).ID);
        }

        /// <summary>
        /// CallerFilePath fills in the path of this source file at compile time, so the folder is
        /// found without depending on the working directory.
        /// </summary>
        static string SourceFolder([CallerFilePath] string path = "") => Path.GetDirectoryName(path);

        [Fact]
        public void StartWindowIsAPageOfTheCompiledResources()
        {
            // The start window is read from the StartupUri attribute of the App.xaml root element.
            var start = XDocument.Load(Path.Combine(SourceFolder(), "../KsztaltowanieCeny.UI/src/App.xaml")).Root.Attribute("StartupUri").Value;
            var resources = new ResourceReader(typeof(FmKsztaltowanieCenyViewModel).Assembly.GetManifestResourceStream("KsztaltowanieCeny.UI.g.resources"));

            // WPF compiles each XAML page into a BAML entry of the "g.resources" resource under a
            // lower-case key, so the start URI is changed to .baml and lower-cased before it is
            // looked up.
            Assert.Contains(Path.ChangeExtension(start, ".baml").ToLowerInvariant(), resources.Cast<DictionaryEntry>().Select(s => (string)s.Key));
        }
    }
}
