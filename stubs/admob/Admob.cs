// Stand-in for the admob plug-in (an ad service is not rebuilt): the members SceneMgr calls. It loads
// nothing and shows nothing but a console line when an interstitial is shown.
namespace admob
{
    public class Admob
    {
        static readonly Admob instance = new Admob();
        bool loaded;
        public static Admob Instance() => instance;
        public void initAdmob(string bannerId, string interstitialId) { }
        public void loadInterstitial() => loaded = true;
        public bool isInterstitialReady() => loaded;
        public void showInterstitial()
        {
            loaded = false;
            System.Console.WriteLine("[ad] interstitial shown");
        }
    }
}
