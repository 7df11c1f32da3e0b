// Stand-in for the ad SDKs (Chartboost, Google Mobile Ads, Easy Mobile) that AdsLevelSelection and UIButtonHelper import and never use: empty namespaces.
namespace Chartboost { }
namespace GoogleMobileAds { }
namespace GoogleMobileAds.Api { }
namespace GoogleMobileAds.Common { }
namespace EasyMobile { }
