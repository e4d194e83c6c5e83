/*
 * Static helpers that take an object expected to be a StackPanel and return its DataContext as one
 * of the tree model types. A final helper packs the two bounds of a price interval into a
 * dictionary.
 */
using KsztaltowanieCeny.Logic.Models;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace KsztaltowanieCeny.UI.Helpers
{
    public static class LocalConverter
    {
        /// <summary>
        /// Each ConvertTo method returns null when the DataContext has another type, but throws
        /// NullReferenceException when obj is not a StackPanel, because the as cast gives null
        /// before DataContext is read.
        /// </summary>
        public static DiscountGroup ConvertToDiscountGroup(object obj)
        {
            return (obj as StackPanel).DataContext as DiscountGroup;
        }

        public static SubGroup ConvertToSubGroup(object obj)
        {
            return (obj as StackPanel).DataContext as SubGroup;
        }

        public static Rotation ConvertToRotation(object obj)
        {
            return (obj as StackPanel).DataContext as Rotation;
        }

        public static PriceIntervals ConvertToPriceIntervals(object o)
        {
            return (o as StackPanel).DataContext as PriceIntervals;
        }

        public static ArticleGroup ConvertToArticleGroup(object o)
        {
            return (o as StackPanel).DataContext as ArticleGroup;
        }

        public static General ConvertToGeneral(object o)
        {
            return (o as StackPanel).DataContext as General;
        }

        /// <summary>
        /// Checks DiscountGroup, SubGroup, Rotation and PriceIntervals in that order and returns
        /// the first match. A General or ArticleGroup context, or any other type, ends in
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static object GetField(object o)
        {
            StackPanel panel = o as StackPanel;
            object dg = panel.DataContext as DiscountGroup;
            object sg = panel.DataContext as SubGroup;
            object ro = panel.DataContext as Rotation;
            object pi = panel.DataContext as PriceIntervals;

            if (dg != null)
            {
                return dg;
            }

            if (sg != null)
            {
                return sg;
            }

            if (ro != null)
            {
                return ro;
            }

            if (pi != null)
            {
                return pi;
            }

            throw new ArgumentOutOfRangeException("Nie rozpoznano typu");
        }

        public static Object GenerateHelperObjectForPriceIntervals(PriceIntervals pi)
        {
            // The keys are PriceFrom and PriceTo, filled from the PriceFrom and PriceTO
            // properties; the initial capacity of 2 matches the two entries.
            return new Dictionary<string, decimal>(2) { { "PriceFrom", pi.PriceFrom }, { "PriceTo", pi.PriceTO } };
        }
    }
}
