using System;

namespace Belnevo.Lib.OAuth2.Provider
{
    /// <summary>
    /// Base64 with URL-safe characters: '-' and '_' for '+' and '/', and '.' as the padding.
    /// </summary>
    public static class Base65Helper
    {
        public static string ToBase65(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).Replace('+', '-').Replace('/', '_').Replace('=', '.');
        }

        public static byte[] FromBase65(string text)
        {
            return Convert.FromBase64String(text.Replace('-', '+').Replace('_', '/').Replace('.', '='));
        }
    }
}
