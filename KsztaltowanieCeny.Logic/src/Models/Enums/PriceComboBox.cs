/*
 * Price kinds to choose from: FIFO, last and average sales prices, base price and base sales
 * price.
 */
namespace KsztaltowanieCeny.Logic.Models.Enums
{
    public enum PriceComboBox
    {
        SalesPriceFIFO,
        BasePrice,
        SalesPriceLast,
        SalesPriceAverage,
        BaseSalesPrice
    }
}
