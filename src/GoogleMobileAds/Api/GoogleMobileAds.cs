#region

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Custom In-App Purchase interface. Implement this interface to record a user's resolution
    ///     for a given purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        ///     Gets the product identifier associated with this in-app purchase.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        ///     Records the user's resolution to this in-app purchase.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    ///     Custom In-App Purchase Processor to be implemented when the user wants to provide custom
    ///     logic for how in-app purchase notifications are handled.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        ///     Process a in-app purchase notification.
        /// </summary>
        /// <param name="purchase">Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    ///     Provide custom logic to process successful, non-consumable in-app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        ///     The Android public key.
        /// </summary>
        /// <value>Android public key.</value>
        string AndroidPublicKey { get; }

        /// <summary>
        ///     Process the completed in-app purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        ///     Returns whether or not this product is a valid in-app purchase.
        /// </summary>
        /// <param name="sku">Product identifier.</param>
        bool IsValidPurchase(string sku);
    }

    /// <summary>
    ///     In-App purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }
    }

    /// <summary>
    ///     The format/type of the NativeAd.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        ///     Native ad with custom Google formatting.
        /// </summary>
        CustomTemplate
    }

    /// <summary>
    ///     Specifies a gender for demographic targeting in ad requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        ///     Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        ///     Male gender.
        /// </summary>
        Male,

        /// <summary>
        ///     Female gender.
        /// </summary>
        Female
    }

    /// <summary>
    ///     Position of the ad view within your application screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        ///     Positioned at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        ///     Positioned at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        ///     Positioned at the top-left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        ///     Positioned at the top-right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        ///     Positioned at the bottom-left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        ///     Positioned at the bottom-right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        ///     Positioned at the center of the screen.
        /// </summary>
        Center
    }

    /// <summary>
    ///     Purchase resolution types for in-app purchases.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase failed.
        /// </summary>
        Failure,

        /// <summary>
        /// The purchase succeeded.
        /// </summary>
        Success,

        /// <summary>
        /// The purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        ///     The purchased product is invalid.
        /// </summary>
        InvalidProduct
    }
}
