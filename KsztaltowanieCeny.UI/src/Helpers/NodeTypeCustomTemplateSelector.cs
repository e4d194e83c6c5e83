/*
 * Chooses a DataTemplate for each tree node by its runtime model type, so one control can show
 * each kind of branch with its own template. The six template properties start as DataTemplates
 * keyed to their model type and can be replaced through their setters. Null items and items that
 * are not TreeNodes are passed to the base selector.
 */
using KsztaltowanieCeny.Logic.Models;
using System;
using System.Windows;
using System.Windows.Controls;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class NodeTypeCustomTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DiscountGroupTemplate { get; set; }
        public DataTemplate GeneralGroupTemplate { get; set; }
        public DataTemplate SubGroupTemplate { get; set; }
        public DataTemplate RotationTemplate { get; set; }
        public DataTemplate PriceIntervalsTemplate { get; set; }
        public DataTemplate ArticleGroupTemplate { get; set; }

        /// <summary>
        /// These defaults give every supported type a non-null template even when none is assigned,
        /// but they define no visual tree of their own.
        /// </summary>
        public NodeTypeCustomTemplateSelector()
        {
            this.DiscountGroupTemplate = new DataTemplate(typeof(DiscountGroup));
            this.GeneralGroupTemplate = new DataTemplate(typeof(General));
            this.SubGroupTemplate = new DataTemplate(typeof(SubGroup));
            this.RotationTemplate = new DataTemplate(typeof(Rotation));
            this.PriceIntervalsTemplate = new DataTemplate(typeof(PriceIntervals));
            this.ArticleGroupTemplate = new DataTemplate(typeof(ArticleGroup));
        }

        /// <summary>
        /// The base DataTemplateSelector returns null, so null and non-TreeNode items get no
        /// template here.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null)
            {
                return base.SelectTemplate(item, container);
            }

            TreeNode node = item as TreeNode;

            if (node == null)
            {
                return base.SelectTemplate(item, container);
            }

            // Cases are tested from top to bottom, so a type derived from one listed earlier gets
            // the earlier template. A TreeNode of any type outside the six cases throws.
            switch (node)
            {
                case DiscountGroup d: return DiscountGroupTemplate;
                case General d: return GeneralGroupTemplate;
                case SubGroup d: return SubGroupTemplate;
                case Rotation d: return RotationTemplate;
                case PriceIntervals d: return PriceIntervalsTemplate;
                case ArticleGroup d: return ArticleGroupTemplate;
                default: throw new ArgumentOutOfRangeException("Brak wybranego typu gałęzi");
            }
        }
    }
}
