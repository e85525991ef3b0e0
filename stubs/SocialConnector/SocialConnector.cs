// Stand-in for the SocialConnector share plug-in (not its maker's code): there is no phone share sheet,
// so it prints what would be shared.
namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url)
        {
            System.Console.WriteLine("Share: " + text + " " + url);
        }
    }
}
