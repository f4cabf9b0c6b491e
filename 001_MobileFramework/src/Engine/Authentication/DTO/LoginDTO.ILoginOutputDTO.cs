namespace MobileFramework.Engine.Authentication.DTO
{
    public partial class LoginDTO
    {
        /// <summary>
        /// The answer of the login call (LoginOutputDTO).
        /// </summary>
        public interface ILoginOutputDTO
        {
        }
    }
}
