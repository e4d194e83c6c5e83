/*
 * Article-group tree node that adds five integer keys to TreeNode: the article number, discount
 * group, price intervals, rotation and sub group. Each setter compares the new value with its
 * backing field and returns early when they are equal. Otherwise it stores the value and raises
 * PropertyChanged through the inherited RaisePropertyChanged, using the matching event args from
 * properties, so bound views refresh only on real changes.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models.Enums;

namespace KsztaltowanieCeny.Logic.Models
{
    public class ArticleGroup : TreeNode
    {

        #region Constructors
        public ArticleGroup()
        {

        }
        #endregion

        #region Methods
        #endregion

        #region Properties
        
   
        /// <summary>
        /// Backed by _articleID; notification fires only when the number changes.
        /// </summary>
        public int ArticleID
        {
            get
            {
                return _articleID;
            }


            set
            {
                if (_articleID == value) { return; }

                _articleID = value;
                RaisePropertyChanged(properties.ArticleID);
            }
        }

        /// <summary>
        /// Works like ArticleID: setting 4 when 4 is stored raises nothing, and setting 5 stores it
        /// and notifies once.
        /// </summary>
        public int DiscountGroup
        {
            get
            {
                return _discountGroup;
            }


            set
            {
                if (_discountGroup == value) { return; }

                _discountGroup = value;
                RaisePropertyChanged(properties.DiscountGroup);
            }
        }

        public int PriceIntervals
        {
            get
            {
                return _priceIntervals;
            }


            set
            {
                if (_priceIntervals == value) { return; }

                _priceIntervals = value;
                RaisePropertyChanged(properties.PriceIntervals);
            }
        }

        public int Rotation
        {
            get
            {
                return _rotation;
            }


            set
            {
                if (_rotation == value) { return; }

                _rotation = value;
                RaisePropertyChanged(properties.Rotation);
            }
        }

        /// <summary>
        /// Only the number is stored here; the setter does not touch Parent or Children.
        /// </summary>
        public int SubGroup
        {
            get
            {
                return _subGroup;
            }


            set
            {
                if (_subGroup == value) { return; }

                _subGroup = value;
                RaisePropertyChanged(properties.SubGroup);
            }
        }


        #endregion

        #region Fields
        /// <summary>
        /// The backing fields start at 0 and the setters return early on an equal value, so
        /// assigning 0 to a fresh node raises no notification.
        /// </summary>
        private int _articleID;

        private int _discountGroup;

        private int _priceIntervals;

        private int _rotation;

        private int _subGroup;


        #endregion


    }
}
