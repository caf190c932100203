namespace SelneRa
{
    /// <summary>
    /// One language's entry of a localised XML list: the language and its text id.
    /// </summary>
    public class Locale
    {
        public string Language;
        public string ID;
    }
}
