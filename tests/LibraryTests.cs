/*
 * Integration tests that drive the Logic services against the database set up by the Database base
 * class, then read the results back. AssignArticles repeats the program's saving steps, and its
 * order matters: positions are converted, given the branch, cleared of earlier saved positions,
 * and only then saved, so a second call moves articles instead of adding them. The tree tests
 * build a TreeBuilder from the saved branches, call CreateTree, and then hang saved articles on
 * it. The price and history tests read prices back through PriceOf, so a price change can be seen
 * in the data.
 */
using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Helpers;
using SelroTro.MotoCls.Models.KsztaltowanieCeny;
using SelroTro.MotoDB;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace KsztaltowanieCeny.Tests
{
    /// <summary>
    /// The library jobs of the Logic part, with the stand-in database behind them.
    /// </summary>
    public class LibraryTests : Database
    {
        public static decimal PriceOf(int articleId)
        {
            // Single throws if the "artykuly" table has no row with this id or more than one, so a
            // missing article fails the test here and not at a later assertion.
            return StandInDatabase.Read<ArticleRow>("artykuly").Single(s => s.Id == articleId).BaseSalesPrice;
        }

        /// <summary>
        /// Saves the articles on the branch as the program does: converted, given the branch,
        /// earlier positions removed, then saved in one batch.
        /// </summary>
        public static void AssignArticles(DiscountTreePositionDTO branch, params int[] articleIds)
        {
            // One handler does the conversion, the branch assignment and the removal, so all three
            // steps work on the same positions array.
            var handler = new BranchHandler();
            var positions = handler.ConvertIntoArticleGroup(articleIds.Select(s => new ArticleDTO { Id = s }).ToArray());
            handler.SetMissingArticleGroupPosition(positions, branch);
            // Earlier saved positions are read fresh on every call, which lets the second of two
            // calls for the same articles find what the first call saved.
            handler.RemoveSavedArticleGroupPositions(positions, new ArticleGroupLogicService().GetAllPositions().ToList());
            new ArticleGroupHandler().CreateNew(positions);
        }

        [Fact]
        public void AssignedArticlesAreSavedOnceAndPlacedByPrice()
        {
            // The articles go to group 2 and then to group 1, so the check below proves that the
            // second assignment replaced the first and left no positions in group 2.
            AssignArticles(new DiscountTreePositionDTO { DiscountGroup = 2 }, 1, 2);
            AssignArticles(new DiscountTreePositionDTO { DiscountGroup = 1 }, 1, 2);

            var saved = new ArticleGroupLogicService().GetAllPositions();
            Assert.All(saved, a => Assert.Equal(1, a.DiscountGroup));
            var articles = new List<ArticleDTO> { new ArticleDTO { Id = 1 }, new ArticleDTO { Id = 3 } };
            // Article 3 was never saved, so only article 1 of the two searched ids is expected
            // back.
            Assert.Equal(new[] { 1 }, LookupHelper.FindArticleFromAlreadySaved(ref articles, saved.ToList()).Select(s => s.Id));

            var builder = new TreeBuilder(new BranchHandler().GetBranches());
            builder.CreateTree();
            // CreateTree must run before AssignArticlesToTree, because the articles are hung on
            // builder.TreeNode, which the builder fills.
            new Utility().AssignArticlesToTree(builder.TreeNode, saved, 10);

            var group = builder.TreeNode.Children.Single(s => s.ID == 1);
            Assert.Equal("BOF100", group.Children.OfType<PriceIntervals>().Single().Children.Single().Name);
            Assert.Equal("BOF200", group.Children.OfType<General>().Single().Children.Single().Name);
            // CounterChildren counts the two articles that sit below the group, one under its
            // price interval and one under its General node.
            Assert.Equal(2, group.CounterChildren);
        }

        [Fact]
        public void UnassignedArticleLeavesItsBranch()
        {
            // The rotation is created in group 1, and the next line takes its ID by reading the
            // last saved rotation.
            new RotationLogicService().CreateNew(new Rotation { Name = "Szybka", DefaultValue = 15, GroupID = 1 });
            var onRotation = new DiscountTreePositionDTO { DiscountGroup = 1, Rotation = new RotationLogicService().GetAllPositions().Last().ID };
            AssignArticles(onRotation, 1);
            var saved = new ArticleGroupLogicService().GetAllPositions();
            var builder = new TreeBuilder(new BranchHandler().GetBranches());
            builder.CreateTree();
            new Utility().AssignArticlesToTree(builder.TreeNode, saved, 10);
            var group = builder.TreeNode.Children.Single(s => s.ID == 1);
            var general = group.Children.OfType<General>().Single();
            var article = (ArticleGroup)general.Children.Single();

            // Removing from the group's own branch succeeds and empties its General node; the same
            // call for group 3, a branch the article is not on, returns false.
            Assert.True(new Utility().UnAssignPositionFromBranch(new DiscountTreePositionDTO { DiscountGroup = 1 }, article, builder.TreeNode));
            Assert.Empty(general.Children);
            Assert.False(new Utility().UnAssignPositionFromBranch(new DiscountTreePositionDTO { DiscountGroup = 3 }, article, builder.TreeNode));
            // The saved position of the article on the rotation has an id of its own.
            var onRotationGeneral = group.Children.OfType<Rotation>().Single().Children.OfType<General>().Single();
            // The saved position is passed here instead of the tree node, because the node from
            // the group's General branch does not match the rotation position.
            Assert.True(new Utility().UnAssignPositionFromBranch(onRotation, saved.Single(s => s.ArticleID == 1), builder.TreeNode));
            Assert.Empty(onRotationGeneral.Children);
        }

        [Fact]
        public void TreeBuilderRemovesArticlesByTheirArticleId()
        {
            var builder = new TreeBuilder(new BranchHandler().GetBranches());
            builder.CreateTree();
            var group = builder.TreeNode.Children.Single(s => s.ID == 1);
            // An article node whose id is not its article's, after a node that holds no article.
            group.AddChild(new ArticleGroup { ID = 7, ArticleID = 2 });
            // The General node holds no article, so the removal has to skip such nodes and still
            // find the article node before it.
            group.AddChild(new General());

            // The node is matched on ArticleID 2, not on its ID of 7, and the call returns the one
            // matched position.
            Assert.Equal(2, Assert.Single(builder.RemoveOldPositionsBeforeTheyWillBeAddAgain(builder.TreeNode, new[] { new ArticleGroup { ArticleID = 2 } })).ArticleID);
            Assert.DoesNotContain(group.Children, c => c is ArticleGroup);
            group.AddChild(new ArticleGroup { ID = 7, ArticleID = 2 });
            // The call runs on a task and gets five seconds: if it never returns, Wait returns
            // false and the test fails instead of hanging.
            Assert.True(System.Threading.Tasks.Task.Run(() => builder.RemoveArticlesFromUnknownBranch(new[] { new ArticleDTO { Id = 2 } }, builder.TreeNode)).Wait(5000));
            Assert.DoesNotContain(group.Children, c => c is ArticleGroup);
        }

        [Fact]
        public void PricesAreRecalculatedFromTheIntervalTheBasePriceFalls()
        {
            // Article 1 has a base price of 100, article 2 a base price of 300 outside every
            // interval, and article 3 has no group, so it is dropped from the result.
            var source = new[]
            {
                new PobieraczkaKsztaltowanieCenyBase { ArticleId = 1, Prefiks = "BO", Indeks = "F100", BasePrice = 100, SalesPrice = 120, Percentage = 10 },
                new PobieraczkaKsztaltowanieCenyBase { ArticleId = 2, BasePrice = 300, SalesPrice = 330, Percentage = 10 },
                new PobieraczkaKsztaltowanieCenyBase { ArticleId = 3, BasePrice = 100, SalesPrice = 50 }
            };
            // The intervals meet at 100; the expected 125 shows that a base price of 100 falls in
            // the upper interval, since 100 × (1 + 25/100) = 125.
            var intervals = new List<PriceIntervals>
            {
                new PriceIntervals { DiscoutGroup = 1, PriceFrom = 0, PriceTO = 100, DefaultValue = 50 },
                new PriceIntervals { DiscoutGroup = 1, PriceFrom = 100, PriceTO = 200, DefaultValue = 25 }
            };
            var groups = new List<GrupaArtykulDTO> { new GrupaArtykulDTO { ArticleID = 1, DiscountGroup = 1 }, new GrupaArtykulDTO { ArticleID = 2, DiscountGroup = 1 } };

            var result = MathematicalOperations.RecalculatePrices(source, intervals, groups, new UIExceptionHandler());

            Assert.Equal(2, result.Count);
            // The new price comes from the interval's DefaultValue of 25, not from the row's
            // Percentage of 10.
            Assert.Equal(125m, result[0].NewDetal);
            Assert.Equal("BOF100", result[0].Prefix_Index);
            Assert.Equal(120m, result[0].OldDetal);
            // Article 2 matches no interval, so its current sales price of 330 is kept as the new
            // price.
            Assert.Equal(330m, result[1].NewDetal);
            // With no intervals nothing is priced, so nothing is returned, and this call also
            // works with a null exception handler.
            Assert.Empty(MathematicalOperations.RecalculatePrices(source, new List<PriceIntervals>(), groups, null));
        }

        [Fact]
        public void PriceChangesAreRecordedAndRevertedToTheEarliestPrice()
        {
            var history = new HistoryService();
            foreach (var price in new[] { 120m, 130m })
            {
                // OldDetal is read from the database on each pass, so the second change records
                // 120 as its old price.
                var prices = new List<PriceGeneratorDictionary> { new PriceGeneratorDictionary { Prefix = "BO", Index = "F200", OldDetal = PriceOf(2), NewDetal = price } };
                new PriceChangeService().ChangePrice(prices);
                // Each change is recorded in the history with user 1 after it is applied, which
                // gives two history entries.
                history.CreateNew(Converters.ConvertoToHistoryBase(prices, 1));
            }
            Assert.Equal(130m, PriceOf(2));

            var today = new Logic.Models.History.HistoryFilters { DateFrom = DateTime.Today, DateTo = DateTime.Today };
            var changes = history.GetAllPositionsSimpleView(today).ToList();
            Assert.Equal("Administrator", changes[0].UserName);
            // A change holds one position, for article 2.
            Assert.Equal(2, Assert.Single(history.GetAllPositions(changes[0].ChangeID)).ArticleID);

            var ids = changes.Select(s => s.ChangeID).ToArray();
            history.RevertChanges(ids, 1);
            // Both changes are reverted together, and the price goes back to 100, the price before
            // the first change, not to 120.
            new PriceChangeService().ReverPriceChange(ids);
            Assert.Equal(100m, PriceOf(2));
            // The revert adds one more history entry to the two changes made today.
            Assert.Equal(3, history.GetAllPositionsSimpleView(today).Count());
        }

        [Fact]
        public void PriceIntervalsAreReadPerSubGroup()
        {
            var service = new PriceIntervalsLogicService();
            service.CreateNew(new PriceIntervals { DiscoutGroup = 2, SubGroup = 4, PriceFrom = 0, PriceTO = 10, DefaultValue = 5 });

            // Only the interval saved for subgroup 4 is returned.
            Assert.Equal(10m, Assert.Single(service.GetAllPositions(4)).PriceTO);
        }

        [Fact]
        public void DiscountRangesAreKeptPerPlaceInTheTree()
        {
            // Two ranges are saved, one for group 1 and subgroup 2 and one for group 2 with no
            // subgroup, so lookups and removals can be told apart.
            var service = new Repository.Services.Branches.DiscountRangeService();
            service.CreateNew(new Repository.Models.DiscountRange { DiscountGroup = 1, SubGroup = 2, Minimum = 5, Maximum = 10 });
            service.CreateNew(new Repository.Models.DiscountRange { DiscountGroup = 2, Minimum = 1, Maximum = 3 });

            // The range is looked up by its place in the tree, the pair of group and subgroup.
            var range = service.GetPosition(new DiscoutGroupPosition { DiscoutGroupId = 1, SubGroupId = 2 });
            Assert.Equal(10m, range.Maximum);
            range.Maximum = 12;
            service.EditPosition(range);
            // GetDiscountRanges(1) returns the single edited range of group 1, which shows the
            // edit was saved.
            Assert.Equal(12m, Assert.Single(service.GetDiscountRanges(1)).Maximum);

            service.RemovePosition(range.Id);
            Assert.Null(service.GetPosition(new DiscoutGroupPosition { DiscoutGroupId = 1, SubGroupId = 2 }));
            // Only the group 2 range is left after the removal.
            Assert.Single(service.GetAllPositions());
        }
    }
}
