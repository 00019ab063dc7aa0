/*
 * Declares banner ad positions and gender values with fixed integer codes.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
    };

    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    };
}
