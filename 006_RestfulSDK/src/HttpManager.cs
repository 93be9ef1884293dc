/*
 * Wraps the service's REST endpoints in async methods that build a path, attach headers from one
 * HttpConfig and hand off to the inherited Get, Post, Put or Delete helpers. Sign-up, sign-in and
 * token refresh write the returned token, user UUID and service host back into that config, and
 * later calls read them. User, running, device and notice calls target ServiceHost and put
 * UserUuid in their paths, so a sign-in or sign-up must succeed first. A failing CheckToken and a
 * successful DeleteUser clear the token and UUID again. Sign-up, sign-in, reset-mail and license
 * calls address AuthHost instead.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BranoLia.Bean;
using BranoLia.Bean.Pair;
using BranoLia.Bean.Request;
using BranoLia.Bean.Response;
using BranoLia.Implement;
using BranoLia.Support;
using BranoLia.ThirdParty;
using Newtonsoft.Json.Linq;
using static BranoLia.Bean.Request.BeanUserInsert;

namespace BranoLia
{
    public class HttpManager: BaseHttpManager, IDisposable
    {
        /// <summary>
        /// Supplies the hosts and headers for every request and receives session state after
        /// sign-in. It is held by reference, so the caller's config object sees every change made
        /// here.
        /// </summary>
        private HttpConfig _config;

        public HttpManager()
        {
            // The static DefaultConfig instance itself is stored, not a copy, so every manager
            // built this way shares one token, UUID and service host: signing in through one signs
            // in all of them.
            this._config = HttpConfig.DefaultConfig;
        }

        public HttpManager(HttpConfig config)
        {
            // The config is kept by reference. A null config is stored as is and makes the first
            // request throw NullReferenceException.
            this._config = config;
        }

        #region USER
        /// <summary>
        /// Posts the insert bean to the auth host, then copies token, UUID and host from the
        /// response into the config. The three assignments run only after the await completes, so a
        /// failing request leaves the previous session values untouched.
        /// </summary>
        public async Task<BeanAccessInfo> SignUp(BeanUserInsert userInsert, CancellationToken token = default)
        {
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signup", ConfigToHeader(_config), userInsert, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }
        
        /// <summary>
        /// Same flow as SignUp, with a different endpoint and insert bean; on success the new
        /// account becomes the config's session.
        /// </summary>
        public async Task<BeanAccessInfo> SignUpWithGoogle(BeanGoogleUserInsert googleUserInsert, CancellationToken token = default)
        {
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signup/google", ConfigToHeader(_config), googleUserInsert, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }

        public async Task<BeanAccessInfo> SignUpWithFacebook(BeanFacebookUserInsert facebookUserInsert, CancellationToken token = default)
        {
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signup/facebook", ConfigToHeader(_config), facebookUserInsert, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }
        
        public async Task<BeanAccessInfo> SignUpWithApple(BeanAppleUserInsert appleUserInsert, CancellationToken token = default)
        {
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signup/apple", ConfigToHeader(_config), appleUserInsert, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }

        /// <summary>
        /// Unlike sign-up, the body is a list of string pairs rather than a bean, with a fixed type
        /// value sent next to the credentials. On success the session fields are replaced exactly
        /// as in SignUp.
        /// </summary>
        public async Task<BeanAccessInfo> SignIn(string id, string password, CancellationToken token = default)
        {
            var variables = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("id", id),
                new KeyValuePair<string, string>("password", password),
                new KeyValuePair<string, string>("type", "EMAIL")
            };
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signin", ConfigToHeader(_config), variables, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }

        /// <summary>
        /// Same pattern as SignIn, using the external account's email, access token and id; the
        /// type value and the path suffix both change per provider.
        /// </summary>
        public async Task<BeanAccessInfo> SignInWithGoogle(string email, string googleAccessToken, string googleId, CancellationToken token = default)
        {
            var variables = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("email", email),
                new KeyValuePair<string, string>("googleAccessToken", googleAccessToken),
                new KeyValuePair<string, string>("googleId", googleId),
                new KeyValuePair<string, string>("type", "GOOGLE")
            };
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signin/google", ConfigToHeader(_config), variables, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }

        public async Task<BeanAccessInfo> SignInWithFacebook(string email, string facebookAccessToken, string facebookId, CancellationToken token = default)
        {
            var variables = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("email", email),
                new KeyValuePair<string, string>("facebookAccessToken", facebookAccessToken),
                new KeyValuePair<string, string>("facebookId", facebookId),
                new KeyValuePair<string, string>("type", "FACEBOOK")
            };
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signin/facebook", ConfigToHeader(_config), variables, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }

        /// <summary>
        /// This variant sends no email, only the access token, the refresh token and the id.
        /// </summary>
        public async Task<BeanAccessInfo> SignInWithApple(string appleAccessToken, string appleRefreshToken, string appleId, CancellationToken token = default)
        {
            var variables = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("appleAccessToken", appleAccessToken),
                new KeyValuePair<string, string>("appleRefreshToken", appleRefreshToken),
                new KeyValuePair<string, string>("appleId", appleId),
                new KeyValuePair<string, string>("type", "APPLE")
            };
            var response = await Post<BeanAccessInfo>(_config.AuthHost, "/v2/signin/apple", ConfigToHeader(_config), variables, token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }

        /// <summary>
        /// Sends the current token in the x-auth-token header and replaces token, UUID and host
        /// with the response, so ServiceHost can change after a refresh. It needs a prior sign-in,
        /// because ServiceHost starts null in the default config.
        /// </summary>
        public async Task<BeanAccessInfo> RefreshToken(CancellationToken token = default)
        {
            var response = await Get<BeanAccessInfo>(_config.ServiceHost, "/v2/token/refresh", ConfigToHeader(_config), token);
            _config.Token = response.Token;
            _config.UserUuid = response.UUID;
            _config.ServiceHost = response.Host;
            return response;
        }

        /// <summary>
        /// Returns the server's boolean unchanged. A false result clears nothing; only an exception
        /// from the request clears the session.
        /// </summary>
        public async Task<bool> CheckToken(CancellationToken token = default)
        {
            try
            {
                var response = await Get<bool>(_config.ServiceHost, "/v2/token/check", ConfigToHeader(_config), token);
                return response;
            }
            catch (Exception)
            {
                // The token and UUID are cleared before the rethrow, so a caller handling the
                // exception already sees an empty session, while ServiceHost is kept.
                _config.Token = null;
                _config.UserUuid = null;
                throw;
            }
        }

        public async Task<BeanUser> GetUser(CancellationToken token = default)
        {
            // The user is addressed by the stored UUID. With a null UUID the concatenation yields
            // "/v2/users/" with nothing after it.
            var user = await Get<BeanUser>(_config.ServiceHost, "/v2/users/" + _config.UserUuid, ConfigToHeader(_config), token);
            return user;
        }
        
        /// <summary>
        /// First of three UpdateUser overloads: sends the profile bean with PUT to the user's own
        /// path.
        /// </summary>
        public async Task<BeanUser> UpdateUser(BeanUserUpdate userUpdate, CancellationToken token = default)
        {
            var user = await Put<BeanUser>(_config.ServiceHost, "/v2/users/" + _config.UserUuid, ConfigToHeader(_config), userUpdate, token);
            return user;
        }
        
        public async Task<BeanUser> UpdateUser(BeanUserPasswordUpdate userPasswordUpdate, CancellationToken token = default)
        {
            // A password change for the signed-in user goes to a subpath of the user's path, still
            // with PUT.
            var user = await Put<BeanUser>(_config.ServiceHost, "/v2/users/" + _config.UserUuid + "/password/change", ConfigToHeader(_config), userPasswordUpdate, token);
            return user;
        }

        /// <summary>
        /// Here token is the reset token sent as a form field, not the session token, so the
        /// CancellationToken is named ct. The session token still travels in the header, and the
        /// call goes to ServiceHost with POST.
        /// </summary>
        public async Task<BeanUser> UpdateUser(string token, string password, CancellationToken ct = default)
        {
            var variables = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("token", token),
                new KeyValuePair<string, string>("password", password)
            };
            var user = await Post<BeanUser>(_config.ServiceHost, "/v2/users/password/reset", ConfigToHeader(_config), variables, ct);
            return user;
        }

        public async Task<bool> ReqPasswordResetMail(string email, AppCode appCode, CancellationToken token = default)
        {
            // appCode.ToString() sends the enum member's name, not its numeric value.
            var variables = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("email", email),
                new KeyValuePair<string, string>("appCode", appCode.ToString())
            };
            var result = await Post<bool>(_config.AuthHost, "/v1/users/password/reset_mail", ConfigToHeader(_config), variables, token);
            return result;
        }

        /// <summary>
        /// The token and UUID are cleared only after the delete returns, so a failed delete leaves
        /// the session intact. ServiceHost stays set in both cases.
        /// </summary>
        public async Task<BeanUser> DeleteUser(CancellationToken token = default)
        {
            var deleteResponse = await Delete<BeanUser>(_config.ServiceHost, "/v2/users/" + _config.UserUuid, ConfigToHeader(_config), token);
            _config.Token = null;
            _config.UserUuid = null;
            return deleteResponse;
        }

        public async Task<bool> VerifyUserEmailAfterSignUp(AppCode appCode, CancellationToken token = default)
        {
            // The stored UUID identifies the user here, not an email.
            var variables = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("uuid", _config.UserUuid), new KeyValuePair<string, string>("appCode", appCode.ToString())
            };
            // The untyped Post returns the raw body string. bool.Parse accepts only true or false
            // in any letter case with surrounding whitespace; any other body throws
            // FormatException, and a null body throws ArgumentNullException.
            var result = await Post(_config.ServiceHost, "/v1/verification", ConfigToHeader(_config), variables, token);
            return bool.Parse(result);
        }

        [Obsolete]
        public async Task<bool> VerifyUserEmailBeforeSignUp(string email, AppCode appCode, CancellationToken token = default)
        {
            var variables = new List<KeyValuePair<string, string>> {
                new KeyValuePair<string, string>("email", email), new KeyValuePair<string, string>("appCode", appCode.ToString())
            };
            var result = await Post<bool>(_config.AuthHost, "/v2/verification", ConfigToHeader(_config), variables, token);
            return result;
        }

        public async Task<bool> GetEmailVerificationStatus(CancellationToken token = default)
        {
            // Reads the verification flag for the stored UUID from the service host.
            var bean = await Get<bool>(_config.ServiceHost, "v1/users/" + _config.UserUuid + "/verification", ConfigToHeader(_config), token);
            return bean;

        }

        [Obsolete]
        public async Task<bool> GetEmailVerificationStatusForSignUp(string email, CancellationToken token = default)
        {
            // Queries the auth host with the email in the query string instead of a UUID in the
            // path.
            var bean = await Get<bool>(_config.AuthHost, "v2/verification/status?email=" + email,
                ConfigToHeader(_config), token);
            return bean;

        }
        #endregion

        #region RUNNING
        /// <summary>
        /// localIndex is never sent. It is stamped onto the returned record after the call, which
        /// lets the caller pair the server's record with its own local entry. When it is omitted,
        /// LocalIndex is set to null, overwriting any value the deserialized response carried.
        /// </summary>
        public async Task<BeanRunningRecord> AddRunningRecord(BeanDetailedRunningRecord runningInsert, long? localIndex = null, CancellationToken token = default)
        {
            var runningRecord = await Post<BeanRunningRecord>(_config.ServiceHost, "/v2/users/" + _config.UserUuid + "/runnings", ConfigToHeader(_config), runningInsert, token);
            runningRecord.LocalIndex = localIndex;
            return runningRecord;
        }

        public async Task<BeanRunningRecord> GetRunningRecord(string runningUuid, CancellationToken token = default)
        {
            // Returns the summary record; GetRunningRecordFull fetches the detailed form through
            // the /full subpath.
            var runningRecord = await Get<BeanRunningRecord>(_config.ServiceHost, "/v2/users/" + _config.UserUuid + "/runnings/" + runningUuid, ConfigToHeader(_config), token);
            return runningRecord;
        }

        public async Task<BeanDetailedRunningRecord> GetRunningRecordFull(string runningUuid, CancellationToken token = default)
        {
            var response = await Get<BeanDetailedRunningRecord>(_config.ServiceHost, "/v2/users/" + _config.UserUuid + "/runnings/" + runningUuid + "/full", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<BeanRunningRecord> UpdateRunningRecord(BeanRunningRecord beanRunningRecord, string runningUuid, CancellationToken token = default)
        {
            // The bean is converted to a Json.NET JObject first, so Put receives a JSON tree built
            // from the bean's Json.NET mappings. The record to update is chosen by runningUuid in
            // the path.
            var runningRecord = await Put<BeanRunningRecord>(_config.ServiceHost, "/v2/users/" + _config.UserUuid + "/runnings/" + runningUuid, ConfigToHeader(_config), JObject.FromObject(beanRunningRecord), token);
            return runningRecord;
        }
        
        public async Task<BeanRunningRecord> RemoveRunningRecord(string runningUuid, CancellationToken token = default)
        {
            // Deletes one record by UUID and returns the record the server sends back.
            var runningRecord = await Delete<BeanRunningRecord>(_config.ServiceHost,"/v2/users/" + _config.UserUuid + "/runnings/" + runningUuid, ConfigToHeader(_config), token);
            return runningRecord;
        }
        
        public async Task<List<BeanRunningRecord>> RemoveRunningRecord(List<string> runningUuids, CancellationToken token = default)
        {
            // Builds a query string with one index parameter per UUID. For example, ["a", "b"]
            // gives "index=a&index=b&" after "delete?", and an empty list leaves just "delete?".
            var variables = "";
            foreach(string runningUuid in runningUuids)
            {
                variables = variables + "index=" + runningUuid + "&";
            }
            var runningRecord = await Delete<List<BeanRunningRecord>>(_config.ServiceHost, "/v2/users/" + _config.UserUuid + "/runnings/delete?" + variables, ConfigToHeader(_config), token);
            return runningRecord;
        }

        public async Task<BeanRunningSync> GetSyncRunningRecord(Dictionary<string, long?> runningUuidAndUpdatedTime, CancellationToken token = default)
        {
            // The map from record UUID to last update time is serialized by Json.NET into a JSON
            // object string, such as {"a":123,"b":null}, and posted as that string.
            var response = await Post<BeanRunningSync>(_config.ServiceHost, "/v2/users/" + _config.UserUuid + "/runnings/sync", ConfigToHeader(_config), Newtonsoft.Json.JsonConvert.SerializeObject(runningUuidAndUpdatedTime), token);
            return response;
        }

        public async Task<BeanRunningRecord> AddLinkedStrava(string runningUuid, BeanLinkedStrava linkedStrava, CancellationToken token = default)
        {
            // Attaches external link data to an existing record and returns the updated record;
            // AddLinkedHealthKit does the same for the other link type.
            var runningRecord = await Post<BeanRunningRecord>(_config.ServiceHost, "v1/users/" + _config.UserUuid + "/runnings/" + runningUuid + "/strava", ConfigToHeader(_config), linkedStrava, token);
            return runningRecord;
        }

        public async Task<BeanRunningRecord> AddLinkedHealthKit(string runningUuid, BeanLinkedHealthKit linkedHealthKit, CancellationToken token = default)
        {
            var runningRecord = await Post<BeanRunningRecord>(_config.ServiceHost, "v1/users/" + _config.UserUuid + "/runnings/" + runningUuid + "/healthkit", ConfigToHeader(_config), linkedHealthKit, token);
            return runningRecord;
        }
       
        #endregion

        #region DEVICE

        public async Task<BeanDevice> AddDevice(BeanDevice beanDevice, CancellationToken token = default)
        {
            // Device calls are scoped to the stored UUID. AddDevice posts the bean and returns the
            // server's version of it.
            var response = await Post<BeanDevice>(_config.ServiceHost, "/v1/users/" + _config.UserUuid + "/devices", ConfigToHeader(_config), beanDevice, token);
            return response;
        }

        public async Task<List<BeanDevice>> GetAllDevice(CancellationToken token = default)
        {
            // Returns every device listed under the stored UUID as one list.
            var response = await Get<List<BeanDevice>>(_config.ServiceHost, "/v1/users/" + _config.UserUuid + "/devices", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<BeanDevice> GetDevice(string deviceUuid, CancellationToken token = default)
        {
            var response = await Get<BeanDevice>(_config.ServiceHost, "/v1/users/" + _config.UserUuid + "/devices/" + deviceUuid, ConfigToHeader(_config), token);
            return response;
        }

        public async Task<BeanDevice> UpdateDevice(string deviceUuid, BeanDevice beanDevice, CancellationToken token = default)
        {
            // The device UUID goes in the path, passed separately from the bean that carries the
            // new values.
            var response = await Put<BeanDevice>(_config.ServiceHost, "/v1/users/" + _config.UserUuid + "/devices/" + deviceUuid, ConfigToHeader(_config), beanDevice, token);
            return response;
        }

        public async Task<BeanDevice> DeleteDevice(string deviceUuid, CancellationToken token = default)
        {
            // Removes one device by UUID and returns the body that Delete deserializes into a
            // BeanDevice.
            var response = await Delete<BeanDevice>(_config.ServiceHost, "/v1/users/" + _config.UserUuid + "/devices/" + deviceUuid, ConfigToHeader(_config), token);
            return response;
        }

        #endregion

        #region NOTICE

        public async Task<List<BeanNotice>> GetNotices(AppCode appCode, PlatformCode platformCode, CancellationToken token = default)
        {
            // Both enums are interpolated by member name, giving a query of the form
            // appCode=Name&platformCode=Name.
            var response = await Get<List<BeanNotice>>(_config.ServiceHost, $"v1/notices?appCode={appCode}&platformCode={platformCode}", ConfigToHeader(_config), token);
            return response;
        }

        #endregion

        #region OTHER

        public async Task<string> GetSoulFitTermsAndConditionsPage(CancellationToken token = default)
        {
            // The license calls differ only in the fixed app code and the page number in the
            // query. Each returns the raw response body as a string from the untyped Get.
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.SOUL_FIT}&page={1}", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<string> GetSoulFitPrivacyPolicyPage(CancellationToken token = default)
        {
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.SOUL_FIT}&page={2}", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<string> GetSoulFitAgreementToShareAndTransferPersonalInformationPage(CancellationToken token = default)
        {
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.SOUL_FIT}&page={3}", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<string> GetRunspectTermsAndConditionsPage(CancellationToken token = default)
        {
            // The second app code follows the same query pattern, with page numbers 1 to 5 instead
            // of 1 to 3.
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.Runspect}&page={1}", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<string> GetRunspectPrivacyPolicyPage(CancellationToken token = default)
        {
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.Runspect}&page={2}", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<string> GetRunspectAgreementToShareAndTransferPersonalInformationPage(CancellationToken token = default)
        {
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.Runspect}&page={3}", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<string> GetRunspectAgreementToTreatPersonalSensitiveInformationPage(CancellationToken token = default)
        {
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.Runspect}&page={4}", ConfigToHeader(_config), token);
            return response;
        }

        public async Task<string> GetRunspectAgreementToUseOfPersonalLocationInformationPage(CancellationToken token = default)
        {
            var response = await Get(_config.AuthHost, $"/v1/license?appCode={AppCode.Runspect}&page={5}", ConfigToHeader(_config), token);
            return response;
        }

        #endregion

        /// <summary>
        /// Builds a fresh header map on every call, so a token stored by sign-in or refresh reaches
        /// the next request. Language.Name gives the culture name, such as en-US, and a null
        /// Language throws NullReferenceException. A null Token, AppVersion or AppCode puts a null
        /// value into the map.
        /// </summary>
        public Dictionary<string, string> ConfigToHeader(HttpConfig config)
        {
            var header = new Dictionary<string, string>
            {
                { "x-auth-token", _config.Token },
                { "Accept-Language", _config.Language.Name },
                { "App-Version", _config.AppVersion},
                { "App-Code", _config.AppCode?.ToString()}
            };
            return header;
        }

        public void Dispose()
        {
            
        }
    }
}
