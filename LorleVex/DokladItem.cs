namespace LorleVex
{
    /// <summary>
    /// One line that DokladForm collects before the import into VTbDokladypol.
    /// </summary>
    public class DokladItem
    {
        public int ID;
        public int Mnozstvi;
        public string Nazev;
        public string Code;
        public string EAN;
        public string Umisteni;
    }
}
