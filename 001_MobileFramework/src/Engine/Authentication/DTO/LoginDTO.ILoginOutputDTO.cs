namespace MobileFramework.Engine.Authentication.DTO
{
    public partial class LoginDTO
    {
        /// <summary>
        /// The answer of the login call (LoginOutputDTO).
        /// </summary>
        public interface ILoginOutputDTO
        {
            string Access_Token { get; }
            string Token_Type { get; }
            int Expire_In { get; }
            string Menus { get; }
            string Settings { get; }
        }
    }
}
