// Stand-in for the Windows API Windows.System.UserProfile: only the member the app calls.
using System;
using System.Threading.Tasks;

namespace Windows.System.UserProfile
{
    /// <summary>
    /// The signed-in user's information.
    /// </summary>
    public static class UserInformation
    {
        /// <summary>
        /// Returns the first name of the user: here the account that runs the program.
        /// </summary>
        public static Task<string> GetFirstNameAsync()
        {
            return Task.FromResult(Environment.UserName);
        }
    }
}
