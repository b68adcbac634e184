using System.Globalization;

namespace InstallerUI
{
    /// <summary>
    /// An entry of the language list: the culture of the product and the name shown for it.
    /// </summary>
    public class Language
    {
        public CultureInfo Id { get; set; }

        public string Name { get; set; }
    }
}
