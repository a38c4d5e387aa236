using System;
using System.IO;
using Ionic.Zip;

namespace berdotnet
{
    /// <summary>
    /// Tools for testing a ZIP file password.
    /// </summary>    
    public class ZipPasswordTester
    {
        /// <summary>
        /// Any write means decryption got past the password check, so the first write throws
        /// instead of buffering data.
        /// </summary>
        private class PasswordCheckStream : MemoryStream
        {
            public class GoodPasswordException : Exception
            {
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                throw new GoodPasswordException();
            }
        }

        /// <summary>
        /// Tests a ZIP file for a given password.
        /// </summary>
        /// <param name="entry">ZIP file entry.</param>
        /// <param name="password">Password to test.</param>
        /// <returns><c>true</c> if password is correct, <c>false</c> otherwise.</returns>
        /// <exception cref="Exception">Unhandled exception received.</exception>
        /// <remarks>Write does not use given <see cref="PasswordCheckStream"/> during the password check. Actual output data is not present.</remarks>
        public static bool CheckPassword(ZipEntry entry, string password)
        {
            // An entry that extracts without writing anything, such as an empty one, also counts
            // as a correct password. Exceptions other than a bad password propagate to the caller.
            bool isCorrect;
            
            try
            {
                using (PasswordCheckStream passwordCheck = new PasswordCheckStream())
                    entry.ExtractWithPassword(passwordCheck, password);

                isCorrect = true;
            }
            catch (BadPasswordException)
            {
                isCorrect = false;
            }
            catch (PasswordCheckStream.GoodPasswordException)
            {
                /*
                 * This exception occurs when password is correct but Write was called. Therefore, this is a normal state.
                 */
                isCorrect = true;
            }

            return isCorrect;
        }
    }
}
