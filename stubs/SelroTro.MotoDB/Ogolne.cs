// Stand-in for SelroTro.Ogolne and SelroTro.ObiektyDanych (see README.md): the setting, the
// progress window and the warehouse and prefix lists read from the stand-in database.
using SelroTro.MotoDB;
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.Ogolne
{
    public enum MarzaNarzut
    {
        Narzut,
        Marza
    }

    public static class CLOgolne
    {
        /// <summary>
        /// Whether values are shown as markup or as margin.
        /// </summary>
        public static MarzaNarzut MarzaNarzut { get; set; }
    }

    /// <summary>
    /// A plain stand-in for the small progress window: it only remembers whether it is shown.
    /// </summary>
    public class FmProgressMaly
    {
        public FmProgressMaly(int styl)
        {
        }

        public bool Widoczny { get; private set; }

        public void Pokaz()
        {
            Widoczny = true;
        }

        public void Zamknij()
        {
            Widoczny = false;
        }
    }
}

namespace SelroTro.ObiektyDanych
{
    public class Magazyn
    {
        public int NrMagazynu { get; set; }
        public int IdFilii { get; set; }
        public string GlownyDlaFilii { get; set; }
    }

    public class Filia
    {
        public int Id { get; set; }
        public bool Centrala { get; set; }
    }

    public static class CLMagazyn
    {
        public static List<Magazyn> ZwrocMagazyny(int idFilii)
        {
            return StandInDatabase.Read<Magazyn>("magazyny").Where(w => w.IdFilii == idFilii).ToList();
        }
    }

    public static class CLListaFilii
    {
        public static int DajIdCentrali(bool odswiez)
        {
            return StandInDatabase.Read<Filia>("filie").First(f => f.Centrala).Id;
        }
    }

    public static class Prefiksy
    {
        /// <summary>
        /// Prefixes with their names.
        /// </summary>
        public static Dictionary<string, string> ZwrocPrefiksy()
        {
            return StandInDatabase.Read<KeyValuePair<string, string>>("prefiksy").ToDictionary(k => k.Key, v => v.Value);
        }
    }
}
