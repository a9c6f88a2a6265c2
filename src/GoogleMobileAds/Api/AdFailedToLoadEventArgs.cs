namespace GoogleMobileAds.Api
{

    using System;

    // The event arg passed when an ad fails to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }
        /// <summary>
        /// Holds the failure description and is null unless set.
        /// </summary>
        public String Message { get; set; }
    }

}
