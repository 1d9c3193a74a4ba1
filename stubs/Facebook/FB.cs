// Stand-in for the Facebook SDK: no network; a login signs in a local stand-in user.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result);

    public class AccessToken
    {
        public string UserId { get; internal set; }
    }

    public interface ILoginResult
    {
        AccessToken AccessToken { get; }
    }

    public static class FB
    {
        class LoginResult : ILoginResult
        {
            public AccessToken AccessToken { get; set; }
        }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            onInitComplete();
        }

        /// <summary>
        /// Ignores permissions and answers at once with a fixed user; the Facebook SDK shows a
        /// login dialog.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = true;
            callback(new LoginResult { AccessToken = new AccessToken { UserId = "local-user" } });
        }
    }
}
