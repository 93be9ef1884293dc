/*
 * Fetches notices from the server and upserts them into the local Realm, turning on a preference
 * flag when any notice arrives that was not stored before. Every exception is swallowed, so
 * callers can await it without handling errors. Nothing removes notices the server no longer
 * returns.
 */
using System.Linq;
using System.Threading.Tasks;
using BranoLia;
using BranoLia.Support;
using Realms;
using Valvadex.Core.Models.Domains;
using Valvadex.Services.Preferences;
using Valvadex.Support.Extensions;
using Xamarin.Essentials;

namespace Valvadex.Helpers
{
    public static class NoticeHelper
    {
        /// <summary>
        /// 서버의 공지사항을 Realm에 저장하고, 처음 받은 공지가 있으면 IsNewNoticeExist를 켠다
        /// </summary>
        public static async Task UpdateNotices()
        {
            // Offline, or not signed in yet: the stored notices stay as they are.
            try
            {
                using (var http = new HttpManager())
                {
                    var platformCode = DeviceInfo.Platform == DevicePlatform.iOS ? PlatformCode.iOS : PlatformCode.Android;
                    // The configured app code is used when set, otherwise SOUL_FIT. The platform
                    // code selects iOS or Android notices.
                    var notices = await http.GetNotices(HttpConfig.DefaultConfig.AppCode ?? AppCode.SOUL_FIT, platformCode);

                    using (var realm = Realm.GetInstance())
                    {
                        // All notices are stored in one write transaction.
                        realm.Write(() =>
                        {
                            foreach (var beanNotice in notices)
                            {
                                // The lookup must come before Add, because after the upsert every
                                // notice would be found.
                                if (realm.Find<Notice>(beanNotice.Id) == null)
                                {
                                    // This method only turns the flag on and never clears it.
                                    PreferencesHelper.IsNewNoticeExist = true;
                                }

                                // The true argument makes Add replace a stored notice with the
                                // same primary key. A refetch therefore refreshes existing notices
                                // instead of failing on duplicates.
                                realm.Add(beanNotice.ToNotice(), true);
                            }
                        });
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}
