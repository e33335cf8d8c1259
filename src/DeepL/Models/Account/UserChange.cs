namespace DeepL.Models.Account
{
    /// <summary>
    /// A user logged in or out.
    /// </summary>
    public class UserChange
    {
        public UserChange(bool isLoggedIn)
        {
            IsLoggedIn = isLoggedIn;
        }

        public bool IsLoggedIn { get; }
    }
}
