// Errors HttpManager throws to the older generation's view models, written from their callers.
namespace Valvadex.Core.Models.Exception
{
    public class ServerClosedException : System.Exception
    {
        public ServerClosedException(string message) : base(message) { }
    }

    public class AccountNotFoundedException : System.Exception
    {
        public AccountNotFoundedException(string message) : base(message) { }
    }

    public class IdentifierDuplicatedException : System.Exception
    {
        public IdentifierDuplicatedException(string message) : base(message) { }
    }
}
