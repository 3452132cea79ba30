/*
 * Shared state for the password dialogs: the stored password, and whether login succeeded.
 */
namespace SoltaTia
{
    public class Password
    {
        public bool _Login;
        public string _NewPassword;
    }
}
