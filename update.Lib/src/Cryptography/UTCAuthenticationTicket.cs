/*
 * Reads stored user credentials from an XML file and builds an RC2-encrypted login ticket.
 * GetCredentials loads the file, decrypts it first when a key container is named, and returns the
 * first user of the requested type that has a name and a password. CreateTicket7 joins random
 * padding, the current UTC time, the user name and the password with semicolons, and encodes them
 * as UTF-16. It encrypts them with RC2 under a built-in key and returns the Base64 text after a
 * '~'.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using update.Lib.Contracts;
using update.Lib.Parse;
using update.Lib.Xml;

namespace update.Lib.Cryptography
{
    public class UTCAuthenticationTicket : TicketBuilder
    {
        public static ICredentials GetCredentials(string fileName, string keyContainer, string userType)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver set, loading the file fetches no external DTDs or entities.
            document.XmlResolver = null;
            document.Load(fileName);

            if(!string.IsNullOrEmpty(keyContainer))
            {
                EncryptedXmlTools.Decrypt(document, keyContainer);
            }

            // Only User elements with both a Name and a Password child match, and the first one in
            // document order is used.
            XmlNode node = document.SelectSingleNode("//User[@type='" + userType + "' and Name and Password]");
            if(node == null)
            {
                return null;
            }

            string name = node.GetElementText("Name");
            // A user with an empty name gives null, the same as no match.
            if(string.IsNullOrEmpty(name))
            {
                return null;
            }

            string password = node.GetElementText("Password");
            return new Credentials
                       {
                           UserName = name,
                           Password = password
                       };
        }

        public string CreateTicket7(string userName, string password)
        {
            // Uses Unicode text, a 128-bit RC2 key, no key derivation and no byte reversal.
            return CreateTicket(userName, password, true, 128, 0, false);
        }

        private string CreateTicket(string userName, string password, bool isUnicode, int keySize, int iterations, bool reverse)
        {
            if(userName == null)
            {
                throw new ArgumentNullException("userName");
            }

            RC2 rc2 = RC2.Create();
            rc2.KeySize = keySize;
            rc2.EffectiveKeySize = keySize;
            rc2.Padding = PaddingMode.PKCS7;

            password = password ?? string.Empty;

            string utcText = GetUtcDate();

            // RC2 has an 8-byte block, so for Unicode this is 192 - 16 - 4 = 172 minus the three
            // lengths. For example, a 5-character name, an 8-character password and a 19-character
            // time leave 140, split into 70 and 70 random characters.
            int remainingPoolSize = (((isUnicode ? 256 : 512) * 3) / 4) - (((rc2.BlockSize / 8) * 2)) - 4 - userName.Length - password.Length - utcText.Length;

            if(remainingPoolSize < 0)
            {
                // When the fields are too long, 16 padding characters are still used, 8 on each
                // side.
                remainingPoolSize = 16;
            }

            // 5 fields + 4 separators
            int prefixLength = remainingPoolSize / 2;
            int postfixLength = remainingPoolSize - prefixLength;

            string prefix = RandomString.Generate(prefixLength);
            string postfix = RandomString.Generate(postfixLength);

            Csv csv = new Csv(";");
            string fields = csv.JoinValues(new[] { prefix, utcText, userName, password, postfix });

            // Encoding.Unicode is UTF-16, so each character takes two bytes.
            byte[] buffer = isUnicode ? Encoding.Unicode.GetBytes(fields) : Encoding.ASCII.GetBytes(fields);

            byte[] secretData = GetSecretKey(keySize, iterations, reverse);
            // The IV is a new 8-byte array, matching RC2's block size, and PKCS7 padding fills the
            // last block.
            byte[] transformedData = rc2.CreateEncryptor(secretData, new byte[8]).TransformFinalBlock(buffer, 0, buffer.Length);
            return "~" + Convert.ToBase64String(transformedData);
        }

        private static byte[] GetSecretKey(int keySize, int iterations, bool reverse)
        {
            byte[] key = ParserTools.FromHexString("SECRET_KEY_HEX");

            // With zero iterations, as CreateTicket7 uses, the built-in key is returned unchanged.
            if(iterations > 0)
            {
                using(PasswordDeriveBytes derive = new PasswordDeriveBytes(key, null, "MD5", iterations))
                {
                    byte[] rgbIV = new byte[8];
                    var newKey = derive.CryptDeriveKey("RC2", "MD5", keySize, rgbIV);

                    // When reverse is set, the derived key's bytes are returned in reverse order.
                    if(reverse)
                    {
                        byte[] buffer = new byte[newKey.Length];
                        int index = newKey.Length - 1;
                        for(int i = 0; i < newKey.Length; i++)
                        {
                            buffer[i] = newKey[index];
                            index--;
                        }

                        return buffer;
                    }
                    else
                    {
                        return newKey;
                    }
                }
            }

            return key;
        }

        private string GetUtcDate()
        {
            // A zero Expiration leaves the time field empty, so the ticket carries no time.
            if(Settings.Expiration == TimeSpan.Zero)
            {
                return string.Empty;
            }

            var date = DateTime.Now.ToUniversalTime();
            // The escaped pattern always gives 19 characters in year-month-day, 'T',
            // hour:minute:second form.
            return date.ToString(@"yyyy\-MM\-dd\THH\:mm\:ss");
        }
    }
}
