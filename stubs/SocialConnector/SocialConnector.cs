// Stand-in for the native share plugin: prints the text the phone's share sheet would show.
namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text)
        {
            System.Console.WriteLine("share: " + text);
        }
    }
}
