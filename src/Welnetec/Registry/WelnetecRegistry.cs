namespace Welnetec.Registry
{
    public class WelnetecRegistry
    {
        /// <summary>
        /// The program's data folder, HKEY_CURRENT_USER\Software\Welnetec\EcomHome. The value ends
        /// in a separator, so callers append "SingleTouchPayroll\\..." to it.
        /// </summary>
        public string EcomHome
        {
            get { return (string)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Welnetec", "EcomHome", ""); }
        }
    }
}
