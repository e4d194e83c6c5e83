/*
 * Price-interval tree node: a decimal price range tied to discount group, sub group and rotation
 * keys, plus a last-modified stamp and a menu check flag. Every setter follows the TreeNode
 * pattern. It compares with the stored value, returns early on equality, and otherwise stores the
 * value and raises PropertyChanged with the matching args from properties.
 */
using System;


namespace KsztaltowanieCeny.Logic.Models
{
    public class PriceIntervals : TreeNode
    {

    
      #region Constructors
      public PriceIntervals()
      {
            
      }
      #endregion

      #region Methods
      #endregion

      #region Properties
      /// <summary>
      /// The name is kept as spelled, and its event args come from properties.DiscoutGroup, so
      /// renaming it means changing both.
      /// </summary>
      public int DiscoutGroup
      {
            get
            {
                return _discoutGroup;
            }


            set
            {
                if (_discoutGroup == value) { return; }

                _discoutGroup = value;
                RaisePropertyChanged(properties.DiscoutGroup);
            }
      }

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

      public decimal PriceFrom
      {
            get
            {
                return _priceFrom;
            }


            set
            {
                // Decimal equality is numeric, so storing 5.00m while 5.0m is held returns early
                // and keeps the old scale, which can show in formatted output.
                if (_priceFrom == value) { return; }

                _priceFrom = value;
                RaisePropertyChanged(properties.PriceFrom);
            }
      }

      /// <summary>
      /// Nothing here keeps PriceFrom at or below PriceTO; each bound is set on its own.
      /// </summary>
      public decimal PriceTO
      {
            get
            {
                return _priceTO;
            }


            set
            {
                if (_priceTO == value) { return; }

                _priceTO = value;
                RaisePropertyChanged(properties.PriceTO);
            }
      }

      public DateTime LastModified
      {
            get
            {
                return _modified;
            }


            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is ignored and the old Kind is kept.
                if (_modified == value) { return; }

                _modified = value;
                RaisePropertyChanged(properties.LastModified);
            }
      }

      public bool IsCheckedInMenu
      {
            get
            {
                return _isCheckedinMenu;
            }


            set
            {
                if (_isCheckedinMenu == value) { return; }

                _isCheckedinMenu = value;
                RaisePropertyChanged(properties.IsCheckedInMenu);
            }
      }


      #endregion

      #region Fields
      private int _discoutGroup;

        private int _subGroup;

        private int _rotation;

        private decimal _priceFrom;

        private decimal _priceTO;

        private DateTime _modified;

        private bool _isCheckedinMenu;


        #endregion



    }
}
