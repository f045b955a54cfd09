// Stand-in for the Google Mobile Ads plug-in types the game's banner interface names (AdSize,
// AdRequest, AdFailedToLoadEventArgs); no ad is requested or shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize { }
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
