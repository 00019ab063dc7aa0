using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Callbacks an ad client raises to pass load, click and return events back to the game.
    /// </summary>
    internal interface IAdListener
    {

        // Called when an ad request has successfully loaded.
        void FireAdLoaded();

        // Called when an ad request failed to load.
        void FireAdFailedToLoad(string message);

        // Called when an ad is clicked.
        void FireAdOpened();

        // Called when the user is about to return to the app after tapping on an ad.
        void FireAdClosing();

        // Called when the user returned from the app after an ad has been clicked.
        void FireAdClosed();

        // Called when the user chooses to go to another application.
        void FireAdLeftApplication();
    }
}
