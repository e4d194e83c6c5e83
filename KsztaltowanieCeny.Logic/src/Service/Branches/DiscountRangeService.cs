/*
 * Declares a class that holds a readonly ZWInne field and has a parameterless constructor with an
 * empty body.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;

namespace KsztaltowanieCeny.Logic.Service.Branches
{
    public class DiscountRangeService
    {

        readonly SelroTro.Zwrotnica.ZWInne _discountGroupsService;

        public DiscountRangeService()
        {
            
        }


    }
}
