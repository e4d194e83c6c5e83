using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;
using KsztaltowanieCeny.UI.ViewModel;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;

namespace KsztaltowanieCeny.Tests
{
    /// <summary>
    /// The dialog jobs, each from the main window's command through the view models the windows
    /// would create, to the stand-in database and back.
    /// </summary>
    public class DialogTests : Database
    {
        /// <summary>
        /// Records every object a view model asks to show in Opened and counts closes in Closed;
        /// the callback set on Window answers for each window that would open.
        /// </summary>
        readonly TestWindowManager _windows = new TestWindowManager();

        /// <summary>
        /// The tests compare this with Assert.Equal on arrays, so both which messages appeared and
        /// their order are checked.
        /// </summary>
        IEnumerable<string> Messages => _windows.Opened.OfType<CommunicationBase>().Select(s => s.Information);

        /// <summary>
        /// Single throws when no top-level branch has that name or more than one does, so a renamed
        /// or duplicated sample group fails here rather than later.
        /// </summary>
        FmKsztaltowanieCenyViewModel MainWindowWithSelected(string branch)
        {
            var main = new FmKsztaltowanieCenyViewModel(_windows);
            main.Tree.Children.Single(s => s.Name == branch).IsSelected = true;
            return main;
        }

        /// <summary>
        /// Closed is counted only through CloseAction, so a form whose save is refused and stays
        /// open adds nothing to it.
        /// </summary>
        void SaveGroupForm(GroupHandler gh, string name, string defaultValue)
        {
            var form = new FmDodajEdytujGrupyViewModel(gh) { CloseAction = () => _windows.Closed++ };
            form.Name = name;
            form.DefaultValue = defaultValue;
            form.AddOrEditGroupCommand.Execute(null);
        }

        [Fact]
        public void DiscountGroupsAreAddedSearchedEditedAndDeleted()
        {
            // The callback reads this variable each time a form opens, so changing it before the
            // edit command makes the edit form save the new name.
            var name = "Akumulatory";
            _windows.Window = o =>
            {
                if (o is GroupHandler gh)
                    SaveGroupForm(gh, name, "12");
                if (o is GroupManagementDictionary gmd)
                {
                    var list = new FmZarzadzanieGrupamiViewModel(gmd);
                    list.AddNewGroupCommand.Execute(null);
                    // Only the sample's Filtry matches "fil"; "aku" then finds the group just
                    // added, whose name starts with a capital letter, so the search ignores case.
                    list.SearchFilter = "fil";
                    Assert.Equal("Filtry", Assert.Single(list.UniversalGroup).Name);
                    list.SearchFilter = "aku";
                    Assert.Single(list.UniversalGroup).IsChecked = true;
                    name = "Akumulatory 12V";
                    list.EditGroupCommand.Execute(null);
                    // The renamed group comes first although it was added last, ahead of the
                    // sample's Filtry, Hamulce and Oleje.
                    Assert.Equal(new[] { "Akumulatory 12V", "Filtry", "Hamulce", "Oleje" }, list.UniversalGroup.Select(s => s.Name));
                    // That first row is the renamed group, so it is the one deleted.
                    list.UniversalGroup.First().IsChecked = true;
                    list.DeleteSelectedGroupCommand.Execute(null);
                    Assert.Equal(new[] { "Filtry", "Hamulce", "Oleje" }, list.UniversalGroup.Select(s => s.Name));
                }
            };

            new FmKsztaltowanieCenyViewModel(_windows).OpenDiscountGroupsCommand.Execute(null);

            Assert.Equal(new[] { "Pozycja została utworzona pomyślnie", "Pozycja została pomyślnie zmodyfikowana", "Pozycja została pomyślnie usunieta" }, Messages);
            // Only the add form and the edit form close; the list window is never closed here.
            Assert.Equal(2, _windows.Closed);
        }

        [Fact]
        public void SubGroupsAreAddedEditedAndDeleted()
        {
            var name = "Klocki";
            var value = "28";
            _windows.Window = o =>
            {
                if (o is GroupHandler gh)
                    SaveGroupForm(gh, name, value);
                if (o is GroupManagementDictionary gmd)
                {
                    var list = new FmZarzadzanieGrupamiViewModel(gmd);
                    // Klocki at 28 is already stored, so this first add gives the refusing message
                    // and its form stays open.
                    list.AddNewGroupCommand.Execute(null);
                    name = "Tarcze";
                    value = "20";
                    list.AddNewGroupCommand.Execute(null);
                    list.UniversalGroup.Single(s => s.Name == "Tarcze").IsChecked = true;
                    name = "Klocki";
                    value = "28";
                    // Turning Tarcze into another Klocki at 28 gives "Edycja nie powiodła się."
                    // and the form stays open, so it does not count as closed.
                    list.EditGroupCommand.Execute(null);
                    list.UniversalGroup.Single(s => s.Name == "Tarcze").IsChecked = true;
                    name = "Tarcze przednie";
                    value = "20";
                    list.EditGroupCommand.Execute(null);
                    Assert.Equal(new[] { "Klocki", "Tarcze przednie" }, list.UniversalGroup.Select(s => s.Name));
                    list.UniversalGroup.Single(s => s.Name == "Klocki").IsChecked = true;
                    list.DeleteSelectedGroupCommand.Execute(null);
                    // The remaining subgroup is Tarcze przednie, with its value of 20 read back as
                    // a decimal.
                    Assert.Equal(20m, Assert.Single(list.UniversalGroup).DefaultValue);
                }
            };

            new FmKsztaltowanieCenyViewModel(_windows).OpenSubGroupsCommand.Execute(null);

            // Read through the logic service, so the delete and the rename reached the database
            // and not just the list.
            Assert.Equal("Tarcze przednie", Assert.Single(new SubGroupLogicService().GetAllPositions()).Name);
            // A copy of an existing subgroup is refused and its form stays open.
            Assert.Equal(new[] { "Nie można dodać takiej rotacji", "Pozycja została utworzona pomyślnie", "Edycja nie powiodła się.", "Pozycja została pomyślnie zmodyfikowana", "Pozycja została pomyślnie usunieta" }, Messages);
            Assert.Equal(2, _windows.Closed);
        }

        [Fact]
        public void RotationsAreAddedEditedAndDeleted()
        {
            // These forms are built without SaveGroupForm, so closes are counted in a local.
            var closed = 0;
            _windows.Window = o =>
            {
                // The rotations list is handed the window manager itself; any other object, such
                // as a message, is ignored.
                if (o != _windows) return;
                var list = new FmZarzadzanieRotacjamiViewModel(_windows);
                // Add and edit hand their form a new WindowManager, which needs WPF; the form is
                // created here with the handler those commands build.
                var add = new FmDodajEdytujRotacjeViewModel(new RotationHandler { WindowManager = _windows, Mode = Mode.Adding }) { CloseAction = () => closed++ };
                add.Name = "Szybka";
                add.DefaultValue = "15";
                // Szybka at 15 is already stored, so this add is refused and the form is not
                // closed, as the next assert shows.
                add.AddOrEditRotationsCommand.Execute(null);
                Assert.Equal(0, closed);
                add.Name = "Wolna";
                add.DefaultValue = "5";
                add.AddOrEditRotationsCommand.Execute(null);
                // Reloading gives the list the stored Wolna with its id, which the edit form
                // needs.
                list.ReloadSubGroupsWithRottationsCommand.Execute(null);
                var edit = new FmDodajEdytujRotacjeViewModel(new RotationHandler { WindowManager = _windows, Mode = Mode.Editing, SingleRotation = list.Rotations.Single(s => s.Name == "Wolna") }) { CloseAction = () => closed++ };
                // The edit form shows the stored default value as text.
                Assert.Equal("5", edit.DefaultValue);
                edit.DefaultValue = "7";
                edit.AddOrEditRotationsCommand.Execute(null);
                list.ReloadSubGroupsWithRottationsCommand.Execute(null);
                // Szybka comes before Wolna, so the First row ticked next is Szybka and deleting
                // it leaves Wolna.
                Assert.Equal(new[] { 15m, 7m }, list.Rotations.Select(s => s.DefaultValue));
                list.Rotations.First().IsCheckedInMenu = true;
                list.DeleteSelectedRotationsCommand.Execute(null);
                Assert.Equal("Wolna", Assert.Single(list.Rotations).Name);
            };

            new FmKsztaltowanieCenyViewModel(_windows).OpenRotationsCommand.Execute(null);

            // The list holds only three messages, so deleting rotations reports nothing here.
            Assert.Equal(new[] { "Nie można dodać takiej rotacji", "Pozycja została utworzona pomyślnie", "Pozycja została pomyślnie zmodyfikowana" }, Messages);
            // Two closes: the accepted Wolna add and its edit.
            Assert.Equal(2, closed);
        }

        [Fact]
        public void PriceIntervalsDictionaryAddsSearchesEditsAndDeletes()
        {
            var to = "50";
            _windows.Window = o =>
            {
                if (o is PriceIntervalsHandler h)
                {
                    var form = new FmDodajEdytujPrzedzialCenowyViewModel(h) { CloseAction = () => { } };
                    if (h.Mode == Mode.Adding)
                    {
                        // On the first add the start is empty and set to 0; on the second the form
                        // already holds a start, 50 as the later assert shows, which is kept.
                        form.PriceFrom = form.PriceFrom == "" ? "0" : form.PriceFrom;
                        form.PriceTo = to;
                    }
                    // Adds save 40 and the edit saves 45, so the final values show which interval
                    // was edited.
                    form.DefaultValue = h.Mode == Mode.Adding ? "40" : "45";
                    form.AddOrEditPriceIntervalsCommand.Execute(null);
                }
                if (o is PriceIntervalsDictionary p)
                {
                    var list = new FmZarzadzaniePrzedzialemCenowymViewModel(p);
                    list.AddNewPriceIntervalCommand.Execute(null);
                    to = "100";
                    list.AddNewPriceIntervalCommand.Execute(null);
                    // Each search leaves exactly one interval: "do 5" the one from 0, "do 10" the
                    // one from 50, which is then ticked for the edit.
                    list.SearchFilter = "do 5";
                    Assert.Equal(0m, Assert.Single(list.PriceIntervals).PriceFrom);
                    list.SearchFilter = "do 10";
                    var found = Assert.Single(list.PriceIntervals);
                    Assert.Equal(50m, found.PriceFrom);
                    found.IsCheckedInMenu = true;
                    list.EditPriceIntervalCommand.Execute(null);
                    // Only the interval from 50 took the edited value of 45.
                    Assert.Equal(new[] { 40m, 45m }, list.PriceIntervals.OrderBy(s => s.PriceFrom).Select(s => s.DefaultValue));
                    list.PriceIntervals.First(s => s.PriceFrom == 0).IsCheckedInMenu = true;
                    // Deleting the interval from 0 leaves the one ending at 100.
                    list.DeleteSelectedpriceIntervalCommand.Execute(null);
                    Assert.Equal(100m, Assert.Single(list.PriceIntervals).PriceTO);
                }
            };

            new FmKsztaltowanieCenyViewModel(_windows).OpenPriceIntervalsCommand.Execute(null);

            // Read back from storage rather than from the list.
            Assert.Equal(new[] { 40m, 45m }, new PriceIntervalsLogicService().GetAllPositions().Select(s => s.DefaultValue));
        }

        [Fact]
        public void BranchGetsRotationAndItsOwnPriceIntervals()
        {
            // The assign window ticks the single rotation offered; the price interval form saves 0
            // to 50 at 40 when adding and 45 when editing.
            _windows.Window = o =>
            {
                if (o is AssaignToBranch atb)
                {
                    var assign = new FmPrzypiszDoGaleziViewModel(atb) { CloseAction = () => { } };
                    Assert.Single(assign.UniversalGroup).IsChecked = true;
                    assign.AddToBranchCommand.Execute(null);
                }
                if (o is PriceIntervalsHandler h)
                {
                    var form = new FmDodajEdytujPrzedzialCenowyViewModel(h) { CloseAction = () => { } };
                    form.PriceFrom = "0";
                    form.PriceTo = "50";
                    form.DefaultValue = h.Mode == Mode.Adding ? "40" : "45";
                    form.AddOrEditPriceIntervalsCommand.Execute(null);
                }
            };
            // Numbered apart, Opony would take the id of Klocki, or Tarcze the id of Opony.
            new DiscountGroupLogicService().CreateNew(new DiscountGroup { Name = "Opony", DefaultValue = 10 });
            new SubGroupLogicService().CreateNew(new SubGroup { Name = "Tarcze", DefaultValue = 10 });
            // Built after Opony is stored, since the branch to select is looked up in its tree.
            var main = MainWindowWithSelected("Opony");
            // Opens the assign window, where the callback ticks the only rotation offered; the
            // assert shows it is Szybka.
            main.AssignRotationCommand.Execute(null);
            var group = main.Tree.Children.Single(s => s.Name == "Opony");
            var rotation = group.Children.OfType<Rotation>().Single();
            Assert.Equal("Szybka", rotation.Name);

            // The price interval window, as AssaignToBranchFacade builds it for a discount group
            // and for the rotation under it.
            var onGroup = new FmPrzypiszDoGaleziViewModel(IntervalsOf(group, new List<int>()));
            // The add window goes through the PriceIntervalsHandler callback, which saves 0 to 50
            // at 40; the edit then saves 45 on the same interval.
            onGroup.OpenAddNewPriceIntervalsWindow.Execute(null);
            Assert.Single(onGroup.UniversalGroup).IsChecked = true;
            onGroup.EditPriceIntervalCommand.Execute(null);
            Assert.Equal(45m, Assert.Single(onGroup.UniversalGroup).DefaultValue);
            onGroup.UniversalGroup.Single().IsChecked = true;
            // After the delete the group shows no interval.
            onGroup.DeleteSelectedpriceIntervalCommand.Execute(null);
            Assert.Empty(onGroup.UniversalGroup);

            // The same add on the rotation stores a new interval, which is the last stored row.
            new FmPrzypiszDoGaleziViewModel(IntervalsOf(rotation, new List<int>())).OpenAddNewPriceIntervalsWindow.Execute(null);
            var interval = new PriceIntervalsLogicService().GetAllPositions().Last();
            // The interval holds the group id, 0 for the subgroup since Opony has none, and the
            // rotation id.
            Assert.Equal(new[] { group.ID, 0, rotation.ID }, new[] { interval.DiscoutGroup, interval.SubGroup, interval.Rotation });
        }

        [Fact]
        public void SubGroupIsPlacedOnADiscountGroup()
        {
            _windows.Window = o =>
            {
                // Only the assign window is handled; any other window is ignored.
                if (!(o is AssaignToBranch atb)) return;
                var assign = new FmPrzypiszDoGaleziViewModel(atb) { CloseAction = () => { } };
                Assert.Single(assign.UniversalGroup).IsChecked = true;
                assign.AddToBranchCommand.Execute(null);
            };
            var main = MainWindowWithSelected("Hamulce");

            main.AssignSubGroupCommand.Execute(null);

            // Klocki is the only subgroup offered, and it now hangs under Hamulce.
            Assert.Equal("Klocki", main.Tree.Children.Single(s => s.Name == "Hamulce").Children.OfType<SubGroup>().Single().Name);
        }

        /// <summary>
        /// Builds the hand-over the price interval window gets: every stored interval as raw
        /// objects, and an empty saved list so none count as already placed.
        /// </summary>
        AssaignToBranch IntervalsOf(object branch, List<int> alreadySaved)
        {
            return new AssaignToBranch { BranchType = BranchType.PriceIntervals, WindowManager = _windows, BaseObject = branch, AlreadySavedOnBranch = alreadySaved, RawObjects = new BranchHandler().GetBranches().PriceIntervals.ToArray() };
        }

        [Fact]
        public void PriceIntervalsAreCopiedOntoAnotherBranch()
        {
            _windows.Window = o =>
            {
                // Every object shown is cast to CopyPriceVM, so any other window, such as a
                // message box, would throw InvalidCastException.
                var copy = new FmKopiujCenyViewModel((CopyPriceVM)o, () => { });
                // Filtry has one interval to copy, whose label ends with "Do 50.0".
                Assert.EndsWith("Do 50.0", Assert.Single(copy.PriceIntervals));
                // Ticking a branch and confirming go through WPF and a message box; the copy
                // itself runs as the confirmed button runs it for each ticked branch.
                var target = copy.WholeTree.Children.Single(s => s.Name == "Hamulce");
                // The method is private, so it is called by reflection; if it is renamed,
                // GetMethod returns null and Invoke throws NullReferenceException.
                typeof(FmKopiujCenyViewModel).GetMethod("SaveNewPriceIntervals", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(copy, new object[] { target });
                // The rotation added below sits under the subgroup added below, which sits under
                // Hamulce.
                var rotation = target.Children.OfType<SubGroup>().Single().Children.OfType<Rotation>().Single();
                typeof(FmKopiujCenyViewModel).GetMethod("SaveNewPriceIntervals", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(copy, new object[] { rotation });
                // The tree is rebuilt so the copies just saved show on their branches.
                copy.GenerateTreeBranches();
                // The copy keeps the default value of 40.
                Assert.Equal(40m, copy.WholeTree.Children.Single(s => s.Name == "Hamulce").Children.OfType<PriceIntervals>().Single().DefaultValue);
            };
            // The asserts show Hamulce is group 2 and this subgroup takes id 5, which the
            // rotation's GroupID of 5 points at; the rotation itself takes id 2.
            new SubGroupLogicService().CreateNew(new SubGroup { Name = "Klocki", DefaultValue = 28, SubGroupParent = 2 });
            new RotationLogicService().CreateNew(new Rotation { Name = "Szybka", DefaultValue = 15, GroupID = 5 });

            MainWindowWithSelected("Filtry").CopyPriceIntervalsCommand.Execute(null);

            // The first two stored intervals are Filtry's, on group 1, and the copy on Hamulce,
            // group 2; they are sorted because their order is not checked.
            Assert.Equal(new[] { 1, 2 }, new PriceIntervalsLogicService().GetAllPositions().Take(2).Select(s => s.DiscoutGroup).OrderBy(s => s));
            var onRotation = new PriceIntervalsLogicService().GetAllPositions().Last();
            // The last interval is the copy on the rotation: group 2, subgroup 5, rotation 2.
            Assert.Equal(new[] { 2, 5, 2 }, new[] { onRotation.DiscoutGroup, onRotation.SubGroup, onRotation.Rotation });
        }

        [Fact]
        public void GeneratedPricesAreAppliedAndRecorded()
        {
            _windows.Window = o =>
            {
                if (!(o is PriceGeneratorVM pgvm)) return;
                var generator = new FmGenerujCenyViewModel(pgvm);
                // Before a price type is chosen, Filtry's two articles show new prices of 28 and
                // 104, ordered by article id.
                Assert.Equal(new[] { 28m, 104m }, generator.TreeArticles.OrderBy(s => s.ArtID).Select(s => s.NewDetal));
                generator.SelectedItem = generator.SalesPriceName.Single(s => s.Name == "SalesPriceFIFO");
                generator.SearchArticleFilterForPrice = "f2";
                // With the FIFO sale price chosen and the search narrowed to "f2", one article
                // remains at 101.4, and only that one is sent by the change command.
                Assert.Equal(101.4m, Assert.Single(generator.TreeArticles).NewDetal);
                generator.ChangePriceCommand.Execute(null);
            };

            MainWindowWithSelected("Filtry").GeneratePricesCommand.Execute(null);

            // Article 1 keeps 26 and article 2 takes 101.4, so only the article left by the search
            // was changed.
            Assert.Equal(new[] { 26m, 101.4m }, new[] { LibraryTests.PriceOf(1), LibraryTests.PriceOf(2) });
            // Today's history has one change, and that change holds one entry.
            var entry = Assert.Single(new HistoryService().GetAllPositions(new HistoryService().GetAllPositionsSimpleView(new Logic.Models.History.HistoryFilters { DateFrom = System.DateTime.Today, DateTo = System.DateTime.Today }).Single().ChangeID));
            // The entry records the old price of 100 and the new one of 101.4.
            Assert.Equal(new[] { 100m, 101.4m }, new[] { entry.OldValue, entry.NewValue });
            Assert.Equal("Ceny zostały pomyślnie zmodyfikowane", Messages.Single());
        }

        /// <summary>
        /// Changes two prices, loads today's history in its window and opens the details of the
        /// change, which the returned hand-over carries.
        /// </summary>
        HistoryInitialization OpenHistoryDetails()
        {
            var prices = new List<PriceGeneratorDictionary>
            {
                new PriceGeneratorDictionary { Prefix = "BO", Index = "F100", OldDetal = 26, NewDetal = 30 },
                new PriceGeneratorDictionary { Prefix = "BO", Index = "F200", OldDetal = 100, NewDetal = 110 }
            };
            // Prices are written first and the history is recorded after, with user 1 as the one
            // who made the change.
            new PriceChangeService().ChangePrice(prices);
            new HistoryService().CreateNew(Converters.ConvertoToHistoryBase(prices, 1));
            HistoryInitialization details = null;
            // The callback runs twice: first for the history list, whose hand-over has no
            // ChangeID, then for the details, whose hand-over carries the chosen change and is
            // kept.
            _windows.Window = o =>
            {
                var his = (HistoryInitialization)o;
                if (his.ChangeID != null)
                {
                    details = his;
                    return;
                }
                var history = new FmKsztaltowanieCenyHistoriaViewModel(his);
                // Only the change made above is listed, so the sample holds no history for today.
                history.LoadHistoryCommand.Execute(null);
                var change = Assert.Single(history.ActualHistory);
                Assert.Equal(new[] { change.ChangeID }, history.ChangesList);
                // Both price changes were recorded under one change.
                Assert.Equal(2, change.Count);
                change.IsSelected = true;
                history.ShowHistoryDetailsCommand.Execute(null);
            };

            new FmKsztaltowanieCenyViewModel(_windows).OpenHistoryCommand.Execute(null);
            // Stays null if the details window was never asked for.
            return details;
        }

        [Fact]
        public void HistoryListsTodaysChangeAndOpensItsDetails()
        {
            var details = OpenHistoryDetails();

            // The user given when the history was recorded reaches the details.
            Assert.Equal(1, details.UserID);
            Assert.Equal(2, new HistoryService().GetAllPositions(details.ChangeID).Count());
        }

        [Fact]
        public void HistoryDetailsListAndSearchTheChangedArticles()
        {
            // The details view model is built from the hand-over returned by the history window.
            var details = new FmSzczegolyHistoriiKsztaltowaniaCenViewModel(OpenHistoryDetails());

            Assert.Equal(2, details.ActualHistory.Count);
            // Each search text leaves one of the two articles, told apart by its new price.
            details.SearchFilter = "powietrza";
            Assert.Equal(110m, Assert.Single(details.ActualHistory).NewValue);
            details.SearchFilter = "filtr ole";
            Assert.Equal(30m, Assert.Single(details.ActualHistory).NewValue);
            // An empty filter shows both entries again.
            details.SearchFilter = "";
            Assert.Equal(2, details.ActualHistory.Count);
        }

        [Fact]
        public void MarkupAndMarginFollowEachOther()
        {
            var heard = new List<string>();
            var group = new FmDodajEdytujGrupyViewModel(new GroupHandler { WindowManager = _windows, Mode = Mode.Editing, BranchType = BranchType.DiscountGroup, Group = new DiscountGroup { ID = 1, Name = "Felgi", DefaultValue = 18 } });
            // A margin of 20 sets the markup to 25, since 20 of a price of 125 is a markup of 25
            // on a cost of 100.
            group.ProfitMargin = "20";
            Assert.Equal("25", group.DefaultValue);
            // WPF listens through the interface, and hears what the base class raises as well.
            ((INotifyPropertyChanged)group).PropertyChanged += (sender, e) => heard.Add(e.PropertyName);
            group.Name = "Felgi aluminiowe";
            Assert.Contains("Name", heard);

            var form = new FmDodajEdytujRotacjeViewModel(new RotationHandler { WindowManager = _windows, Mode = Mode.Editing, SingleRotation = new Rotation { Name = "Szybka", DefaultValue = 25 } });
            // The stored default value of 25 is shown as a margin of 20, by the same sum.
            Assert.Equal("20", form.ProfitMargin);

            ((INotifyPropertyChanged)form).PropertyChanged += (sender, e) => heard.Add(e.PropertyName);
            // A margin of 50 gives a markup of 100: half of a price of 200 on a cost of 100.
            form.ProfitMargin = "50";
            Assert.Equal("100", form.DefaultValue);
            form.Name = "Wolna";
            // "Item" is the default name of the indexer read as form["DefaultValue"]; it is raised
            // just before "Name".
            Assert.Equal(new[] { "Item", "Name" }, heard.Skip(heard.Count - 2));
            // A markup that is not a number leaves the margin empty, gives an error from the
            // indexer and disables the save.
            form.DefaultValue = "x";
            Assert.Equal("", form.ProfitMargin);
            Assert.NotEmpty(form["DefaultValue"]);
            Assert.False(form.AddOrEditRotationsCommand.CanExecute(null));
        }

        [Fact]
        public void PriceIntervalFormRefusesRangesOverAnother()
        {
            var heard = new List<string>();
            // The only existing interval runs from 10 to 50.
            var form = new FmDodajEdytujPrzedzialCenowyViewModel(new PriceIntervalsHandler { Mode = Mode.Adding, PriceInterval = new PriceIntervals(), AllPriceInterval = new[] { new PriceIntervals { ID = 1, PriceFrom = 10, PriceTO = 50 } } });
            ((INotifyPropertyChanged)form).PropertyChanged += (sender, e) => heard.Add(e.PropertyName);
            form.DefaultValue = "40";

            // The first range covers the existing one and the second lies inside it; both give an
            // error under "Cena".
            foreach (var range in new[] { new[] { "0", "60" }, new[] { "20", "50" } })
            {
                form.PriceFrom = range[0];
                form.PriceTo = range[1];
                Assert.NotEmpty(form["Cena"]);
            }
            // Starting at 50, where the existing interval ends, is accepted, so a shared bound
            // does not count as an overlap.
            form.PriceFrom = "50";
            form.PriceTo = "80";
            Assert.Empty(form["Cena"]);
            Assert.Contains("PriceFrom", heard);
        }

        [Fact]
        public void MessagesShowTheirTextTitleAndIcon()
        {
            // Each call shows a message window through the test window manager, so it lands in
            // Opened.
            var communication = new OnScreenCommunication(_windows);
            communication.ConfirmPriceChange();
            communication.ShowError("Błąd zapisu");
            communication.ShowWarning("Uwaga na ceny");

            // Cast throws if anything other than a message was shown.
            var windows = _windows.Opened.Cast<CommunicationBase>().Select(s => new FmKomunikatViewModel(s)).ToList();

            Assert.Equal(new[] { "Informacja", "Błąd", "Uwaga" }, windows.Select(s => s.Title));
            Assert.Equal(new[] { "../Assets/info.png", "../Assets/error.png", "../Assets/alert.png" }, windows.Select(s => s.Icon));
            Assert.Equal("Uwaga na ceny", windows[2].Information);
            var closed = false;
            windows[0].CloseAction = () => closed = true;
            // The abort command closes the window through its CloseAction.
            windows[0].AbortCommand.Execute(null);
            Assert.True(closed);
        }
    }
}
