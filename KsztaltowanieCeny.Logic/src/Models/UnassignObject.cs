/*
 * Pairs an untyped RemoveObject with a BranchType; since RemoveObject is typed object, a reader
 * has to cast it to use it.
 */
using KsztaltowanieCeny.Logic.Models.Enums;

namespace KsztaltowanieCeny.Logic.Models
{
    public class UnassignObject
    {

        #region Constructors
        public UnassignObject()
        {
            
        }
        #endregion

        #region Methods
        #endregion

        #region Properties
        public object RemoveObject { get; set; }
        public BranchType BranchType { get; set; }
        #endregion

        #region Fields
        #endregion


    }
}
