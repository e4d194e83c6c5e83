/*
 * Plain property holder for a user ID, prices and sale price definitions, together with the
 * price-change, on-screen communication and history services; it raises no change notifications
 * and has no behaviour.
 */
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System.Collections.Generic;

using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Abstract;

namespace KsztaltowanieCeny.UI.Models
{
    public class PriceGeneratorVM
    {
        public int UserID { get; set; }
        public List<PriceDTO> Prices { get; set; }
        public List<SalePrice> SalePrices { get; set; }
        public IPriceChange PriceService { get; set; }
        public IOnScreenCommunication OnScreenCommunication { get; set; }
        public IHistoryService HistoryService { get; set; }
    }
}
