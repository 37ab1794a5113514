/*
 * Native ad kinds, of which CustomTemplate is the only one defined.
 */
#region


#endregion

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
