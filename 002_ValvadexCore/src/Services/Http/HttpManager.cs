/*
 * Sends the app's server calls through one shared HTTP client whose cookie container holds the
 * "uuid" and "remember-me" session cookies. Public methods build a path under the base address,
 * send form-encoded or JSON bodies through the private Get, Post and Delete helpers, and turn the
 * reply text into typed objects with Parse. At construction, the stored user's uuid and
 * remember-me token are loaded into the cookie jar so an earlier login carries over. SignIn and
 * SessionCheck copy the current remember-me cookie back out, while SignOut and DeleteUser wipe the
 * stored token and swap in a client with an empty jar. Most public methods replace any failure
 * with an app exception carrying a localized message, and a few return false instead.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using BranoLia.Bean;
using HttpError = BranoLia.ApiException;
using Valvadex.Core.Models.Bean.Response;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.Models.Exception;
using Valvadex.Core.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Valvadex.Core.Services.Http
{
	public class HttpManager
	{
		/// <summary>
		/// Address the cookies are stored and looked up against: SetCookie uses it, and GetCookie
		/// builds a new Uri from the same constant, so both work on the same cookie domain.
		/// </summary>
		private Uri _url;
		private const string BASE_URL = "https://203.0.113.10";

		private static HttpManager _instance;
		/// <summary>
		/// These three are replaced together by ClearRememberToken, and the handler must point at
		/// the same container that GetCookie reads, or cookies set by the server would not be
		/// visible there.
		/// </summary>
		private HttpClient _request;
		private CookieContainer _cookie;
		private HttpClientHandler _handler;
		/// <summary>
		/// With MissingMemberHandling.Error, deserialization fails when the JSON has a property the
		/// target type lacks, and Parse relies on that failure to read the body as an HttpError
		/// instead.
		/// </summary>
		private readonly JsonSerializerSettings _jsonSerializerSettings;

		public HttpManager ()
		{
			_url = new Uri (BASE_URL);

			// Reads the persisted user once at startup, and seeds the cookies only when both uuid
			// and token exist, so a user with no saved token starts with an empty jar.
			using (var realm = Realms.Realm.GetInstance ()) {
				var uuid = realm.GetUser ().UUID;
				var cookie = realm.GetUser ().RememberMeToken;

				_cookie = new CookieContainer ();

				// autologin from database (keep login connection)
				if (uuid != null && cookie != null) {
					SetCookie ("uuid", uuid);
					SetCookie ("remember-me", cookie);
				}
			}

			// UseCookies makes the handler send the seeded cookies and keep any Set-Cookie replies
			// in _cookie, where GetCookie later finds them.
			_handler = new HttpClientHandler () {
				CookieContainer = _cookie,
				UseCookies = true,
				UseDefaultCredentials = false,
			};
			_request = new HttpClient (_handler) {
				BaseAddress = new Uri (BASE_URL)
			};

			_jsonSerializerSettings = new JsonSerializerSettings () {
				MissingMemberHandling = MissingMemberHandling.Error
			};
		}

		/// <summary>
		/// Creates the instance lazily on first call, and every later call returns that same
		/// object, so callers share one client and one cookie jar.
		/// </summary>
		public static HttpManager GetInstance ()
		{
			if ( _instance == null ) {
				_instance = new HttpManager ();
			}

			return _instance;
		}

		public async Task<User> SignUp ( V1UserInsert userInsert )
		{
			// A connection-level HttpRequestException maps to the server-closed message, and any
			// other failure, including a reply that fails to parse as User, is reported as the
			// username being in use.
			try {
				return await Post<User> ( "/v1/signup", userInsert );
			}
			catch ( HttpRequestException _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
			catch ( Exception _ ) {
				throw new IdentifierDuplicatedException ( AppResources.LabelSignUpErrorUsernameInUse );
			}
		}


		public async Task<User> SignIn ( string id, string password, string type )
		{
			try {
				// The credentials go form-encoded with remember-me set to true, and the
				// remember-me cookie the server sets is then read from the jar.
				var user = await Post<User> ( "/v1/signin", new List<KeyValuePair<string, string>> () {
					new KeyValuePair<string, string> ("id", id),
					new KeyValuePair<string, string> ("password", password),
					new KeyValuePair<string, string> ("type", type),
					new KeyValuePair<string, string> ( "remember-me", "true" )
				} );

				// temp user will be not setted
				if ( !user.IsTempSigned.Value ) {
					// Only a non-temporary user gets the token copied onto the returned User, and
					// a null IsTempSigned makes .Value throw, which the catch below turns into the
					// account-not-found error.
					user.RememberMeToken = GetCookie ( "remember-me" );
				}

				return user;
			}
			catch ( HttpRequestException _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
			catch ( Exception _ ) {
				throw new AccountNotFoundedException ( AppResources.LabelSignInErrorNoMatchingInformation );
			}
		}

		public async Task SignOut ()
		{
			try {
				// The token is cleared only after the sign-out request completes, so if Get
				// throws, the stored token and the cookies stay as they were.
				await Get ( "/v1/signout" );
				ClearRememberToken ();
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<bool> SessionCheck ()
		{
			try {
				// The body must be the text true or false, since anything else makes Boolean.Parse
				// throw, which lands in the catch that clears the stored token and returns false.
				var isValid = Boolean.Parse ( await Get ( "/v1/session" ) );

				using (var realm = Realms.Realm.GetInstance ()) {
					var user = realm.GetUser ();
					// Copies the current remember-me cookie back into the stored user so a token
					// the server refreshed is used at the next startup.
					realm.Write ( () => {user.RememberMeToken = GetCookie ( "remember-me" );} );
				}

				return isValid;
			}
			catch ( Exception _ ) {
				ClearRememberToken ();
				return false;
			}
		}

		/// <summary>
		/// The three UpdateUser overloads differ by body and path: this one sends the request bean
		/// as JSON to the user's own path.
		/// </summary>
		public async Task<User> UpdateUser ( V1UserUpdate userUpdate, string userUuid )
		{
			try {
				return await Post<User> ( "/v1/users/" + userUuid, userUpdate );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		/// <summary>
		/// Builds a JSON object with password, newPassword and authType and posts it to the user's
		/// password-change path.
		/// </summary>
		public async Task<User> UpdateUser ( string password, string newPassword, string authType, string userUuid )
		{
			try {
				var subUrl = "/v1/users/" + userUuid + "/password/change";

				var param = new JObject ();
				param.Add ( "password", password );
				param.Add ( "newPassword", newPassword );
				param.Add ( "authType", authType );

				return await Post<User> ( subUrl, param );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		/// <summary>
		/// The token-based reset is sent form-encoded and needs no user uuid in the path.
		/// </summary>
		public async Task<User> UpdateUser ( string token, string password )
		{
			try {
				var subUrl = "/v1/users/password/reset";

				var param = new List<KeyValuePair<string, string>> ();
				param.Add ( new KeyValuePair<string, string> ( "token", token ) );
				param.Add ( new KeyValuePair<string, string> ( "password", password ) );

				return await Post<User> ( subUrl, param );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<bool> ReqPasswordResetMail ( string email )
		{
			try {
				var subUrl = "/v1/users/password/reset_mail";

				var param = new List<KeyValuePair<string, string>> ();
				param.Add ( new KeyValuePair<string, string> ( "email", email ) );

				// Any failure, including a reply that is not true or false, yields false rather
				// than an exception.
				return Boolean.Parse ( await Post ( subUrl, param ) );
			}
			catch ( Exception _ ) {
				// ignore error case
				return false;
			}
		}

		public async Task<User> DeleteUser ( string userUuid )
		{
			try {
				// The stored token and cookie jar are cleared only after the delete returns and
				// parses as a User.
				var user = await Delete<User> ( "/v1/users/" + userUuid );
				ClearRememberToken ();
				return user;
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}

		}

		public async Task<bool> VerifyUserEmail ( string userUuid )
		{
			try {
				var subUrl = "/v1/verification";

				var param = new List<KeyValuePair<string, string>> ();
				param.Add ( new KeyValuePair<string, string> ( "uuid", userUuid ) );

				return Boolean.Parse ( await Post ( subUrl, param ) );
			}
			catch ( Exception _ ) {
				// ignore error case
				return false;
			}
		}

		public async Task<RunningRecord> AddRunningRecord ( V1RunningInsert runningInsert, string userUuid )
		{
			try {
				return await Post<RunningRecord> ( "/v1/users/" + userUuid + "/runnings", runningInsert );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<RunningLocationPath> AddRunningLocationPath ( V1RunningLocationPathInsert pathInsert, string userUuid )
		{
			try {
				return await Post<RunningLocationPath> ( "/v1/users/" + userUuid + "/runnings/path", pathInsert );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<RunningLocationPath> GetRunningLocationPath ( long runningIndex )
		{
			try {
				return await Get<RunningLocationPath> ( "/v1/runnings/" + runningIndex + "/path" );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<RunningRecord> GetRunningRecord ( long runningIndex )
		{
			try {
				return await Get<RunningRecord> ( "/v1/runnings/" + runningIndex );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<V1RunningInsert> GetRunningRecordFull ( long runningIndex )
		{
			try {
				return await Get<V1RunningInsert> ( "/v1/runnings/" + runningIndex + "/full" );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<RunningRecord> UpdateRunningRecord ( RunningRecord runningRecord, long runningIndex )
		{
			try {
				// The record goes through JObject.FromObject, so its serialized properties form
				// the JSON body.
				return await Post<RunningRecord> ( "/v1/runnings/" + runningIndex + "/update", JObject.FromObject ( runningRecord ) );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		public async Task<RunningRecord> RemoveRunningRecord ( long runningIndex )
		{
			try {
				// Disabling is a POST with an empty form body, and the reply is parsed as the
				// RunningRecord.
				return await Post<RunningRecord> ( "/v1/runnings/" + runningIndex + "/disable", new List<KeyValuePair<string, string>> () );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}

		// runningIndex , updated time
		public async Task<V1RunningSync> GetSyncRunningRecord ( Dictionary<long, long?> runningIndexAndUpdatedTime, string userUuid )
		{
			try {
				// Maps each running index to its updated time, which may be null; Json.NET writes
				// the long keys as property names, e.g. {"5":12,"7":null}.
				return await Post<V1RunningSync> ( "/v1/users/" + userUuid + "/runnings/sync", JsonConvert.SerializeObject ( runningIndexAndUpdatedTime ) );
			}
			catch ( Exception _ ) {
				throw new ServerClosedException ( AppResources.LabelHttpErrorServerIsClosed );
			}
		}



		// -------------- COOKIE HELPER

		private string GetCookie ( string name )
		{
			// Returns the value of the first cookie with that name for the base address, or null
			// when there is none.
			return _cookie.GetCookies ( new Uri ( BASE_URL ) ).Cast<Cookie> ()
				.Where ( cookie => cookie.Name == name )
				.Select ( cookie => cookie.Value )
				.FirstOrDefault ();
		}

		/// <summary>
		/// If a cookie with this name exists, its value is changed in place and the method returns,
		/// so no second cookie of the same name is added.
		/// </summary>
		private void SetCookie ( string name, string value )
		{
			// check keyword exist and update value
			if ( _cookie.GetCookies ( _url ).Count > 0 ) {
				var cookies = _cookie.GetCookies ( _url ).Cast<Cookie> ().Where ( cookie => cookie.Name == name );
				if ( cookies.Any () ) {
					// update value
					foreach ( var cookie in cookies ) {
						if ( cookie.Name == name ) {
							cookie.Value = value;
						}
					}
					return;
				}
			}

			// not contains
			_cookie.Add ( _url, new Cookie ( name, value ) );
		}

		private void ClearRememberToken ()
		{
			// Clears the token in storage first, then replaces container, handler and client
			// together, so no later request sends the old uuid or remember-me cookie.
			using (var realm = Realms.Realm.GetInstance ()) {
				var user = realm.GetUser ();
				realm.Write ( () => {user.RememberMeToken = null;} );
			}

			// reset network handler
			_cookie = new CookieContainer ();
			_handler = new HttpClientHandler () {
				CookieContainer = _cookie,
				UseCookies = true,
				UseDefaultCredentials = false,
			};
			_request = new HttpClient ( _handler ) {
				BaseAddress = new Uri ( BASE_URL )
			};
		}


		/// <summary>
		/// When strict deserialization into T fails, the same JSON is read as an HttpError and
		/// thrown with the original exception attached. A body that is not JSON at all throws a
		/// JsonReaderException instead, which the public methods' catch-all blocks still catch.
		/// </summary>
		private T Parse<T> ( string json )
		{
			try {
				return JsonConvert.DeserializeObject<T> ( json, _jsonSerializerSettings );
			}
			catch ( JsonSerializationException exception ) {
				//得到错误信息
				var errorData = JsonConvert.DeserializeObject<HttpError> ( json );
				throw new HttpError ( errorData, exception );
			}
		}

		/// <summary>
		/// The status code is not checked, so the body comes back for any response, and an error
		/// reply shows up only when Parse fails on it.
		/// </summary>
		private async Task<string> Get ( string subUrl )
		{
			//2判断http请求的类型为get类型
			var response = await _request.GetAsync ( subUrl );

			//得到服务器返回来的数据
			return await response.Content.ReadAsStringAsync ();
		}

		/// <summary>
		/// Get the data of Generic type data
		/// </summary>
		private async Task<T> Get<T> ( string subUrl )
		{
			//得到服务器返回来的数据
			var content = await Get ( subUrl );

			//Content可以赋给任何类型
			return Parse<T> ( content );
		}

		private async Task<string> Post ( string subUrl, List<KeyValuePair<string, string>> param )
		{
			//3判断http请求的类型为Post类型
			var content = new FormUrlEncodedContent ( param );
			content.Headers.ContentType = new MediaTypeWithQualityHeaderValue ( "application/x-www-form-urlencoded" );

			var response = await _request.PostAsync ( subUrl, content );

			//得到服务器返回来的数据
			return await response.Content.ReadAsStringAsync ();
		}

		private async Task<T> Post<T> ( string subUrl, List<KeyValuePair<string, string>> param )
		{
			var content = await Post ( subUrl, param );
			//Content可以赋给任何类型
			return Parse<T> ( content );
		}

		/// <summary>
		/// Request beans supply their own JSON through ToJsonString and, like JObject bodies, go
		/// through the string overload.
		/// </summary>
		private async Task<T> Post<T> ( string subUrl, IRequestBean param )
		{
			return await Post<T> ( subUrl, param.ToJsonString () );
		}

		private async Task<T> Post<T> ( string subUrl, JObject param )
		{
			return await Post<T> ( subUrl, param.ToString () );
		}

		/// <summary>
		/// Sends the JSON text with content type application/json and passes the reply through
		/// Parse.
		/// </summary>
		private async Task<T> Post<T> ( string subUrl, string json )
		{
			var content = new StringContent ( json );
			//此处向服务器注明 当前发送数据的类型为json
			content.Headers.ContentType = new MediaTypeWithQualityHeaderValue ( "application/json" );

			//params 可以提交 普通类型的数据
			var response = await _request.PostAsync ( subUrl, content );

			//得到服务器返回来的数据
			var resContent = await response.Content.ReadAsStringAsync ();

			//Content可以赋给任何类型
			return Parse<T> ( resContent );
		}

		private async Task<string> Delete ( string subUrl )
		{
			var response = await _request.DeleteAsync ( subUrl );

			//得到服务器返回来的数据
			var resContent = await response.Content.ReadAsStringAsync ();
			return resContent;
		}

		/// <summary>
		/// Get the data of Generic type data
		/// </summary>
		private async Task<T> Delete<T> ( string subUrl )
		{
			//得到服务器返回来的数据
			var resContent = await Delete ( subUrl );

			//Content可以赋给任何类型
			return Parse<T> ( resContent );
		}

	}
}
