/*
 * Holds config-wide preferences: a base URL, a redirect mode and a salt string.
 */
namespace JalnoLin.Client
{
    public class Preferences
    {
        public string BaseUrl { get; set; }

        public RedirectMode RedirectMode { get; set; }

        public string Salt { get; set; }
    }
}
