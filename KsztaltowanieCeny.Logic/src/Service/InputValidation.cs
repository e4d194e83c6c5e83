/*
 * Validates text typed into the price-shaping views and returns dictionaries that map a field key
 * to a Polish message. Most methods stop at the first value that does not parse, and the range
 * checks then add at most one entry per key. Numbers are parsed with decimal.TryParse or
 * double.TryParse under the current culture, so the accepted decimal separator follows the thread
 * culture.
 */
using System;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Service
{
    public static class InputValidation
    {
        /// <summary>
        /// The default for the MaxDefaultValue parameters of the two default-value checks below.
        /// </summary>
        public const decimal MaxPriceMarkup = 1000;

        /// <summary>
        /// Clears and refills the caller's dictionary and returns that same instance, so Errors
        /// must not be null and any earlier entries are lost. An empty Index is skipped entirely.
        /// The keys Index, PriceFrom and PriceTo never collide, so the Add calls cannot throw.
        /// </summary>
        public static Dictionary<string, string> CollectErrorsForMainView(Dictionary<string, string> Errors, string Index, string PriceFrom, string PriceTo)
        {
            Errors.Clear();

            if (!string.IsNullOrEmpty(Index))
            {
                foreach (var item in GetIndexErrorDictionary(Index))
                {
                    Errors.Add(item.Key, item.Value);
                }
            }

            foreach (var item in VerifyPriceInputs(PriceFrom, PriceTo))
            {
                Errors.Add(item.Key, item.Value);
            }

            return Errors;
        }

        /// <summary>
        /// A null string throws here rather than returning false.
        /// </summary>
        public static bool NameFmDodajLubEdytujGrupyViewModel(string s)
        {            
            return s.Length > 0;
        }

        public static bool IsNumber(string s)
        {
            decimal result;
            return decimal.TryParse(s, out result);            
        }

        /// <summary>
        /// However many items are empty, at most one "name" entry results, because the indexer
        /// overwrites rather than adds.
        /// </summary>
        public static Dictionary<string, string> GetNameErrorDictionary(string[] name)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            foreach (var item in name)
            {
                if (string.IsNullOrEmpty(item))
                    d["name"] = "Nazwa nie może być pusta";
            }
            return d;
        }

        /// <summary>
        /// Funkcja iterpretuje podana wartosc jako defaultValue i zwraca slownik z bledami cen
        /// </summary>
        public static Dictionary<string, string> GetDefaultValueErrorDictionary(string defaultValue, decimal MaxDefaultValue = MaxPriceMarkup)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(defaultValue))
            {
                d.Add("DefaultValue", "Wartość musi być liczbą");
                return d;
            }

            decimal pDefault;
            if (!decimal.TryParse(defaultValue, out pDefault))
            {
                d.Add("DefaultValue", "Wartość musi być liczbą");
                return d;
            }

            // Example with the default limit: "-5" gets the below-zero message, "1500" gets the
            // over-limit message, and "0" passes.
            if (pDefault < 0)
                d.Add("DefaultValue", "Wartość domyślna nie może być mniejsza od 0");

            // The maximum itself is allowed: only a greater value is rejected.
            if (pDefault > MaxDefaultValue)
                d.Add("DefaultValue", string.Format("Domyślna wartość nie moze być większa od {0}", MaxDefaultValue));

            return d;
        }

        /// <summary>
        /// Only the first value that fails to parse is reported, checked in the order from, to,
        /// default, and nothing else is checked after it. The keys start lower-case (priceFrom),
        /// unlike those of VerifyPriceInputs.
        /// </summary>
        public static Dictionary<string, string> GetErrorDictionaryForPriceIntervals(string priceFrom, string priceTo, string defaultValue, decimal MaxDefaultValue = MaxPriceMarkup)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            decimal pFrom;
            bool gotpFrom = decimal.TryParse(priceFrom, out pFrom);

            bool gotpTo = decimal.TryParse(priceTo, out var pTo);

            decimal pDefault;
            bool gotpDefault = decimal.TryParse(defaultValue, out pDefault);

            if (!gotpFrom)
            {
                d.Add("priceFrom", "Wartość musi być liczbą");
                return d;
            }

            if (!gotpTo)
            {
                d.Add("priceTo", "Wartość musi być liczbą");
                return d;
            }

            if (!gotpDefault)
            {
                d.Add("defaultValue", "Wartość musi być liczbą");
                return d;
            }


            // The from-above-to message is stored under priceFrom, and the negative check below
            // gives way to it. Example: from 5 and to -1 give the ordering message on priceFrom
            // and the below-zero message on priceTo. From -5 and to -1 give below-zero messages on
            // both keys.
            if (pFrom > pTo)
                d.Add("priceFrom", "Wartość 'do' nie może być mniejsza od wartości 'od'");

            if (pFrom < 0 && !d.ContainsKey("priceFrom"))
                d.Add("priceFrom", "Wartość 'od' nie może być mniejsza od 0");

            if (pTo < 0)
                d.Add("priceTo", "Wartość 'do' nie może być mniejsza od 0");

            if (pDefault < 0)
                d.Add("defaultValue", "Wartość domyślna nie może być mniejsza od 0");

            if (pDefault > MaxDefaultValue)
                d.Add("defaultValue", string.Format("Domyślna wartość nie moze być większa od {0}", MaxDefaultValue));

            return d;
        }

        static Dictionary<string, string> GetPrefixErrorDictionary(string Prefix)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(Prefix))
            {
                d.Add("Prefix", "przekazano pustą wartość");
                return d;
            }

            // Accepts prefixes of two or three characters, and the message text is shared with the
            // index check.
            if (Prefix.Length > 3 || Prefix.Length < 2)
            {
                d.Add("Prefix", "Wpisany Index jest niepoprawny");
            }
            return d;
        }

        static Dictionary<string, string> GetIndexErrorDictionary(string Index)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(Index))
            {
                d.Add("Index", "przekazano pustą wartość");
                return d;
            }

            // Accepts lengths from 1 to 40 characters.
            if (Index.Length > 40 || Index.Length < 1)
            {
                d.Add("Index", "Wpisany Index jest niepoprawny");
            }
            return d;
        }

        /// <summary>
        /// Both fields empty means there is no price constraint and no errors. Parsing uses double
        /// here, unlike the decimal parsing above.
        /// </summary>
        static Dictionary<string, string> VerifyPriceInputs(string PriceFrom, string PriceTo)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();

            if (string.IsNullOrEmpty(PriceTo) && string.IsNullOrEmpty(PriceFrom))
                return d;

            bool ParseResult;
            double FromResult;
            ParseResult = double.TryParse(PriceFrom, out FromResult);

            // A failed parse leaves FromResult at 0, so the negative check cannot add a second
            // PriceFrom entry after the invalid-value one.
            if (!string.IsNullOrEmpty(PriceFrom))
            {
                if (!ParseResult)
                    d.Add("PriceFrom", "Niepoprawna wartość");

                if (FromResult < 0)
                    d.Add("PriceFrom", "Wartość nie może być ujemna");
            }

            double ToResult;
            bool pResult;
            pResult = double.TryParse(PriceTo, out ToResult);

            if (!string.IsNullOrEmpty(PriceTo))
            {
                if (!pResult)
                    d.Add("PriceTo", "Niepoprawna wartość");
                else if (ToResult < 0)
                    d.Add("PriceTo", "Wartość nie może być ujemna");
            }

            // Runs only when both fields are filled and PriceTo has no error yet. Example: from
            // "20" and to "10" give PriceTo the invalid-interval message. An unparsable PriceFrom
            // counts as 0 here, so it cannot trigger this check.
            if (!string.IsNullOrEmpty(PriceFrom) && !string.IsNullOrEmpty(PriceTo) && FromResult > ToResult && !d.ContainsKey("PriceTo"))
            {
                d.Add("PriceTo", "Wartość przedziału jest niepoprawna");
            }

            return d;
        }
    }
}
