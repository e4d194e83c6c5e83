/*
 * Unit tests of the validation and collection helpers, with no database, that pin down which input
 * each check accepts or rejects. The input checks return dictionaries keyed by field name, and the
 * tests compare those keys, and sometimes their order, with the field they expect to be flagged.
 * Other tests cover filter and date ranges, the branch-choice check, overlap between price
 * intervals, and the check on the first and last character of the configuration file.
 */
using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Validation;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System;
using System.Collections.Generic;
using Xunit;

namespace KsztaltowanieCeny.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the input, filter, branch and file checks.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Each row lists the three inputs and the one field expected to be flagged, or null when
        /// all three are valid.
        /// </summary>
        [Theory]
        [InlineData("0", "50", "20", null)]
        [InlineData("x", "50", "20", "priceFrom")]
        [InlineData("0", "", "20", "priceTo")]
        [InlineData("60", "50", "20", "priceFrom")]
        [InlineData("-5", "50", "20", "priceFrom")]
        [InlineData("0", "50", "1001", "defaultValue")]
        [InlineData("0", "50", "-1", "defaultValue")]
        public void PriceIntervalInputsAreChecked(string from, string to, string defaultValue, string wrongField)
        {
            var errors = InputValidation.GetErrorDictionaryForPriceIntervals(from, to, defaultValue);

            if (wrongField == null)
                Assert.Empty(errors);
            else
                Assert.Equal(new[] { wrongField }, errors.Keys);
        }

        [Fact]
        public void NamesAndDefaultValuesAreChecked()
        {
            // 999 passes while 1001 fails, so the upper limit lies between them.
            Assert.Empty(InputValidation.GetDefaultValueErrorDictionary("999"));
            Assert.Contains("DefaultValue", InputValidation.GetDefaultValueErrorDictionary("1001").Keys);
            Assert.Contains("DefaultValue", InputValidation.GetDefaultValueErrorDictionary("abc").Keys);
            Assert.Contains("DefaultValue", InputValidation.GetDefaultValueErrorDictionary(null).Keys);
            Assert.Empty(InputValidation.GetNameErrorDictionary(new[] { "Filtry" }));
            // An empty name and a null name together give a single entry.
            Assert.Single(InputValidation.GetNameErrorDictionary(new[] { "", null }));
        }

        [Fact]
        public void SearchInputsOfTheMainViewAreChecked()
        {
            // The dictionary passed in holds an old entry, and the empty result on the next line
            // shows that it is not returned.
            var errors = new Dictionary<string, string> { { "old", "kept?" } };

            Assert.Empty(InputValidation.CollectErrorsForMainView(errors, "F100", "10", "20"));
            // Here a start price above the end price is reported on PriceTo, unlike the
            // price-interval check.
            Assert.Equal(new[] { "PriceTo" }, InputValidation.CollectErrorsForMainView(errors, "", "30", "20").Keys);
            // An index of 41 characters and a negative start price are flagged in that order,
            // while the empty end price is not reported.
            Assert.Equal(new[] { "Index", "PriceFrom" }, InputValidation.CollectErrorsForMainView(errors, new string('X', 41), "-1", "").Keys);
        }

        [Fact]
        public void FiltersAndDatesAreChecked()
        {
            var validation = new FiltersValidation();

            // An equal start and end price counts as a valid range.
            Assert.True(validation.IsFilterValid(new FiltersDTO { PriceFrom = 5, PriceTo = 5 }));
            Assert.False(validation.IsFilterValid(new FiltersDTO { PriceFrom = 6, PriceTo = 5 }));
            Assert.False(validation.IsFilterValid(new FiltersDTO { PriceFrom = -1, PriceTo = 5 }));
            Assert.True(validation.IsDateOk(DateTime.Today, DateTime.Today));
            Assert.False(validation.IsDateOk(DateTime.Today, DateTime.Today.AddDays(-1)));
            // CanExecuteLong is true for empty filters and false once a prefix is set.
            Assert.True(validation.CanExecuteLong(new FiltersDTO()));
            Assert.False(validation.CanExecuteLong(new FiltersDTO { Prefix = "BO" }));
        }

        [Fact]
        public void BranchChoiceAndOverlappingIntervalsAreChecked()
        {
            Assert.False(OverallValidation.CheckIfUserChoosedBranch(new DiscountTreePositionDTO()));
            // Setting the rotation alone counts as choosing a branch.
            Assert.True(OverallValidation.CheckIfUserChoosedBranch(new DiscountTreePositionDTO { Rotation = 2 }));

            // The saved interval 10 to 20 belongs to branch item 1, so new intervals are checked
            // against it.
            var saved = new object[] { new PriceIntervals { ID = 1, PriceFrom = 10, PriceTO = 20 } };
            var savedOnBranch = new List<int> { 1 };
            Assert.True(OverallValidation.ValidateIfSaveIsPossible(new[] { new UniversalGroup { PriceFrom = 30, PriceTo = 40 } }, saved, savedOnBranch));
            // An interval that only touches the saved one at 20 is still rejected.
            Assert.False(OverallValidation.ValidateIfSaveIsPossible(new[] { new UniversalGroup { PriceFrom = 20, PriceTo = 30 } }, Array.ConvertAll(saved, s => (PriceIntervals)s), savedOnBranch));
            Assert.False(OverallValidation.ValidateIfSaveIsPossible(new[] { new UniversalGroup { PriceFrom = 0, PriceTo = 50 } }, Array.ConvertAll(saved, s => (PriceIntervals)s), savedOnBranch));
            // An empty list of new intervals cannot be saved.
            Assert.False(OverallValidation.ValidateIfSaveIsPossible(new UniversalGroup[0], saved, savedOnBranch));

            // Of two intervals from the same price, the wider one encloses the first and is not offered.
            var offered = new CollectionModification().GenerateDataForAddToBranchVM(new List<int>(), new[] { new PriceIntervals { ID = 1, PriceFrom = 10, PriceTO = 20 }, new PriceIntervals { ID = 2, PriceFrom = 10, PriceTO = 50 } }, BranchType.PriceIntervals);
            // No ids are passed as already chosen, so only the enclosing rule removes an interval
            // here.
            Assert.Equal(1, Assert.Single(offered).ID);
        }

        [Fact]
        public void ConfigurationFileMustBeAJsonObject()
        {
            // Only the first and last characters are checked: braces pass and square brackets
            // fail.
            Assert.True(ConfigurationValidation.IsValidConfigurationFile('{', '}'));
            Assert.False(ConfigurationValidation.IsValidConfigurationFile('[', ']'));
        }
    }
}
