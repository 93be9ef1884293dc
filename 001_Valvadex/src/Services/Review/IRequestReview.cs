namespace Valvadex.Services.Review
{
    // 앱 리뷰 요청 서비스
    public interface IRequestReview
    {
        /// <summary>
        /// Returns void, so no outcome of the request reaches the caller.
        /// </summary>
        void RequestingReview();
        bool IsPlayStoreOrAppStore();
    }
}
