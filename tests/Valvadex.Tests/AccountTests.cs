/*
 * Calls the HttpManager API straight against the fixture's server, with no pages involved. Each
 * test creates its own account through ServerFixture.SignUp. That call returns the access info, a
 * signed-in HttpManager and the e-mail, and uses the password secret-1 and the first name Ada, as
 * the asserts rely on. Refusals are checked as an ApiException and its ErrorCode.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using BranoLia;
using BranoLia.Bean;
using BranoLia.Bean.Request;
using BranoLia.Support;
using Newtonsoft.Json;
using Valvadex.Support.Extensions;
using Xunit;

namespace Valvadex.Tests
{
    public class AccountTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public AccountTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task SignUpWithEmailThenSignIn()
        {
            var (_, _, email) = await _server.SignUp();

            var http = _server.NewHttpManager();
            // A fresh HttpManager holds no token, so this sign-in is the only source of the access
            // info checked below.
            var access = await http.SignIn(email, "secret-1");
            var user = await http.GetUser();

            // The app reads the uuid out of the token's base64url payload.
            var payload = JsonConvert.DeserializeObject<JwtPayload>(Encoding.UTF8.GetString(access.Token.Split('.')[1].FromBase64Url()));
            Assert.Equal(access.UUID, payload.UUID);
            Assert.False(access.IsTempSigned);
            Assert.Equal(email, user.Email);
            Assert.Equal("Ada", user.FirstName);
        }

        [Fact]
        public async Task SignInWithWrongPasswordIsRefused()
        {
            var (_, _, email) = await _server.SignUp();

            // A wrong password gives ApiException with IncorrectUsernameOrPassword rather than a
            // false result.
            var e = await Assert.ThrowsAsync<ApiException>(() => _server.NewHttpManager().SignIn(email, "wrong"));
            Assert.Equal(ErrorCode.IncorrectUsernameOrPassword, e.ErrorCode);
        }

        [Fact]
        public async Task TokenCheckAcceptsAnIssuedToken()
        {
            var (_, http, _) = await _server.SignUp();

            Assert.True(await http.CheckToken());
        }

        [Fact]
        public async Task PasswordChangeWithWrongOldPasswordIsRefused()
        {
            var (_, http, email) = await _server.SignUp();

            var e = await Assert.ThrowsAsync<ApiException>(() => http.UpdateUser(new BeanUserPasswordUpdate { Password = "wrong", NewPassword = "secret-2", AuthType = AuthType.EMAIL }));
            Assert.Equal(ErrorCode.EC_1001_AUTHENTICATION_FAILED, e.ErrorCode);
            // This sign-in would throw if the refused change had altered the password, so the old
            // password must still work.
            await _server.NewHttpManager().SignIn(email, "secret-1");
        }

        [Fact]
        public async Task SignUpWithATakenEmailIsRefused()
        {
            var (_, _, email) = await _server.SignUp();

            // The e-mail already belongs to the account created above.
            var e = await Assert.ThrowsAsync<ApiException>(() => _server.NewHttpManager().SignUp(new BeanUserInsert { Id = email, Password = "other-1", Type = AuthType.EMAIL }));
            Assert.Equal(ErrorCode.AlreadyExistsIDError, e.ErrorCode);
        }

        [Fact]
        public async Task TokenCheckRefusesAnAlteredTokenAndForgetsIt()
        {
            // The test keeps its own config so it can read and alter the token that HttpManager
            // uses.
            var config = _server.NewConfig();
            var http = new HttpManager(config);
            await _server.SignUp(http);
            // Appending a character breaks the token's signature while keeping its shape.
            config.Token += "x";

            await Assert.ThrowsAsync<ApiException>(() => http.CheckToken());
            // After the refusal, CheckToken has cleared the stored token.
            Assert.Null(config.Token);
        }
    }
}
