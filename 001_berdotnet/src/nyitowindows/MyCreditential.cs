namespace berdotnet
{
    /// <summary>
    /// The Google sign-in kept for e-mail sending during the work with one company. Opening a
    /// company forgets it, so another company's mails never go out under it.
    /// </summary>
    public static class MyGoogleCreditential
    {
        public static string AccessToken;

        public static void Reset()
        {
            AccessToken = null;
        }
    }

    /// <summary>
    /// The Microsoft (MSAL) sign-in kept for e-mail sending; forgotten like the Google one.
    /// </summary>
    public static class MyMicrosoftCreditential
    {
        public static Microsoft.Identity.Client.AuthenticationResult Authentication;

        public static void Reset()
        {
            Authentication = null;
        }
    }
}
